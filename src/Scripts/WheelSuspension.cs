/*
 * Keeps a wheel's visual model in step with its WheelCollider on each physics step. It first
 * places the model at the ground contact, or at full suspension drop when airborne. It then yaws
 * the holder to the steer angle and spins the model by the collider's rpm.
 */
using UnityEngine;

public class WheelSuspension : MonoBehaviour
{
	public WheelCollider wheelCollider;             // Car wheel collider.
	public GameObject wheelModel;
    public GameObject wheelHolder;

	private float previousYpos;         // Last wheel position.
	private float wheelInitialRotationY = 0;
	
	private void Start()
	{
		// Initialize variables.
		previousYpos = wheelModel.transform.localPosition.y;  
		wheelInitialRotationY = wheelModel.transform.localEulerAngles.y; 
	}

	private void FixedUpdate()
	{
		   suspensionWork() ;
		   SteerRotation();
		   RotateWheel() ;
	}
	
	void SteerRotation() {
        wheelHolder.transform.localEulerAngles = wheelHolder.transform.localEulerAngles.x * Vector3.right + wheelHolder.transform.localEulerAngles.z * Vector3.forward + Vector3.up * (wheelCollider.steerAngle);
	}
	
	// rotate wheel according to RPM wheel collider
	void RotateWheel() {
		// Converts rpm to radians for this step. For example, 60 rpm is 2π rad/s, times deltaTime.
		wheelModel.transform.RotateAroundLocal(Vector3.right, wheelCollider.rpm *2*Mathf.PI*Time.deltaTime/60);
	}
	
	private void suspensionWork() {
		WheelHit hit; 
		if(wheelCollider.GetGroundHit(out hit)) {
  		    // Adds the radius to the contact's height in collider space, so the wheel centre sits
  		    // one radius above the hit point.
  		    wheelModel.transform.localPosition = wheelCollider.transform.up * (wheelCollider.radius + wheelCollider.transform.InverseTransformPoint(hit.point).y); 
		}  
		// if not grounded than wheel will hang off.
		else {
			wheelModel.transform.position = wheelCollider.transform.position + -wheelCollider.transform.up * wheelCollider.suspensionDistance;
		}
	}
	
	private void steer(){
	}

}
