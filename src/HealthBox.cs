/*
 * Offers a health pickup. While the living hero is within 1.5 units, the hand control is shown.
 * Clicking it adds 100 to health.s, plays a pickup sound when sound is on, and destroys both the
 * box and the hand.
 */
using UnityEngine;
using System;

[Serializable]
public class HealthBox : MonoBehaviour
{
	public GameObject hero;
	public bool pickHealth;
	public bool drawHand;
	public Texture handTexture;
	public GUISkin myGuiSkin;
	public GameObject myHand;
    public GameObject pickUpSoundGO;
	void Start ()
	{
		pickHealth = false;
		drawHand = false;
		hero = GameObject.Find ("soldier3rdPerson");
	}

	void Update ()
	{
		if (Vector3.Distance (transform.position, hero.transform.position) < 1.5f && health.s>0) {
			drawHand = true;
			myHand.SetActive(true);
		} else {
			drawHand = false;
			myHand.SetActive(false);
		}
	}

	void OnGUI ()
	{
	}

	public void myHandClicked ()
	{
	
		health.s += 100;
        if(PlayerPrefs.GetString("SoundOn")=="True")
        Instantiate(pickUpSoundGO,transform.position,transform.rotation);
		Destroy (this.gameObject);
		Destroy (myHand);
	}
}
