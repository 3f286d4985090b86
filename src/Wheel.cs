using UnityEngine;

public class Wheel : MonoBehaviour
{
	public Transform graphic;
	public WheelCollider physic;
	
	public bool left = true;
		
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		Quaternion rotation;
		Vector3 position;
		// Copies the wheel collider's pose, including suspension travel and spin, onto the visible
		// wheel.
		physic.GetWorldPose(out position, out rotation);
		graphic.transform.position = position;
		graphic.transform.rotation = rotation;
	}
	
	void OnCollisionEnter(Collision col)
	{
		
	}
}
