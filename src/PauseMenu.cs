using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Acts only as a marker for the pause panel, which GameController shows and hides.
/// </summary>
public class PauseMenu : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
