/*
 * Drives four wheel colliders from touch controls each frame. Throttle scales a motor torque that
 * falls as forward speed rises and is zero at or above the speed cap. The steering wheel's angle
 * sets the front wheels' steer, and the brake control holds the rear wheels.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarController : MonoBehaviour
{
	public WheelCollider wheelFL;
	public WheelCollider wheelFR;
	public WheelCollider wheelRL;
	public WheelCollider wheelRR;
	
	public float motorForce = 1000.0f;
	public float steerForce = 20f;
	public float brakeForce = 50000f;

	public SteerController controller;
	public ThrottleController throttle;
	public ReverseController reverse;
	public BrakeController brake;
	
	Rigidbody rb;
	
	public Text lblSpeed;
	public Text lblForce;
	
	// Use this for initialization
	void Start ()
	{
		rb = GetComponent<Rigidbody>();
		rb.centerOfMass = new Vector3(0, -0.7f, 0);
	}
		
	public float maxSpeed = 15f;
	
	// Update is called once per frame
	void Update ()
	{
		float speed = Vector3.Dot(rb.velocity, transform.forward);

		// With the default motorForce this is 5000 at standstill and 5000 / 2 = 2500 at 5 m/s
		// forward or backward.
		float force = 5f * motorForce / (1f + 0.2f * Mathf.Abs(speed));
		// No drive at or above maxSpeed, either way.
		if (Mathf.Abs(speed) >= maxSpeed)
			force = 0f;
		if (reverse.reverse)
			force = -force;
		
		float motor = throttle.val * force;
		float steer = controller.angle * steerForce;
		
		wheelFL.motorTorque = motor;
		wheelFR.motorTorque = motor;
		wheelRL.motorTorque = motor;
		wheelRR.motorTorque = motor;

		wheelFL.steerAngle = steer;
		wheelFR.steerAngle = steer;

		if (brake.brake)
		{
			wheelRL.brakeTorque = brakeForce;
			wheelRR.brakeTorque = brakeForce;
		}
		else
		{
			wheelRL.brakeTorque = 0f;
			wheelRR.brakeTorque = 0f;
		}
	}
}
