using UnityEngine;

public class CheckWater : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.GetComponent<Water>() != null)
		{
			GameController.Instance().GameOver();
		}
	}
}
