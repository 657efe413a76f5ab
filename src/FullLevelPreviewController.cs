using UnityEngine;

public class FullLevelPreviewController : MonoBehaviour {

    public GameObject levelCenter;
    public float camSize;

    private float initialSize;

    // Use this for initialization
    void Start () {
        initialSize = Camera.main.orthographicSize;
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void LevelPreview()
    {
        transform.position = levelCenter.transform.position;
        // Orthographic size is half the visible height in world units, so a larger camSize shows
        // more of the level.
        Camera.main.orthographicSize = camSize;
    }
}
