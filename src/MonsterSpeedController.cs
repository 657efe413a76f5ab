using UnityEngine;

public class MonsterSpeedController : MonoBehaviour
{

    public float moveSpeed;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void SlowDown()
    {
        // Each call halves the speed again, and nothing in this class restores it.
        moveSpeed = moveSpeed * 0.5f;
    }

}
