using UnityEngine;

public class BackgroundMoveController : MonoBehaviour {
    public float moveSpeed;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Scrolls left in local space at moveSpeed units per second, independent of frame rate.
        transform.Translate(Vector3.left * moveSpeed * Time.deltaTime);
	}
}
