/*
 * Keeps a NavMeshAgent heading for a target at a fixed speed, reissuing the destination each
 * physics step until within closeEnough units.
 */
using UnityEngine;

public class navmeshScript : MonoBehaviour {
	public float closeEnough = 6.0f;
	public int speed = 10;
	public Transform target;
	NavMeshAgent agent;
	// Use this for initialization
	void Start () {
		agent = GetComponent<NavMeshAgent>();
		NavMeshPath path = new NavMeshPath();
		agent.CalculatePath(target.position, path);
		// Only a partial path is applied here; other cases wait for FixedUpdate.
		if (path.status == NavMeshPathStatus.PathPartial)
		{
			agent.SetPath(path);
		}
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		float distance = Vector3.Distance(this.transform.position, target.position);
		if (distance >= this.closeEnough)
		{
			agent.SetDestination(target.position);
			agent.speed = speed;
		}
	}
}
