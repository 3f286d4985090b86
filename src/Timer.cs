/*
 * Counts a level's remaining time down each frame. At zero it clamps the time to 0, stops counting
 * and ends the game. The label shows whole seconds, truncated.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    public Text lblTimer;
	public float timer = 0f;
	public float good = 0f;
	public float best = 0f;
	
	private bool paused = false;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (paused)
			return;
		
		timer -= Time.deltaTime;
		
		if (timer <= 0f)
		{
			paused = true;
			timer = 0f;
			GameController.Instance().GameOver();
		}
	}
	
	public void Pause()
	{
		paused = true;
	}
	
	public void Play()
	{
		paused = false;
	}
	
	void OnGUI()
	{
	    lblTimer.text = "" + (int)timer;
	}
}
