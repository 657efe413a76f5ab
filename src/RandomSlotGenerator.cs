/*
 * Picks a random child slot and returns its position shifted by the given offsets, reached through
 * a static instance set in Awake.
 */
using UnityEngine;

public class RandomSlotGenerator : MonoBehaviour 
{
	Transform[] slots;

	public static RandomSlotGenerator randomSlotGenerator;

	// Use this for initialization
	void Awake () 
	{
		slots = GetComponentsInChildren<Transform>();
		randomSlotGenerator = this;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public Vector3 SlotGranter (float offsetX, float offsetY)
	{
		// Index 0 holds this object's own Transform and the upper bound is excluded, so only
		// children get picked.
		Transform slot = slots[Random.Range (1, slots.Length)];

		Vector3 randomPos = new Vector3 (slot.position.x + offsetX, slot.position.y + offsetY, slot.position.z);

		return randomPos;
	}
}
