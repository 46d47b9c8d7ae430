/*
 * Credits a reward to the score and saved cash two points per frame, and destroys the object after
 * destroyInterval seconds.
 */
using UnityEngine;
using System;

[Serializable]
public class DestroyMeDuration : MonoBehaviour
{
	public float destroyInterval;
	public int plusThisScore;
	public int end;
	public int counter;
	void Start ()
	{
		end = plusThisScore;
		Destroy (this.gameObject, destroyInterval);
		if (PlayerPrefs.GetString ("SoundOn") == "True" && audio)
			audio.enabled = true;
	}

	void Update ()
	{
		// An odd reward overshoots by one: a plusThisScore of 5 credits 6, in steps 2, 4, 6.
		if (counter < plusThisScore) {
			GUIController.myScore += 2;
			counter+=2;
			PlayerPrefs.SetInt("TotalCash",PlayerPrefs.GetInt("TotalCash")+2);
		}
	}
}
