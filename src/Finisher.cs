using UnityEngine;

public class Finisher : MonoBehaviour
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
        GameController.Instance().Finish();
	}
}
