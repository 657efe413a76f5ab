using UnityEngine;

public class PowerUp_Speed_Controller : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	/// <summary>
	/// Only a collider tagged Hero removes this pickup; anything else passes through.
	/// </summary>
	void OnTriggerEnter (Collider coll)
	{
		if (coll.gameObject.tag == "Hero")
		{
			Debug.Log (gameObject.name);
			Destroy (gameObject);
		}
	}
}
