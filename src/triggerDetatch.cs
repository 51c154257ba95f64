using UnityEngine;

public class triggerDetatch : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	void OnTriggerEnter(Collider col)
	{
		// The other collider's own detatchCheck is flagged while it is inside the turn trigger; it
		// must have one.
		if (col.gameObject.tag == "turnTrigger")
		{
			col.gameObject.GetComponent<detatchCheck>().detatch = true;
		}
	}

	void OnTriggerExit(Collider col)
	{
		if (col.gameObject.tag == "turnTrigger")
		{
			col.gameObject.GetComponent<detatchCheck>().detatch = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
