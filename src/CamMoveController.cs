using UnityEngine;

public class CamMoveController : MonoBehaviour {

    GameObject hero;

    void Awake()
    {
        // Looked up once; if the hero is missing or destroyed, the camera stays where it is.
        hero = GameObject.FindGameObjectWithTag("Hero");
    }

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (hero != null)
        {
            Vector3 heroPos = hero.transform.position;
            // Keeps the camera's own z so it stays at its viewing depth.
            transform.position = new Vector3(heroPos.x, heroPos.y, transform.position.z);
        }
    }
}
