using UnityEngine;

public class toggleRain : MonoBehaviour {
	public bool index;
	public GameObject Rain;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Sets the rain object's active state every frame, so it follows the flag.
		if(index)
		{
			Rain.SetActive(true);
		}
		else
		{
			Rain.SetActive(false);
		}
	}

	public void Toggle()
	{
		index = !index;
	}
}
