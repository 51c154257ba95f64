/*
 * Chooses a train on the SelectTrain scene and controls headlights on track scenes, both keyed by
 * the static index, 1 to 3. On SelectTrain, nextTrain cycles index, Train shows the matching car
 * and Update labels it, while startGame loads a track for the chosen index. On other scenes Start
 * picks the headlight object for index, and Update shows or hides it every frame from the flag
 * that ToggleHeadlights flips.
 */
using UnityEngine;

public class switchCar : MonoBehaviour {

	/// <summary>
	/// Static so the choice made before LoadLevel is still set when the track scene starts.
	/// </summary>
	public static int index = 1;
	private float native_width = 1280;
	private float native_height = 800;
	public GUIStyle SwitchS;
	public Rect SwitchR;
	public GameObject car1;
	public GameObject car2;
	public GameObject car3;
	public UILabel trainLabel;
	public bool levelDiff;
	
	public bool headlight;
	public GameObject headlightGo1;
	public GameObject headlightGo2;
	public GameObject headlightGo3;
	private GameObject headlightRef;
	// Use this for initialization
	void Start () {
	if(Application.loadedLevelName =="SelectTrain")
		{
			levelDiff = true;
		}
	else
		{
			if(index == 1)
			{
				headlightRef = headlightGo1;
				headlightRef.SetActive(false);
			}
			else if(index == 2)
			{
				headlightRef = headlightGo2;
				headlightRef.SetActive(false);
			}
			else if(index == 3)
			{
				headlightRef = headlightGo3;
				headlightRef.SetActive(false);
			}
		}
		headlight = false;
		Train();
	}
	
	// Update is called once per frame
	void Update () {
	if(levelDiff)
		{
			if(index == 1 || index == 3)
			{
				trainLabel.text = "Passenger Train";
			}
			else
			{
				trainLabel.text = "Cargo Train";
			}
		}
		else
		{
			if(headlight)
				{
					headlightRef.SetActive(true);
				}
				else
				{
					headlightRef.SetActive(false);
				}
		}
	}

	void OnGUI()
	{
		float rx = Screen.width / native_width;
		float ry = Screen.height / native_height;
		GUI.matrix = Matrix4x4.TRS (new Vector3 (0, 0, 0), Quaternion.identity, new Vector3 (rx, ry, 1));
	}

	public void nextTrain()
	{
		// Cycles 1, 2, 3 and back to 1; any other value also resets to 1.
		if (index == 1 || index == 2)
		{
			index++;
		}
		else
		{
			index = 1;
		}

		Train();
	}

	public void startGame()
	{
		if(index == 1 )
		{
			Application.LoadLevel("Track02");
		}
		else if (index == 2)
		{
			Application.LoadLevel("TrackCity");
		}
		else
		{
			// Index 3 loads Track02, the same scene as index 1.
			Application.LoadLevel("Track02");
		}
	}

	void Train()
	{
		if (index == 1)
		{
			if (!car1.activeInHierarchy)
			{
				car1.SetActive(true);
				car2.SetActive(false);
				car3.SetActive(false);
			}
		}
		else if (index == 2)
		{
			if (!car2.activeInHierarchy)
			{
				car1.SetActive(false);
				car2.SetActive(true);
				car3.SetActive(false);
			}
		}
		else if (index == 3)
		{
			if (!car3.activeInHierarchy)
			{
				car1.SetActive(false);
				car3.SetActive(true);
				car2.SetActive(false);
			}
		}
	
	}
	public void ToggleHeadlights()
	{
		headlight = !headlight;
	}
}
