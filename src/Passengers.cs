using UnityEngine;

public class Passengers : MonoBehaviour {
	// How many passengers or cargo boxes the train carries; dropPassengers lowers it at each drop.
	public int onBoard;
}
