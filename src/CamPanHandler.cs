/*
 * Pans the camera when a finger drags, keeps a fling's momentum after release, and clamps the
 * position so the view stays inside the background sprite. Update reads the touch and decays the
 * momentum. LateUpdate applies the clamp after the frame's movement.
 */
using UnityEngine;

public class CamPanHandler : MonoBehaviour {
    public float speed, multiplier;
    public GameObject bg;

    private Camera cam;
    private Vector3 moveSpeed;
    private float touchStartTime;
    private Vector3 touchStartPosition;

    float mapWidth, mapHeight;

    float camXExtent, camYExtent;
    float minX, minY, maxX, maxY;

    // Use this for initialization
    void Start() {
        mapHeight = bg.GetComponent<SpriteRenderer>().bounds.extents.y;
        mapWidth  = bg.GetComponent<SpriteRenderer>().bounds.extents.x;
        cam       = Camera.main;

        CalculateBounds();
    }

    // Update is called once per frame
    void Update() {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.touches[0];
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    touchStartPosition = touch.position;
                    touchStartTime     = Time.time;
                    break;

                case TouchPhase.Moved:
                    Vector2 touchDeltaPosition = Input.GetTouch(0).deltaPosition;
                    
                    transform.position += new Vector3(-touchDeltaPosition.x * speed * Time.deltaTime, -touchDeltaPosition.y * speed * Time.deltaTime, 0);
                    break;

                case TouchPhase.Ended:
                    float swipeDistVertical = (touch.position.y - touchStartPosition.y)/ Screen.height;
                    float swipeDistHorizotal = (touch.position.x - touchStartPosition.x) / Screen.width;

                    // Speed is swipe size as a fraction of the screen divided by its duration:
                    // half a screen width in 0.25 s gives an x speed of 2, which then decays
                    // toward zero each frame.
                    moveSpeed = new Vector3(swipeDistHorizotal, swipeDistVertical, 0) / (Time.time - touchStartTime);
                    break;
            }
        }

        CalculateBounds();

        moveSpeed = Vector3.Lerp(moveSpeed, Vector3.zero, Time.deltaTime);
        Camera.main.transform.position -= moveSpeed * multiplier;
    }

    void LateUpdate()
    {
        Vector3 v3 = transform.position;

        v3.x = Mathf.Clamp(v3.x, minX, maxX);
        v3.y = Mathf.Clamp(v3.y, minY, maxY);
        v3.z = - 10;

        transform.position = v3;
    }

    /// <summary>
    /// Extents are half sizes, and the limits are measured around the world origin. A map half
    /// width of 20, orthographic size 5 and aspect 1.6 give x limits of -12 to 12.
    /// </summary>
    void CalculateBounds()
    {
        camYExtent = cam.orthographicSize;
        camXExtent = camYExtent * cam.aspect;

        minX = camXExtent - mapWidth;
        maxX = mapWidth - camXExtent;
        minY = camYExtent - mapHeight;
        maxY = mapHeight - camYExtent;
    }
}
