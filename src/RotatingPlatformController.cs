using UnityEngine;

public class RotatingPlatformController : MonoBehaviour
{

    public float rotateSpeed;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Spins about its own position on the world Z axis at rotateSpeed degrees per second.
        transform.RotateAround(this.transform.position, new Vector3(0, 0, 1), rotateSpeed * Time.deltaTime);
    }
}
