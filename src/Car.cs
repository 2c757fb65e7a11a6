using UnityEngine;

public class Car : MonoBehaviour {

	public WheelCollider frontLeftWheel;
	public WheelCollider frontRightWheel;
	public WheelCollider rearLeftWheel;
	public WheelCollider rearRightWheel;

	public float maxSteerAngle = 30;
	public float maxMotorTorque = 100;

	// CountDown keeps this disabled until Go, so the car ignores input before the start.
	void FixedUpdate () {
		frontLeftWheel.steerAngle = frontRightWheel.steerAngle = Input.GetAxis ("Horizontal") * maxSteerAngle;
		rearLeftWheel.motorTorque = rearRightWheel.motorTorque = Input.GetAxis ("Vertical") * maxMotorTorque;
	}
}
