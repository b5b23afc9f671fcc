/*
 * Puts a racing car that enters this trigger back on the track: at its previous waypoint, on the
 * ground found by a downward ray, facing its current waypoint, with all motion stopped.
 */
using UnityEngine;

public class BoundsTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter (Collider other) {
		if(other.name.StartsWith("inRaceCar")) 
        {
        	GameObject car = other.gameObject;
        	Steer steer = car.GetComponent<Steer>();
				if(steer != null)
				{
        		car.transform.rotation = Quaternion.identity;
				Vector2 curWaypointVect = steer.getCurrentWaypointVect();
				
				Vector2 prevWaypointVect = steer.getPrevWaypointVect();
				
				car.transform.Translate(Vector3.up * 10);
				// Waypoint vectors hold world x and z; the ray from height 10 finds the ground,
				// and the car is set 0.8 below the hit point.
				Vector3 waypoint1 = new Vector3(prevWaypointVect.x, 10, prevWaypointVect.y);
				RaycastHit hit;
				Physics.Raycast(waypoint1, Vector3.down, out hit, 100);
				
				waypoint1 = new Vector3(prevWaypointVect.x, hit.point.y - 0.8f, prevWaypointVect.y);
				Vector3 waypoint2 = new Vector3(curWaypointVect.x, 10, curWaypointVect.y);
				
				car.transform.position = waypoint1;
				car.transform.LookAt(waypoint2);
				car.rigidbody.velocity = new Vector3(0,0,0);
				car.rigidbody.angularVelocity = new Vector3(0,0,0);
				}
        }
	}
}
