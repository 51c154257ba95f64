using UnityEngine;

public class dropPassengers : MonoBehaviour {

	public int totalPassengers;//If entered tunnel, these are the total passengers compare to our passenger's script that tells us how many are loaded 
	public bool dropToggle; //start boolean of your choice like on a trigger or "leave space"
	public int randomNum;//random number of passengers to drop at this stop
	public int numDropped;//how many passengers got off, remember this can not exceed your number randomly decided between 0 and determined amount of passengers
	public float dropTimer;
	public GameObject prefabToDrop;
	public GameObject dropPoint;
	public GameObject car;
	public GameObject cart;
	public float restoreTimer;
	public bool toggleRestore;
	private int numToDrop;
	public GUIStyle numToDropS;
	public Rect numToDropR;
	public bool passenger;
	public GameObject passengerdropSprite;
	public UILabel passengerdropLabel;
	private float native_width = 1280;
	private float native_height = 800;

	void Start()
	{
		NGUITools.SetActive(passengerdropSprite, false);
		if (Application.loadedLevelName == "Track02")
		{
			passenger = true;
		}
		else
		{
			passenger = false;
		}
		//this is your car that is to run this script or the passenger car. Passengers leave it from in here
		toggleRestore = false;
		restoreTimer = 100;
		numDropped = 0;
		dropTimer = 1.5f;
		dropToggle = false;
		car = GameObject.FindGameObjectWithTag("Train");
		cart = car.transform.FindChild("Car1").gameObject;
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "turnTrigger")
		{
			// Reads the load from the Passengers component on the trigger's parent; throws if the
			// parent has none.
			totalPassengers =  col.gameObject.transform.parent.GetComponent<Passengers>().onBoard;
			if (totalPassengers > 0)
			{
		       // Upper bound is exclusive for ints, so the drop count is 1..totalPassengers; with
		       // 0 on board the previous randomNum stays.
		       randomNum = Random.Range(1,totalPassengers + 1);
		       numToDrop = randomNum;
		       dropToggle = true;
			}
		}
	}

	void OnTriggerExit(Collider col)
	{
		if (col.gameObject.tag == "turnTrigger")
		{
				// Leaving the stop starts the 100 second countdown that resets the drop state.
				toggleRestore = true;
		}
	}

	void OnGUI()
	{
		// Scales the fixed 1280x800 layout to the screen; e.g. a 1920x1200 screen gives 1.5 on
		// both axes.
		float rx = Screen.width / native_width;
		float ry = Screen.height / native_height;
		GUI.matrix = Matrix4x4.TRS (new Vector3 (0, 0, 0), Quaternion.identity, new Vector3 (rx, ry, 1));
		if (randomNum >= 0 && dropToggle == true)
		{
			if (passenger)
			{
				NGUITools.SetActive(passengerdropSprite, true);
				passengerdropLabel.text = "Passengers dropped: " + numDropped + " / " + numToDrop;
			}
			else
			{
				NGUITools.SetActive(passengerdropSprite, true);
				passengerdropLabel.text = "Cargo Boxes delivered: " + numDropped + " / " + numToDrop;
			}
		}
	}
	
	void Update()
	{
		// The train and its Car1 are looked up again each frame, so a swapped train is picked up;
		// throws if no object is tagged Train.
		car = GameObject.FindGameObjectWithTag("Train");
		cart = car.transform.FindChild("Car1").gameObject;
		//this should only run if above 0,after we can calulate a random number from 0 to totalPassengers. So we can randomize how many stops we do and what is the amount of passengers we drop
		if (numDropped <= totalPassengers)
		{
			// Drops only happen while the lead car's agent is at or below speed 5.
			if (dropToggle == true && randomNum >= 0 && cart.GetComponent<NavMeshAgent>().speed <=5)
			{
			dropTimer -= Time.deltaTime;
				if (dropTimer <= 0)
				{
					// One passenger or box leaves every 1.5 seconds until randomNum reaches 0,
					// which then ends the drop.
					if (randomNum > 0)
					{
						Instantiate(prefabToDrop, dropPoint.transform.position, dropPoint.transform.rotation);
						numDropped++;
						randomNum--;
						car.GetComponent<Passengers>().onBoard--;
						dropTimer = 1.5f;
						// Each drop also restarts restore counting, though restoreTimer itself is
						// not reset here.
						toggleRestore = true;
					}
				
					else
					{
						dropToggle = false;
					}
				}
			}
		}
		if (toggleRestore == true)
		{
			restoreTimer -= Time.deltaTime;
			if (restoreTimer <= 0)
			{
				numDropped = 0;
				dropTimer = 1.5f;
				dropToggle = false;
				restoreTimer = 100;
				toggleRestore = false;
			}
		}
	}
}
