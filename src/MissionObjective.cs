using UnityEngine;

public class MissionObjective : MonoBehaviour
{
	public Texture2D fadeOutTexture;

	public float fadeSpeed = 0.3f;
	private int drawDepth = -1;
	private float alpha;
	private int fadeDir = 1;
	public bool isFadeIn;
	public bool isFadeOut;
	public bool isDestroyMe;
	public bool isShowMeAgainNagain;

	public float repeatAfterTime;

	public void Start()
	{
		if (isShowMeAgainNagain) DoItAgain();
	}

	public void fadeIn()
	{
		fadeDir = 1;
	}

	public void fadeOut()
	{
		fadeDir = -1;
	}

	/// <summary>
	/// isFadeIn starts at full alpha, fades out, and fades back in after 5 s. isFadeOut runs the
	/// opposite way.
	/// </summary>
	public void OnEnable()
	{
		if (isFadeIn)
		{
			alpha = 1;
			fadeOut();
			Invoke("AfterMe", 5.0f);
		}
		else if (isFadeOut)
		{
			alpha = 0;
			fadeIn();
			Invoke("AfterMe", 5.0f);
		}
	}

	public void AfterMe()
	{
		if (isDestroyMe) Destroy(gameObject, 2.0f);

		if (isFadeIn) fadeIn(); else if (isFadeOut) fadeOut();
	}

	public void DoItAgain()
	{
		// Rescheduled first, so the cycle repeats every repeatAfterTime seconds. A value of 0
		// reruns it on the next frame.
		Invoke("DoItAgain", repeatAfterTime);
		if (isFadeIn)
		{
			alpha = 1;
			fadeOut();
			Invoke("AfterMe", 5.0f);
		}
		else if (isFadeOut)
		{
			alpha = 0;
			fadeIn();
			Invoke("AfterMe", 5.0f);
		}
	}

	public void OnGUI()
	{
		GUI.depth = drawDepth;
		// Alpha moves fadeSpeed per second and is capped at 0.8. At 0.3, going from 0 to the cap
		// takes about 2.7 s. OnGUI runs once per GUI event, so it steps on the repaint alone, once
		// per frame.
		if (Event.current.type == EventType.Repaint) alpha += fadeDir * fadeSpeed * Time.deltaTime;
		alpha = Mathf.Clamp01(alpha);

		if (alpha > 0.8f) alpha = 0.8f;
		Color color = GUI.color;
		color.a = alpha;
		GUI.color = color;

		if (!GUIController.isPause && !GUIController.isMissionFailed && !GUIController.isMissionComplete &&
			!GUIController.isShop)
			GUI.DrawTexture(new Rect(Screen.width * 0.2f, Screen.height * 0.1f, Screen.width * 0.65f, Screen.height * 0.18f),
				fadeOutTexture);
	}
}
