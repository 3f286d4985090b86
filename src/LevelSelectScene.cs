/*
 * Builds the level selection screen from the grid's LevelIcon children in hierarchy order,
 * unlocking the first numUnlocked icons and showing their saved stars. It then refills the shared
 * name-to-index map read by the game controller. An icon's position is its level index, and a
 * repeated level name keeps its first index.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelSelectScene : MonoBehaviour
{
	public LevelsGrid levelsGrid;
	public SceneLoader loader;
	
	LevelIcon[] levels;

	// Use this for initialization
	void Start ()
	{
		levels = levelsGrid.GetComponentsInChildren<LevelIcon>();
		int n = levels.Length;
		
		int unl = PlayerPrefs.GetInt("numUnlocked");
		
		for (int i = 0; i < unl && i < n; i++)
		{
			levels[i].UnLock();
			levels[i].SetStars(PlayerPrefs.GetInt("numStars"+(i+1)));
		}
		
		if (GameController.levels == null)
		{
			GameController.levels = new Dictionary<string, int>();
		}
		GameController.levels.Clear();
		for (int i = 0; i < n; i++)
		{
			if (!GameController.levels.ContainsKey(levels[i].levelName))
			{
				GameController.levels.Add(levels[i].levelName, i);
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel("FirstScene");
        }
	}
	
	public void StartLevel(int l)
	{
		if (l < 0 || l >= levels.Length)
			return;
		
		loader.LoadScene(levels[l].levelName);
	}
}
