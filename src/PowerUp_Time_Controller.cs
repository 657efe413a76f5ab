using UnityEngine;

public class PowerUp_Time_Controller : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	void OnTriggerEnter (Collider coll)
	{
		// Only the Hero tag removes this pickup; other colliders leave it in place.
		if (coll.gameObject.tag == "Hero")
		{
			Debug.Log ("Time");
			Destroy (gameObject);
		}
	}
}
