/*
 * Shows the end-of-level panel. ShowWin shows the success image, the next-level button and n
 * filled stars, while ShowFail shows the fail image with no stars and hides the next button. Star
 * counts are clamped between 0 and the number of star images, and stars fill from the first image.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinFailMenu : MonoBehaviour
{
	public Image excellent;
	public Image fail;
	public Image[] stars;
	public Button btnNext;
	
	public Sprite fullStar;
	public Sprite emptyStar;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void SetStars(int n)
	{
		if (n < 0)
			n = 0;
		if (n > stars.Length)
			n = stars.Length;
		
		for (int i = 0; i < n; i++)
		{
			stars[i].sprite = fullStar;
		}
		
		for (int i = n; i < stars.Length; i++)
		{
			stars[i].sprite = emptyStar;
		}
	}
	
	public void ShowWin(int n)
	{
		excellent.gameObject.SetActive(true);
		fail.gameObject.SetActive(false);
		this.gameObject.SetActive(true);
		btnNext.gameObject.SetActive(true);
		SetStars(n);
	}
	
	public void ShowFail()
	{
		excellent.gameObject.SetActive(false);
		fail.gameObject.SetActive(true);
		this.gameObject.SetActive(true);
		btnNext.gameObject.SetActive(false);
		SetStars(0);
	}
	
	public void Hide()
	{
		this.gameObject.SetActive(false);
	}
}
