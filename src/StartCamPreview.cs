/*
 * Level preview that pans the camera through child waypoints while the hero's rotate controller
 * and CamMoveController stay disabled. Each unpaused frame moves it toward the next waypoint in
 * the XY plane; a "Waypoint Camera" trigger advances the index, and either passing the last
 * waypoint or a mouse click re-enables both controllers and turns this one off.
 */
using UnityEngine;

public class StartCamPreview : MonoBehaviour {

	public float moveSpeed;
	public int currentWpIndex;
	public GameObject hero;
	public GameObject waypoint;
	private Transform[] waypoints;
	private Transform nextWaypoint;
	private bool previewDone = false;
	private CamMoveController camMoveController;

	// Use this for initialization
	void Start () {
		waypoints = waypoint.GetComponentsInChildren<Transform> ();
		// GetComponentsInChildren also returns the parent's own Transform at index 0, and the
		// pre-increment skips it: with currentWpIndex 0, the first target is waypoints[1].
		nextWaypoint = waypoints [currentWpIndex += 1];
		camMoveController = GetComponent<CamMoveController> ();
		camMoveController.enabled = false;

		hero.GetComponent<Hero_MoveController_Rotate> ().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.timeScale != 0) {

			float dirX = nextWaypoint.position.x - transform.position.x;
			float dirY = nextWaypoint.position.y - transform.position.y;
			Vector3 distance = new Vector3(dirX, dirY, 0);

			distance.Normalize ();

			transform.Translate (distance * moveSpeed * Time.deltaTime);

			if (Input.GetMouseButtonDown(0)) {
				hero.GetComponent<Hero_MoveController_Rotate> ().enabled = true;
				camMoveController.enabled = true;
				this.enabled = false;
			}
		}
	}

	public void ChangeWayPoint () {
		currentWpIndex++;
		if (currentWpIndex>=waypoints.Length) {
			hero.GetComponent<Hero_MoveController_Rotate> ().enabled = true;
			hero.GetComponent<Hero_MoveController_Rotate> ().SetLevelStarted(false);
			camMoveController.enabled = true;
			this.enabled = false;
		} else {
			nextWaypoint = waypoints [currentWpIndex];
		}
	}

	void OnTriggerEnter (Collider coll) {
		if (coll.gameObject.tag == "Waypoint Camera") {
			ChangeWayPoint();
		}
	}
}
