/*
 * Draws a full-screen texture whose opacity rises or falls each repaint, held between 0 and 0.8.
 * OnEnable sets the starting opacity and direction from the two flags, and fadeIn or fadeOut only
 * flip the direction.
 */
using UnityEngine;

[System.Serializable]
public class FadeInOut : MonoBehaviour
{
	public Texture2D fadeOutTexture;
	public float fadeSpeed = 0.3f;

	int drawDepth = -1;
	
	float alpha = 0.0f;	
	int fadeDir = 1;
	public bool isFadeIn = false;
	public bool isFadeOut = false;

	public void OnGUI ()
	{
		GUI.depth = drawDepth;
		// OnGUI can run several times per frame, so alpha advances only on Repaint events.
		if (Event.current.type == EventType.Repaint)
			alpha += fadeDir * fadeSpeed * Time.deltaTime;
		alpha = Mathf.Clamp01 (alpha);
		if (!(alpha <= 0.8f))
			alpha = 0.8f;
		Color guiColor = GUI.color;
		guiColor.a = alpha;
		GUI.color = guiColor;
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), fadeOutTexture);
	}

	public void fadeIn ()
	{
		fadeDir = 1;
	}

	public void fadeOut ()
	{
		fadeDir = -1;
	}

	public void Start ()
	{
	}

	public void OnEnable ()
	{
		if (isFadeIn) {
			alpha = 1;
			fadeOut ();
		} else if (isFadeOut) {
			alpha = 0;
			fadeIn ();
		}
	}
}
