// A plain stand-in for the NGUI widget library, which can't be had here: not NGUI, only the widgets
// and members that src/ calls.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UISprite : MonoBehaviour
{
	public float alpha = 1;
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state) { go.SetActive(state); }
}

// Fades the alpha of the UISprite on its object from 0 to 1 over one second.
public class TweenAlpha : MonoBehaviour
{
	bool playing;
	float factor;

	public void PlayForward() { playing = true; }

	public void ResetToBeginning()
	{
		playing = false;
		factor = 0;
		GetComponent<UISprite>().alpha = 0;
	}

	void Update ()
	{
		if (playing)
		{
			factor = System.Math.Min(1, factor + Time.deltaTime);
			GetComponent<UISprite>().alpha = factor;
		}
	}
}
