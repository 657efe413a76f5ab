using UnityEngine;

public class RandomizeController : MonoBehaviour 
{
	public float xOffset;
	public float yOffset;

	RandomSlotGenerator slotGenerator;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void Randomize ()
	{
		// One factor on all three axes keeps proportions, e.g. 0.75 gives (0.75, 0.75, 0.75).
		float _scale = Random.Range (0.5f, 1f);
		transform.localScale = new Vector3 (_scale, _scale, _scale);

		// Needs a RandomSlotGenerator already awake in the scene.
		transform.position = RandomSlotGenerator.randomSlotGenerator.SlotGranter (xOffset, yOffset);
	}
}
