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
            // Neither sound is played if the key is unset, since only "True" and "False" match.
            if(PlayerPrefs.GetString("isSilencedBarrel")=="False")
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
