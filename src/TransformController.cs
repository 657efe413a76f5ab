/*
 * On start, optionally pins the Z position while keeping X and Y, sets the world Euler rotation
 * and sets the local scale, each step gated by its own flag.
 */
using UnityEngine;

public class TransformController : MonoBehaviour {

	public float zPosition;
	public Vector3 rotation;
	public Vector3 scale;

	public bool constantPositionZ;
	public bool constantRotation;
	public bool constantScale;

	// Use this for initialization
	void Start () {
		if (constantPositionZ == true) {
			transform.position = new Vector3(transform.position.x, transform.position.y, zPosition);
		}

		if (constantRotation == true) {
			transform.eulerAngles = rotation;
		}

		if (constantScale == true) {
			transform.localScale = scale;
		}
	}

	// Update is called once per frame
	void Update () {
		
	}
}
