/*
 * Moves a camera after a target each physics step, easing toward a point set in the target's frame
 * and turning to face the target. While its collider touches something and the target stays within
 * the follow distance of the contact's average point, the camera holds still and only looks at the
 * target.
 */
using UnityEngine;

public class CameraFollower : MonoBehaviour
{
	public Transform target;
	public Vector3 distance;
	
	float dist;
	Collider mCollider;

	// Use this for initialization
	void Start ()
	{
		if (GetComponent<Camera>() == null)
		{
			Destroy(this);
			return;
		}
		
		dist = distance.magnitude;
		
		mCollider = GetComponent<Collider>();
		if (mCollider == null)
		{
			mCollider = gameObject.AddComponent<SphereCollider>();
		}
		(mCollider as SphereCollider).radius = 0.2f;
	}
	
	Vector3 point;
	bool collide = false;
	
	void FixedUpdate ()
	{
		if (collide)
		{
			
			if ((target.position - point).magnitude >= dist)
			{
				collide = false;
			}
			else
			{
				transform.LookAt(target);
			}
		}
		
		if (!collide)
		{
			// At a 0.02 s step f is 1 - 1/1.2, so each step covers about 0.17 of the remaining
			// gap.
			float f = 1f - 1f / (1f + 10f * Time.fixedDeltaTime);
			transform.position = Vector3.Slerp(transform.position, target.position + target.rotation * distance, f);
			
			Quaternion start = transform.rotation;
			
			transform.LookAt(target);
			
			f = 1f - 1f / (1f + 3f * Time.fixedDeltaTime);
			transform.rotation = Quaternion.Slerp(start, transform.rotation, f);
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{	
		point = Vector3.zero;
		foreach (ContactPoint contact in collision.contacts)
		{
			point += contact.point;
		}
		point /= collision.contacts.Length;
		collide = true;
	}
	
	void OnCollisionExit(Collision collisionInfo)
	{
        collide = false;
	}
}
