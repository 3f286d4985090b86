/*
 * Holds the drive direction flag that the car controller reads. Each Switch call flips the flag
 * and shows only the forward or the reverse icon to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReverseController : MonoBehaviour
{
	public Image imageForward;
	public Image imageReverse;
	public bool reverse = false;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void Switch()
	{
		reverse = !reverse;
		
		if (reverse)
		{
			imageForward.gameObject.SetActive(false);
			imageReverse.gameObject.SetActive(true);
		}
		else
		{
			imageForward.gameObject.SetActive(true);
			imageReverse.gameObject.SetActive(false);
		}
	}
}
