using UnityEngine;

public class Cargo : MonoBehaviour
{
	public Transform truck;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Load counts as lost once it is more than 4 units from the truck, compared squared to
		// avoid a square root.
		if ((truck.position - transform.position).sqrMagnitude > 4f*4f)
        {
            GameController.Instance().GameOver();
        }
	}
}
