/*
 * Moves a train car round a loop of waypoints with a NavMeshAgent whose speed is copied each frame
 * from the shared NavAgentHelper value until the car is detached. Each physics step first fades an
 * alert in when speed reaches a per-track threshold, or resets it below that. It then steers
 * toward targetss[count] and advances count once within closeEnough. When count reaches levelnum
 * it returns to 0, so only the first levelnum waypoints are used. Setting detatched stops both
 * speed copying and steering.
 */
using UnityEngine;

public class navmeshScriptPoint : MonoBehaviour {
	public float closeEnough = 6.0f;
	public int speed = 10;
	public Transform target;
	public Transform target1;
	public Transform target2;
	public Transform target3;
	public Transform target4;
	public Transform target5;
	public Transform target6;
	public Transform target7;
	public Transform target8;

	public GameObject wheel1;
	public GameObject wheel2;
	public GameObject wheel3;
	public GameObject wheel4;

	public bool reach1;
	public bool reach2;
	public bool reach3;
	public bool reach4;
	public bool reach5;
	public bool reach6;

	public float distance;

	NavMeshAgent agent;

	public bool detatched;

	public GameObject optimizer;

	public int count;
	public int levelnum;
	/// <summary>
	/// Needs at least levelnum entries, since indices 0 to levelnum-1 are read.
	/// </summary>
	public GameObject[] targetss; //AKA "WAYPOINTS"

	public float alertSpeed; 
	public UISprite alertTween;
	// Use this for initialization
	void Start () {
		alertTween.alpha = 0;
		if(Application.loadedLevelName =="Track1"|| Application.loadedLevelName == "Track02")
		{
			alertSpeed = 35;
			levelnum = 13;
		}
		else if (Application.loadedLevelName == "TrackCity")
		{
			levelnum = 13;
			alertSpeed = 20;
		}
		detatched = false;
		reach1 = false;
		reach2 = false;
		reach3 = false;
		reach4 = false;
		reach5 = false;
		reach6 = true;
		agent = GetComponent<NavMeshAgent>();
		NavMeshPath path = new NavMeshPath();
		agent.CalculatePath(target.position, path);
		if (path.status == NavMeshPathStatus.PathPartial)
		{
			agent.SetPath(path);
		}

		target = targetss[count].transform;
	}

	void LateUpdate()
	{
		if (!detatched)
		{
			agent.speed = NavAgentHelper.speed;
		}
	}

	public void alertSignal()
	{
		if (agent.speed >= alertSpeed)
		{
			alertTween.GetComponent<TweenAlpha>().PlayForward();
		}
		else
		{
			alertTween.GetComponent<TweenAlpha>().ResetToBeginning();
		}
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		alertSignal();
		if (levelnum == 27)
		{
			agent.angularSpeed = NavAgentHelper.speed / 2;
			if (agent.angularSpeed <= 12)
			{
				agent.angularSpeed = 12;
			}
			else if (agent.angularSpeed >= 18)
			{
				agent.angularSpeed = 18;
			}
			else
			{
				agent.angularSpeed = NavAgentHelper.speed / 1.5f;
			}
		}
		// With levelnum 13, arriving at index 12 makes count 13, and the following step resets it
		// to 0 without steering.
		if (count == levelnum)
		{
			count = 0;
		}
		else
		{
			target = targetss[count].transform;
			if (detatched == false)
			{
			distance = Vector3.Distance (this.transform.position, target.position);
			if (distance >= this.closeEnough)
			{
				agent.SetDestination (target.position);
			}
			else
			{
				if (count != levelnum)
				{
					count++;
				}
			}
			}
		}
	}

}
