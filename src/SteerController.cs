/*
 * Turns a UI steering wheel as the pointer drags around its center, which is read once in Start.
 * While a pointer is down, each frame adds the signed angle swept since the last frame, so the
 * total can pass a half turn. On release the angle decays toward zero, and it stays clamped to
 * ±2.2π radians.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SteerController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	bool touchStarted = false;
	PointerEventData pointer;
	Vector2 controllerOrigin;
	public float angle = 0f;
	Vector2 lastVector;
	
	RectTransform rt;
	
	// Use this for initialization
	void Start ()
	{
		rt = GetComponent<RectTransform>();
		if (rt == null)
		{
			Destroy(this);
			return;
		}
		
		controllerOrigin = rt.position;
	}
	
	// Update is called once per frame
	void Update ()
	{
		float f = 30f * Time.deltaTime;
		
		if (touchStarted)
		{
			Vector2 vector = pointer.position - controllerOrigin;
			if (vector.magnitude > 0.01f)
			{
				vector.Normalize();
				
				// For unit vectors this z value is the sine of the turn from the current direction
				// to the last, so clockwise drags add a positive angle. The wheel is drawn at the
				// negative of the angle, in degrees.
				float ang = Vector3.Dot(new Vector3(0, 0, 1), Vector3.Cross(new Vector3(vector.x, vector.y, 0), new Vector3(lastVector.x, lastVector.y, 0)));

				ang = Mathf.Asin(ang);
				
				angle += ang;
				
				lastVector = vector;
			}
		}
		else
		{
			float c = Mathf.Pow(0.8f, f);
			angle = c * angle;
		}

		if (angle > 2.2f * Mathf.PI)
			angle = 2.2f * Mathf.PI;
		if (angle < -2.2f * Mathf.PI)
			angle = -2.2f * Mathf.PI;

		rt.rotation = Quaternion.Euler(0, 0, - angle * 180f / Mathf.PI);
	}
	
	public void OnPointerDown(PointerEventData data)
	{
		touchStarted = true;
		pointer = data;
		lastVector = pointer.position - controllerOrigin;
		if (lastVector.magnitude < 0.01f)
		{
			touchStarted = false;
		}
		else
		{
			lastVector.Normalize();
		}
	}
	
	public void OnPointerUp(PointerEventData data)
	{
		touchStarted = false;
	}
}
