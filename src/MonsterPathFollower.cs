using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves toward nextWaypoint each frame. The target advances when ChangeWayPoint receives one of
/// the waypoint transforms.
/// </summary>
public class MonsterPathFollower : MonoBehaviour
{
    public int currentWpIndex;
    public float moveSpeed;
    public float SlowdownTimeLimit;

    // to generate waypoints on stage
    public GameObject waypoint;
    public Transform[] waypoints;

    public List<Transform> wayp;
    public Transform nextWaypoint;

    MonsterController monsterController;



    // Use this for initialization
    void Start()
    {
        // GetComponentsInChildren puts the container itself at waypoints[0]. Pre-incrementing from
        // 0 makes the first target waypoints[1].
        monsterController = GetComponent<MonsterController>();
        // to generate waypoints on stage
        waypoints = waypoint.GetComponentsInChildren<Transform>();

        // setting next waypoints
        nextWaypoint = waypoints[++currentWpIndex];

        // wayp mirrors waypoints, including the container, so the container also counts as a
        // reached waypoint.
        foreach (var item in waypoints)
        {
            wayp.Add(item);
        }

    }

    // Update is called once per frame
    void Update()
    {
        // getting direction of monster
        Vector3 moveDirection = nextWaypoint.position - transform.position;

        // to draw lines between waypoints on scene view
        if (currentWpIndex > 0)
            Debug.DrawLine(waypoints[currentWpIndex - 1].transform.position, nextWaypoint.transform.position);

        // normalising
        moveDirection.Normalize();

        // move the monster continously
        transform.Translate(moveDirection * moveSpeed * Time.deltaTime);


        // Horizontal wins when both axes exceed 0.2. If neither does, the animation direction
        // stays as it was.
        if (Mathf.Abs(moveDirection.x) > 0.2)
        {
            monsterController.ChangeDirection("Horizontal");
        }
        else if (Mathf.Abs(moveDirection.y) > 0.2)
        {
            monsterController.ChangeDirection("Vertical");
        }
    }

    //Waypoint reaching
    public void ChangeWayPoint(GameObject coll)
    {

        //if the object entered has a similar transform in array
        if (wayp.Contains(coll.transform))
        {
            //increment
            currentWpIndex++;

            // Wraps to 1 rather than 0 to skip the container. With a container and three points,
            // the index runs 1, 2, 3, 1.
            if (currentWpIndex >= waypoints.Length)
                currentWpIndex = 1;
            nextWaypoint = waypoints[currentWpIndex];
        }
        else
            return;
    }

    public void SlowDown()
    {
        StartCoroutine(SlowDown_Coroutine());
    }

    IEnumerator SlowDown_Coroutine()
    {
        // Halving and then doubling restores the speed only if nothing else changes moveSpeed
        // meanwhile. Overlapping calls stack: 4 becomes 2, then 1, then back to 2 and 4.
        moveSpeed = moveSpeed * 0.5f;
        yield return new WaitForSeconds(SlowdownTimeLimit);
        moveSpeed = moveSpeed * 2;
    }

    public void SetSlowDownTimeLimit(float x)
    {
        SlowdownTimeLimit = x;
    }

}
