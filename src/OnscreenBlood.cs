/*
 * Fades a full-screen texture with OnGUI, stepping alpha only on repaint events and capping it at
 * 0.8. Enabling starts a fade: isFadeIn starts opaque and fades out, while isFadeOut starts clear
 * and fades in. After fadeAfterTime, AfterMe reverses the direction and may destroy the object or
 * deactivate it two seconds later. With isShowMeAgainNagain set, DoItAgain reschedules itself
 * every repeatAfterTime. Drawing stops while GUIController flags pause, failure, completion or
 * shop.
 */
using UnityEngine;

public class OnscreenBlood : MonoBehaviour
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
	public float fadeAfterTime;

	public bool isSetActiveFalse;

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

	public void OnEnable()
	{
		if (isFadeIn)
		{
			alpha = 1;
			fadeOut();
			Invoke("AfterMe", fadeAfterTime);
		}
		else if (isFadeOut)
		{
			alpha = 0;
			fadeIn();
			Invoke("AfterMe", fadeAfterTime);
		}
	}

	public void AfterMe()
	{
		if (isDestroyMe) Destroy(gameObject, 2.0f);
		else if (isSetActiveFalse) Invoke("setMeActiveFalse", 2.0f);
		if (isFadeIn) fadeIn(); else if (isFadeOut) fadeOut();
	}

	public void DoItAgain()
	{
		Invoke("DoItAgain", repeatAfterTime);
		if (isFadeIn)
		{
			alpha = 1;
			fadeOut();
			Invoke("AfterMe", fadeAfterTime);
		}
		else if (isFadeOut)
		{
			alpha = 0;
			fadeIn();
			Invoke("AfterMe", fadeAfterTime);
		}
	}

	public void OnGUI()
	{
		GUI.depth = drawDepth;
		if (Event.current.type == EventType.Repaint) alpha += fadeDir * fadeSpeed * Time.deltaTime;
		alpha = Mathf.Clamp01(alpha);

		if (alpha > 0.8f) alpha = 0.8f;
		Color color = GUI.color;
		color.a = alpha;
		GUI.color = color;

		if (!GUIController.isPause && !GUIController.isMissionFailed && !GUIController.isMissionComplete &&
			!GUIController.isShop)
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);
	}

	public void setMeActiveFalse()
	{
		gameObject.SetActive(false);
	}
}
