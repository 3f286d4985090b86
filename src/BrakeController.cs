/*
 * A UI pedal: a pointer going down on it sets brake, and the pointer going up clears it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BrakeController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	// Held while the pedal is pressed.
	public bool brake = false;

	public void OnPointerDown(PointerEventData data)
	{
		brake = true;
	}

	public void OnPointerUp(PointerEventData data)
	{
		brake = false;
	}
}
