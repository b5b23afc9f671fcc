using UnityEngine;

// The player's steering (Gyro Controller): the device's tilt or the Left and Right arrow keys turn the front wheels.
public class SteerControl : MonoBehaviour {

	public WheelCollider frontLeftWheel;
	public WheelCollider frontRightWheel;
	public float maxSteerAngle = 30.0f;
	public GameObject guiGameCamera;	// Camera for the race buttons.
	public bool isActive;

	void setActive(bool active) {
		isActive = active;
	}

	void FixedUpdate () {
		if (!isActive) {
			return;
		}
		float steer = Mathf.Clamp(Input.acceleration.x * 2, -1, 1);
		if (Input.GetKey(KeyCode.LeftArrow)) {
			steer = -1;
		}
		if (Input.GetKey(KeyCode.RightArrow)) {
			steer = 1;
		}
		frontLeftWheel.steerAngle = steer * maxSteerAngle;
		frontRightWheel.steerAngle = steer * maxSteerAngle;
	}
}
