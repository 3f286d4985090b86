/*
 * Eases a throttle value toward 1 while the control is pressed and toward 0 when it is released.
 * At 30 fps each frame moves it a tenth of the way, and the exponent on the frame time keeps that
 * pace at other frame rates.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ThrottleController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	bool touchStarted = false;
	public float val = 0f;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		float f = 30f * Time.deltaTime;
		float c = Mathf.Pow(0.9f, f);
		
		if (touchStarted)
		{
			val = c * val + (1-c) * 1f;
		}
		else
		{
			val = c * val;
		}
	}
	
	public void OnPointerDown(PointerEventData data)
	{
		touchStarted = true;
	}
	
	public void OnPointerUp(PointerEventData data)
	{
		touchStarted = false;
	}
}
