/*
 * On Awake, if sound is on, spawns either the silenced or the unsilenced sound object at this
 * position, depending on the saved silencer purchase.
 */
using UnityEngine;
using System;

[Serializable]
public class InstAudioGO : MonoBehaviour
{
		public GameObject soundGOUnsilenced;
        public GameObject soundGOSilenced;
	void Awake ()
	{
		if (PlayerPrefs.GetString ("SoundOn") == "True") {
            if(PlayerPrefs.GetString("isSilencedBarrel")!="True")
			Instantiate (soundGOUnsilenced, transform.position, transform.rotation);
            else if(PlayerPrefs.GetString("isSilencedBarrel")=="True")
            Instantiate (soundGOSilenced, transform.position, transform.rotation);
        }
	}

    void Start()
    {
    }

	void Update ()
	{

	}
}
