/*
 * Forwards each "Waypoint"-tagged trigger entry to the MonsterPathFollower found on this object or
 * a parent.
 */
using UnityEngine;

public class WayPointColliderController : MonoBehaviour {

	private MonsterPathFollower pathFollower;

	// Use this for initialization
	void Start () {
		pathFollower = GetComponentInParent<MonsterPathFollower>();
	}

	void OnTriggerEnter(Collider coll) {
		if (coll.gameObject.tag == "Waypoint") {
			pathFollower.ChangeWayPoint(coll.gameObject);
		}
	}
}
