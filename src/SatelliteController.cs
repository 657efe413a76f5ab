/*
 * Moves the rigidbody along a fixed direction at a random speed; on touching the waypoint it
 * re-randomizes the parent's slot and scale and snaps back to its starting local position.
 */
using UnityEngine;

public class SatelliteController : MonoBehaviour 
{
	public float moveSpeed;
	public float minSpeed;
	public float maxSpeed;
	public Transform waypoint;

	RandomizeController randomizeController;
	Rigidbody rb;
	Vector3 initialPos;
	Vector3 targetPos;
	
	// Use this for initialization
	void Start () 
	{
		rb = GetComponent<Rigidbody>();
		randomizeController = GetComponentInParent<RandomizeController>();
		initialPos = transform.localPosition;

		// Captured once and not normalized, so a farther waypoint also makes the movement faster.
		targetPos = waypoint.position - transform.position;

		moveSpeed = Random.Range (minSpeed, maxSpeed);
	}
	
	void FixedUpdate ()
	{
		rb.MovePosition(rb.position + targetPos * moveSpeed * Time.deltaTime);
	}

	void OnTriggerEnter (Collider coll)
	{
		if (coll.gameObject == waypoint.gameObject)
		{
			randomizeController.Randomize();
			transform.localPosition = initialPos;
		}
	}
}
