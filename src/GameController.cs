/*
 * Keeps one game controller per scene that other scripts reach through Instance(), which creates
 * one on demand. It freezes time on pause, failure or finish and shows the matching menu. On
 * finish it turns the remaining timer into one to three stars, saved per level, and unlocks the
 * next level. Level indices come from the static name-to-index map that the level select scene
 * fills, so a level started without it keeps index 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameController : MonoBehaviour
{
	public Timer timer;
	public WinFailMenu winFailMenu;
    public PauseMenu pauseMenu;

	private int levelNumber;
	public static Dictionary<string, int> levels = null;
	
	static GameController instance = null;
	public static GameController Instance()
	{
		if (instance == null)
		{
			GameObject gc = new GameObject("GameController");
			instance = gc.AddComponent<GameController>();
		}
		return instance;
	}

	void Awake()
	{
		// A second controller removes only this component and leaves the first as the instance.
		if (instance != null)
		{
			Destroy(this);
		}
		else
		{
			instance = this;
		}
	}

	// Use this for initialization
	void Start ()
	{
		Time.timeScale = 1f;
		winFailMenu.gameObject.SetActive(false);
        pauseMenu.gameObject.SetActive(false);

		if (levels != null && levels.ContainsKey(Application.loadedLevelName))
		{
			levelNumber = levels[Application.loadedLevelName];
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (pauseMenu.gameObject.activeSelf)
            {
            	Application.LoadLevel("LevelSelectScene");
            }
            else
            {
            	Pause();
            }
        }
	}
	
	public void GameOver()
	{
		Time.timeScale = 0f;
		winFailMenu.gameObject.SetActive(true);
		winFailMenu.ShowFail();
	}
	
	public void Finish()
	{
		Time.timeScale = 0;
		timer.Pause();
		
		winFailMenu.gameObject.SetActive(true);
		
		int oldStars = PlayerPrefs.GetInt("numStars"+(levelNumber+1));
		
		// The timer counts down, so more time left earns more stars. With best 30 and good 15,
		// finishing with 40 left gives 3 stars, 20 left gives 2 and 10 left gives 1.
		if (timer.timer > timer.best)
		{
			winFailMenu.ShowWin(3);
			if (oldStars < 3)
				PlayerPrefs.SetInt("numStars"+(levelNumber+1), 3);
		}
		else if (timer.timer > timer.good)
		{
			winFailMenu.ShowWin(2);
			if (oldStars < 2)
				PlayerPrefs.SetInt("numStars"+(levelNumber+1), 2);
		}
		else
		{
			winFailMenu.ShowWin(1);
			if (oldStars < 1)
				PlayerPrefs.SetInt("numStars"+(levelNumber+1), 1);
		}
		
		OpenNextLevel(levelNumber+1);
	}
	
	public void Restart()
	{
        OSHookBridge.TryToShowBanner();
        Application.LoadLevel(Application.loadedLevelName);
	}
	
	public void SelectLevelMenu()
	{
		Application.LoadLevel("LevelSelectScene");
	}
	
	public void PlayNext()
	{
		if (levels == null)
			return;
		
		int needLoad = levelNumber + 1;
		string name = string.Empty;
		
		foreach (KeyValuePair<string, int> level in levels)
		{
			if (level.Value == needLoad)
			{
				name = level.Key;
			}
		}
		
		int n = PlayerPrefs.GetInt("numUnlocked");
		
		// numUnlocked is a count, so index needLoad is open only when the count exceeds it. For
		// example, finishing index 2 with 3 unlocked raised the count to 4, which lets index 3
		// load.
		if (n > needLoad && name != string.Empty)
		{
			Application.LoadLevel(name);
		}
	}
	
	private void OpenNextLevel(int l)
	{
		int n = PlayerPrefs.GetInt("numUnlocked");
		if (n <= l && l < levels.Count)
		{
			PlayerPrefs.SetInt("numUnlocked", n+1);
		}
	}
	
	public void Pause()
	{
		Time.timeScale = 0;
		pauseMenu.gameObject.SetActive(true);
	}
	
	public void Resume()
	{
		// A game that has ended stays stopped under its win or fail menu.
		Time.timeScale = winFailMenu.gameObject.activeSelf ? 0 : 1;
		pauseMenu.gameObject.SetActive(false);
	}
}
