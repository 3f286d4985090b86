/*
 * Draws a bar by resizing a mask inside its parent. SetVal clamps a value into [min, max], maps it
 * to a fraction and uses that as the mask's top or right anchor, then recenters the mask so it
 * grows from the bottom or left edge. Set the range before SetVal, because the fraction is
 * computed at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressBar : MonoBehaviour
{
	public RectTransform mask;
	public RectTransform bg;
	public bool horizontal = false;
	
	private float val = 0;
	private float max = 100;
	private float min = 0;
	
	
	private RectTransform parentRT;
	
	void Awake()
	{
		parentRT = mask.parent.GetComponent<RectTransform>();
	}
	
	public void SetVal(float newVal)
	{
		if (newVal < min)
			newVal = min;
		
		if (newVal > max)
			newVal = max;
		
		val = newVal;
		
		// With the default range of 0 to 100, a value of 25 gives t = 0.25.
		float t = (val - min) / (max - min);
		
		if (horizontal)
			mask.anchorMax = new Vector2(t, 1);
		else
			mask.anchorMax = new Vector2(1, t);
		
		// Shifts the mask so that it fills from the parent's left edge, or its bottom edge.
		mask.sizeDelta = new Vector2(0, 0);
		mask.localPosition = new Vector3(mask.rect.width / 2 - parentRT.rect.width / 2, mask.rect.height / 2 - parentRT.rect.height / 2, 0);
	}
	
	public void SetMax(float newMax)
	{
		max = newMax;
	}
	
	public void SetMin(float newMin)
	{
		min = newMin;
	}

	// Use this for initialization
	void Start ()
	{
		if (horizontal)
		{
			mask.sizeDelta = new Vector2(0, 0);
			mask.localPosition = new Vector3(0, 0, 0);
			
			bg.anchorMin = new Vector2(0, 0);
			bg.anchorMax = new Vector2(0, 1);
			bg.sizeDelta = new Vector2(this.GetComponent<RectTransform>().rect.width, 0);
			bg.localPosition = new Vector3(bg.rect.width / 2 - mask.rect.width / 2, 0, 0);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
