// A stand-in for the Unity engine's physics, plainly: no gravity, no contact or wheel forces. Bodies
// move by their velocity; every collider is a sphere of its radius around its transform.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 centerOfMass;
		public float mass = 1f;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			velocity += mode == ForceMode.Force ? force * Time.fixedDeltaTime / mass : force;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public float radius = 0.5f;

		// A Rigidbody on its own object or a parent's.
		internal Rigidbody body
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody rb = t.GetComponent<Rigidbody>();
					if (rb != null)
						return rb;
				}
				return null;
			}
		}
	}

	public class SphereCollider : Collider
	{
	}

	// Only holds its values.
	public class WheelCollider : Collider
	{
		public float motorTorque;
		public float steerAngle;
		public float brakeTorque;

		public void GetWorldPose(out Vector3 pos, out Quaternion quat)
		{
			pos = transform.position;
			quat = transform.rotation * Quaternion.Euler(0, steerAngle, 0);
		}
	}

	public class Collision
	{
		public ContactPoint[] contacts;
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction / direction.magnitude;
		}
	}

	public struct RaycastHit
	{
		public float distance;
	}

	// The flat ground at the height of its transform.
	public class Terrain : Component
	{
	}

	public class Camera : Component
	{
	}

	public static class Physics
	{
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		// Hits only the scene's Terrain.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			Terrain terrain = Object.FindObjectOfType<Terrain>();
			hitInfo = new RaycastHit();
			if (terrain == null || ray.direction.y >= 0)
				return false;
			hitInfo.distance = (terrain.transform.position.y - ray.origin.y) / ray.direction.y;
			return hitInfo.distance >= 0 && hitInfo.distance <= maxDistance;
		}

		// One fixed step: bodies move, then colliders of different bodies that begin or end to
		// overlap are told, when at least one of them belongs to a body.
		internal static void Step()
		{
			foreach (Rigidbody rb in Scene.Live<Rigidbody>())
				rb.transform.position += rb.velocity * Time.fixedDeltaTime;
			Collider[] all = Scene.Live<Collider>();
			for (int i = 0; i < all.Length; i++)
			{
				for (int j = i + 1; j < all.Length; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.body == b.body)
						continue;
					Vector3 pa = a.transform.position, pb = b.transform.position;
					bool overlap = (pa - pb).magnitude < a.radius + b.radius;
					if (overlap == touching.Contains((a, b)))
						continue;
					bool trigger = a.isTrigger || b.isTrigger;
					Collision collision = new Collision { contacts = new[] { new ContactPoint { point = (pa + pb) / 2 } } };
					if (overlap)
					{
						touching.Add((a, b));
						Scene.SendAll(a.gameObject, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? b : collision);
						Scene.SendAll(b.gameObject, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? a : collision);
					}
					else if (touching.Remove((a, b)) && !trigger)
					{
						Scene.SendAll(a.gameObject, "OnCollisionExit", collision);
						Scene.SendAll(b.gameObject, "OnCollisionExit", collision);
					}
				}
			}
		}
	}
}
