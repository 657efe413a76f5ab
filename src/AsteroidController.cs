using UnityEngine;

public class AsteroidController : MonoBehaviour {
    public float moveSpeed;
    public float rotateSpeed;
    private Vector3 direction;
    Rigidbody rb;

    void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }

    // Use this for initialization
    void Start () {
        // Offset from the world origin; with a negative moveSpeed the asteroid drifts toward the
        // origin, faster the farther it starts.
        direction = rb.position - new Vector3(0, 0, 0);
        moveSpeed = Random.Range(-0.05f, -0.1f);
        rotateSpeed = Random.Range(0.5f, 0.1f);
    }
	
	// Update is called once per frame
	void Update () {
        rb.MovePosition(rb.position + direction * moveSpeed * Time.deltaTime);
        // Lerp only approaches 360, so z is snapped back to 0 near 355 to keep the spin going.
        transform.eulerAngles = Vector3.Lerp(transform.eulerAngles, new Vector3(0, 0, 360), rotateSpeed * Time.deltaTime); // using z so the rotation looks into camera
        if (transform.eulerAngles.z >= 355)
        {
            transform.eulerAngles = new Vector3(0, 0, 0);
        }
    }

    private void OnTriggerEnter(Collider coll)
    {
        print("Asteroid Collision");
        // Asteroids are removed once they reach a trigger tagged Border.
        if (coll.gameObject.tag == "Border")
        {
            // Asteroid is touching border
            Destroy(gameObject);
        }
    }
}
