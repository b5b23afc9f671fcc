/*
 * Rocks the ramp back and forth about the x axis, using a small sine-driven angle each frame.
 */
using UnityEngine;

public class dynamicRamp : MonoBehaviour {

	public GameObject rampGameObject;

	public float x;

	public float deltaTime = 0;
	

	void Start () {
		// nothing
	}
	void Update () {
		x=0.002f*Mathf.Sin(Time.time);
		rampGameObject.transform.RotateAround(Vector3.right, x);
	}
}
