using UnityEngine;

public class GameOverGUI : MonoBehaviour {
	// Set by detatchCheck when the train derails.
	public static bool gameOver;
}
