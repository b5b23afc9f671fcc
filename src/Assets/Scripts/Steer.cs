using UnityEngine;

// Every car: keeps the track's waypoints (Waypoint0, Waypoint1, ...) in turn, moving on when the car
// comes near the current one. A car not driven by the player turns its front wheels toward the current one.
public class Steer : MonoBehaviour {

	public WheelCollider frontLeftWheel;
	public WheelCollider frontRightWheel;
	public float maxSteerAngle = 30.0f;
	public float waypointRadius = 15.0f;
	public bool isPlayerCar;

	private Vector3[] waypoints;
	private int currentWaypoint;
	private int prevWaypoint;

	void Start () {
		GameObject menu = GameObject.Find("menu");
		LeagueData leagueData = menu.GetComponent<LeagueData>();
		// The player's car is recognised by name alone: "inRaceCar" followed by the human player's
		// name.
		isPlayerCar = name.CompareTo("inRaceCar" + leagueData.humanPlayerName) == 0;

		int count = 0;
		// Names are probed from 0 upward, and the first missing index ends the count. With
		// Waypoint0 to Waypoint7 and no Waypoint8, count is 8, and any later names past a gap are
		// ignored.
		while (GameObject.Find("Waypoint" + count) != null) {
			count++;
		}
		waypoints = new Vector3[count];
		for (int i = 0; i < count; i++) {
			waypoints[i] = GameObject.Find("Waypoint" + i).transform.position;
		}
		currentWaypoint = 0;
		// The previous waypoint of index 0 is the last one, so the lap closes.
		prevWaypoint = count - 1;
	}

	void FixedUpdate () {
		if (waypoints.Length == 0) {
			return;
		}
		Vector3 relative = transform.InverseTransformPoint(waypoints[currentWaypoint]);
		// Distance is taken in the car's local x and z only, so height differences never block
		// reaching a waypoint.
		if (new Vector2(relative.x, relative.z).magnitude < waypointRadius) {
			// Next waypoint - after the last one the next lap starts.
			prevWaypoint = currentWaypoint;
			currentWaypoint = (currentWaypoint + 1) % waypoints.Length;
			// This is recomputed so that this step already steers toward the new waypoint.
			relative = transform.InverseTransformPoint(waypoints[currentWaypoint]);
		}
		if (!isPlayerCar) {
			// Heading off the car's nose: a point 10 right and 10 ahead gives 45 degrees, clamped
			// to 30.
			float angle = Mathf.Clamp(Mathf.Atan2(relative.x, relative.z) * Mathf.Rad2Deg, -maxSteerAngle, maxSteerAngle);
			frontLeftWheel.steerAngle = angle;
			frontRightWheel.steerAngle = angle;
		}
	}

	public Vector2 getCurrentWaypointVect() {
		return new Vector2(waypoints[currentWaypoint].x, waypoints[currentWaypoint].z);
	}

	public Vector2 getPrevWaypointVect() {
		return new Vector2(waypoints[prevWaypoint].x, waypoints[prevWaypoint].z);
	}
}
