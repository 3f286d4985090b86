/*
 * Drives a rigidbody truck with direct forces rather than wheel colliders. Each physics step turns
 * the front wheel models to the steering angle. It goes on only if a terrain exists and some
 * wheel's ray along its negative right axis hits within 0.55. The body then yaws by steering times
 * forward speed. Space brakes against forward motion; otherwise throttle adds forward speed below
 * the cap. In both cases part of the sideways velocity is removed.
 */
using UnityEngine;

public class Truck : MonoBehaviour
{
	public SteerController controller;
	public ThrottleController throttle;
	public Collider wheelFL;
	public Collider wheelFR;
	public Collider wheelRL;
	public Collider wheelRR;
		
	Rigidbody rb;
	Terrain terrain;
	
	float motorForce = 3f;
	float steerForce = 2f;
	float brakeForce = 20000f;
	float maxSpeed = 12f;
	
	// Use this for initialization
	void Start ()
	{
		rb = GetComponent<Rigidbody>();
		if (rb == null)
		{
			Destroy(this);
		}
		terrain = FindObjectOfType<Terrain>();
	}
	
	void FixedUpdate()
	{
		float steer = controller.angle * steerForce;
		
		wheelFL.transform.localRotation = Quaternion.Euler(0, 5f * steer, 90f);
		wheelFR.transform.localRotation = Quaternion.Euler(0, 5f * steer, 90f);

		if (terrain == null)
			return;
		
		Ray rayFL = new Ray(wheelFL.transform.position, - wheelFL.transform.right);
		Ray rayFR = new Ray(wheelFR.transform.position, - wheelFR.transform.right);
		Ray rayRL = new Ray(wheelRL.transform.position, - wheelRL.transform.right);
		Ray rayRR = new Ray(wheelRR.transform.position, - wheelRR.transform.right);
		
		RaycastHit hit;
		
		if (!(Physics.Raycast(rayFL, out hit, 100) && hit.distance < 0.55f)
			&& !(Physics.Raycast(rayFR, out hit, 100) && hit.distance < 0.55f)
			&& !(Physics.Raycast(rayRL, out hit, 100) && hit.distance < 0.55f)
			&& !(Physics.Raycast(rayRR, out hit, 100) && hit.distance < 0.55f))
		{
			return;
		}
		
		
		float speed = Vector3.Dot(rb.velocity, transform.forward);
		
		transform.Rotate(Vector3.up, steer * speed * Time.fixedDeltaTime, Space.World);
		
		if (Input.GetKey(KeyCode.Space))
		{
			speed = Vector3.Dot(rb.velocity, transform.forward);
			rb.AddForce(-brakeForce * Time.fixedDeltaTime * transform.forward * speed);
			
			// The grip fraction shrinks with speed. At a 0.02 s step, f is 1 at rest and is
			// clamped to 0.8; at 10 m/s it is 1/6, so about 0.17 of the sideways velocity is
			// removed per step.
			float f = Time.fixedDeltaTime * 50 / (1 + 0.5f * rb.velocity.magnitude);
			
			if (f > 0.8f)
				f = 0.8f;
			if (f < 0.02f)
				f = 0.02f;
			
			float cross = Vector3.Dot(rb.velocity, transform.right);
			
			rb.AddForce(- f * transform.right * cross, ForceMode.VelocityChange);
		}
		else
		{
			// At standstill this is five times motorForce, which is 15, and at 1 m/s it is 3 +
			// 12/5 = 5.4.
			float force = motorForce + 4f * motorForce / (1 + 4f * Mathf.Abs(speed));
			float motor = throttle.val * force;

			if (Mathf.Abs(speed) < maxSpeed)
			{
				rb.AddForce(transform.forward * motor * Time.fixedDeltaTime, ForceMode.VelocityChange);
			}
			
			float f = Time.fixedDeltaTime * 50 / (1 + 0.5f * rb.velocity.magnitude);
			
			if (f > 0.8f)
				f = 0.8f;
			if (f < 0.02f)
				f = 0.02f;
			
			float cross = Vector3.Dot(rb.velocity, transform.right);
			
			rb.AddForce(- f * transform.right * cross, ForceMode.VelocityChange);
		}
		
	}
}
