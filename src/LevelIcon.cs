/*
 * Shows one level's button in the grid, with a row of star images filled from the left and a lock
 * state that swaps the label for a lock image and disables the button. Each icon starts locked
 * with no stars in Awake, before the selection scene's Start unlocks it.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelIcon : MonoBehaviour
{
	public Image[] stars;
	public Sprite fullStar;
	public Sprite emptyStar;
	
	public Image lockImage;
	public Button button;
	public Text label;
	
	public string levelName;

	// Use this for initialization
	void Awake ()
	{
		SetStars(0);
		Lock();
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void SetStars(int n)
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
	
	public void Lock()
	{
		label.gameObject.SetActive(false);
		lockImage.gameObject.SetActive(true);
		
		button.interactable = false;
	}
	
	public void UnLock()
	{
		label.gameObject.SetActive(true);
		lockImage.gameObject.SetActive(false);
		
		button.interactable = true;
	}
}
