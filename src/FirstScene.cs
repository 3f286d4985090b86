/*
 * Runs the start menu. On the first launch it seeds saved progress with one unlocked level, a
 * level count of 15 and zero stars for levels 1 to 15, then hides the exit confirmation. Escape
 * opens that confirmation, and a second Escape while it is open quits. Play and Exit both call the
 * banner hook before leaving.
 */
using UnityEngine;

public class FirstScene : MonoBehaviour
{
    public RectTransform confirmWindow;

	// Use this for initialization
	void Start ()
	{
        if (PlayerPrefs.GetInt("notFirstLaunch") == 0)
        {
            PlayerPrefs.SetInt("numUnlocked", 1);
            PlayerPrefs.SetInt("numScenes", 15);
            PlayerPrefs.SetInt("notFirstLaunch", 1);

            for (int i = 0; i < 15; i++)
            {
                PlayerPrefs.SetInt("numStars" + (i+1), 0);
            }
        }
        
        HideConfirmWindow();
    }
    
    public void HideConfirmWindow()
    {
        confirmWindow.gameObject.SetActive(false);
    }

	// Update is called once per frame
	void Update ()
	{
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!confirmWindow.gameObject.activeSelf)
            {
                confirmWindow.gameObject.SetActive(true);
            }
            else
            {
                Exit();
            }
        }
	}
    
    public void Play()
    {
        OSHookBridge.TryToShowBanner();

		Application.LoadLevel("LevelSelectScene");
    }
    
    public void Exit()
    {
        OSHookBridge.TryToShowBanner();
        Application.Quit();
    }
}
