using UnityEngine;

public class NavAgentHelper : MonoBehaviour {
	// The lead car's agent speed, which navmeshScriptPoint.LateUpdate gives every car.
	public static float speed;

	// Update is called once per frame
	void Update () {
		// speedOptimize moves the lead car's own agent speed; hand it on to all the cars.
		speed = GetComponent<NavMeshAgent>().speed;
	}
}
