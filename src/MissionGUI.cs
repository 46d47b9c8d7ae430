/*
 * Runs the mission-select screen. Awake unlocks each of missions 2 to 5 when the saved flag for
 * the previous mission is "True". A mission button starts an asynchronous load of that build
 * index, and OnGUI then draws the percentage and a progress bar. Update switches the music with
 * the sound setting, and Escape returns to the main menu.
 */
using UnityEngine;
using System;

[Serializable]
public class MissionGUI : MonoBehaviour
{
	public GameObject mission1btn;
	public GameObject mission2btn;
	public GameObject mission2btnLock;
	public GameObject mission3btn;
	public GameObject mission3btnLock;
	public GameObject mission4btn;
	public GameObject mission4btnLock;
	public GameObject mission5btn;
	public GameObject mission5btnLock;

	public GameObject BGMusic;

	public GUISkin mySkin;
	public GameObject missionSelectionGO;

	
	void Awake ()
	{
		// Each check stands alone, so a later mission can unlock even if an earlier flag is
		// missing.
		if (PlayerPrefs.GetString ("isMission1Clear") == "True") {
			mission2btn.SetActive (true);
			mission2btnLock.SetActive (false);
		}

		if (PlayerPrefs.GetString ("isMission2Clear") == "True") {
			mission3btn.SetActive (true);
			mission3btnLock.SetActive (false);
		} 
		if (PlayerPrefs.GetString ("isMission3Clear") == "True") {
			mission4btn.SetActive (true);
			mission4btnLock.SetActive (false);
		} 
		if (PlayerPrefs.GetString ("isMission4Clear") == "True") {
			mission5btn.SetActive (true);
			mission5btnLock.SetActive (false);
		} 

	}

    public void Reload(){
        Application.LoadLevel (Application.loadedLevel);
    }

	void Update ()
	{
		// If the value is neither "True" nor "False", the music is left in its current state.
		if (PlayerPrefs.GetString ("SoundOn") == "True") {
			BGMusic.SetActive (true);

		} else if (PlayerPrefs.GetString ("SoundOn") == "False") {
			BGMusic.SetActive (false);

		}
		if (Input.GetKeyUp (KeyCode.Escape))
			GoToMenu ();
	}

	public void GoToMenu ()
	{
		Application.LoadLevel ("MainMenu");
	}

	public void Mission1Clicked ()
	{
	
		// Mission n loads build index n, so the scene order in the build settings must match.
		LoadALevel (1);
	}

	public void Mission2Clicked ()
	{
	
		LoadALevel (2);
	}

	public void Mission3Clicked ()
	{
	
		LoadALevel (3);
	}

	public void Mission4Clicked ()
	{
	
		LoadALevel (4);
	}

	public void Mission5Clicked ()
	{
	
		LoadALevel (5);
	}

    private AsyncOperation async;
    public Texture2D emptyProgressBar;
    public Texture2D fullProgressBar;
    public Texture2D loadingText;

	public AsyncOperation LoadALevel (int levelIndex)
	{
		async = Application.LoadLevelAsync (levelIndex);
		return async;
	}

	void OnGUI ()
	{
        

		// async stays null until a mission is chosen, so nothing is drawn before then.
		if (async!= null) {
			// For example, a progress of 0.45 shows 45 %.
			int percent = (int)(async.progress*100);

            GUI.Label(new Rect(Screen.width*0.73f, Screen.height*0.8f, Screen.width*0.5f, Screen.width*0.1f), percent+" %", mySkin.customStyles[2]);
			GUI.DrawTexture (new Rect (Screen.width * 0.2f, Screen.height * 0.81f, Screen.width*0.025f * 9.35f, Screen.width*0.025f), loadingText);
            
            GUI.DrawTexture(new Rect(Screen.width*0.43f, Screen.height*0.8f, Screen.width*0.3f, Screen.width*0.05f), emptyProgressBar);
            // The fill grows to 0.25 of the screen width, set inside the 0.3-wide empty bar and
            // offset from its left edge.
            GUI.DrawTexture(new Rect(Screen.width*0.47f, Screen.height*0.815f,Screen.width*0.25f *async.progress, Screen.width*0.02f), fullProgressBar);
			
		}
	}
}
