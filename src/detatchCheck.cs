/*
 * Breaks a train apart when the detach flag is set and this agent's speed reaches a per-track
 * threshold: the three cars are handed to physics, pushed forward and the game is flagged over.
 */
using UnityEngine;


public class detatchCheck : MonoBehaviour {

	public bool detatch;

	public GameObject car1;
	public GameObject car2;
	public GameObject car3;

	/// <summary>
	/// Speed at or above which the break happens; scenes other than the three named tracks keep the
	/// serialized value.
	/// </summary>
	public float levelnum;

	// Use this for initialization
	void Start () {
		if(Application.loadedLevelName =="Track1"|| Application.loadedLevelName == "Track02")
		{
			levelnum = 35;
		}
		else if (Application.loadedLevelName == "TrackCity")
		{
			levelnum = 20;
		}
		detatch = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (detatch == true && GetComponent<NavMeshAgent>().speed >= levelnum)
		{
			car1.GetComponent<Rigidbody>().isKinematic = false;
			car2.AddComponent<Rigidbody>();
			car3.AddComponent<Rigidbody>();
			car1.GetComponent<navmeshScriptPoint>().enabled = false;
			car2.GetComponent<navmeshScriptPoint>().enabled = false;
			car3.GetComponent<navmeshScriptPoint>().enabled = false;
			car1.GetComponent<NavMeshAgent>().enabled = false;
			car2.GetComponent<NavMeshAgent>().enabled = false;
			car3.GetComponent<NavMeshAgent>().enabled = false;
			car1.GetComponent<Rigidbody>().AddForce(Vector3.forward * 200);
			car2.GetComponent<Rigidbody>().AddForce(Vector3.forward * 200);
			car3.GetComponent<Rigidbody>().AddForce(Vector3.forward * 200);
			//gameover
			GameOverGUI.gameOver = true;
			// Clearing the flag limits the break to once per time the flag is set.
			detatch = false;
		}
	}
}
