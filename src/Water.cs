using UnityEngine;

/// <summary>
/// Marker that CheckWater looks for to end the game.
/// </summary>
public class Water : MonoBehaviour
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
