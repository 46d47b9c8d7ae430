/*
 * Runs the main menu: Awake and Start rewrite the "MusicOn" and "SoundOn" preferences so each
 * holds exactly "True" or "False". Button handlers then change the isQuit and isHelp flags or the
 * SoundOn preference. Update turns those into which objects are active, every frame, so a click
 * shows on the next frame. OnGUI draws the help screen while isHelp is set and clears it on a key
 * press.
 */
using System.Collections;
using UnityEngine;

public class MainMenu : MonoBehaviour
{
	public void Awake()
	{
		// A scale of 0 would freeze deltaTime-based motion and WaitForSeconds, so normal speed is
		// restored on entering the menu.
		Time.timeScale = 1;

		// Any stored value other than exactly "False", a missing key included, is saved as "True".
		// Update handles only these two strings and leaves its objects unchanged for anything
		// else.
		if (PlayerPrefs.GetString("MusicOn") == "False")
		{
			PlayerPrefs.SetString("MusicOn", "False");
			PlayerPrefs.Save();
		}
		else
		{
			PlayerPrefs.SetString("MusicOn", "True");
			PlayerPrefs.Save();
		}

		if (PlayerPrefs.GetString("SoundOn") == "False")
		{
			PlayerPrefs.SetString("SoundOn", "False");
			PlayerPrefs.Save();
		}
		else
		{
			PlayerPrefs.SetString("SoundOn", "True");
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Repeats Awake's preference normalisation and also resets the static GUIController.myScore to
	/// 0 each time the menu starts.
	/// </summary>
	public void Start()
	{
		Time.timeScale = 1;
		GUIController.myScore = 0;
		if (PlayerPrefs.GetString("MusicOn") == "False")
		{
			PlayerPrefs.SetString("MusicOn", "False");
			PlayerPrefs.Save();
		}
		else
		{
			PlayerPrefs.SetString("MusicOn", "True");
			PlayerPrefs.Save();
		}

		if (PlayerPrefs.GetString("SoundOn") == "False")
		{
			PlayerPrefs.SetString("SoundOn", "False");
			PlayerPrefs.Save();
		}
		else
		{
			PlayerPrefs.SetString("SoundOn", "True");
			PlayerPrefs.Save();
		}
	}

	public void Share()
	{
		SocialNetworks.ShareURL("Robo Shooting Combat: ",
			"https://play.google.com/store/apps/details?id=com.example.game");
	}

	private Texture playBtn;
	public Texture musicOnText;
	public Texture musicOffText;
	public Texture texShare;
	public Texture texApp;
	public Texture texSoundOn;
	public Texture texSoundOff;
	public Texture texTitle;
	public Texture texQuit;
	public Texture texTryMe;
	public Texture texDialogue;
	public Texture texCancel;
	public Texture texHelp;
	public Texture menu_bg;
	public Texture setting_bg;
	public Texture BG;
	public GUISkin mySkin;
	public GameObject soundOffBtn;
	public GameObject soundOnBtn;

	private bool istexTryMe = true;
	private bool isQuit;
	public bool isSetting;
	public bool isHelp;

	public AudioClip buttonClick;

	public GameObject QuitDialogue;
	public GameObject MenuButtons;
	public Texture helpScreen;
	public GameObject titleTexture;
	public GameObject BGMusic;

	/// <summary>
	/// Saves SoundOn as "False", which means sound off, and shows the off button. On the next frame
	/// Update also deactivates BGMusic.
	/// </summary>
	public void SoundOn()
	{
		PlayerPrefs.SetString("SoundOn", "False");
		PlayerPrefs.Save();
		soundOnBtn.SetActive(false);
		soundOffBtn.SetActive(true);
	}

	/// <summary>
	/// Saves SoundOn as "True" and shows the on button. Update then reactivates BGMusic.
	/// </summary>
	public void SoundOff()
	{
		PlayerPrefs.SetString("SoundOn", "True");
		PlayerPrefs.Save();
		soundOffBtn.SetActive(false);
		soundOnBtn.SetActive(true);
	}

	public void Quit() { Application.Quit(); }
	/// <summary>
	/// Closes the quit dialogue. Update brings back the menu buttons and title on the next frame.
	/// </summary>
	public void NotQuit() { isQuit = false; }
	public void HelpClicked() { isHelp = true; }
	/// <summary>
	/// Hides the banner through AdsManager before loading the MissionSelection scene, which
	/// replaces this menu.
	/// </summary>
	public void PlayClicked()
	{
		AdsManager.SharedObject().HideBanner();
		Application.LoadLevel("MissionSelection");
	}

	public void Update()
	{
		// Escape toggles the quit dialogue but is ignored while help is shown.
		if (Input.GetKeyDown(KeyCode.Escape) && !isHelp) isQuit = !isQuit;

		// If help is on and quit is off, the dialogue and buttons are hidden. If quit is on and
		// help is off, the block below hides the buttons again and the title and shows the
		// dialogue. If both are on, only the buttons are forced on.
		if (isHelp && !isQuit) {
			print("me isHelp me aa gya");
			QuitDialogue.SetActive(false);
			MenuButtons.SetActive(false);
		} else {
			MenuButtons.SetActive(true);
		}

		if (isQuit && !isHelp) {
			QuitDialogue.SetActive(true);
			MenuButtons.SetActive(false);
			titleTexture.SetActive(false);
		}

		if (!isQuit && !isHelp) {
			QuitDialogue.SetActive(false);
			MenuButtons.SetActive(true);
			titleTexture.SetActive(true);
		}

		// Mirrors the sound preference each frame onto both buttons and the BGMusic object.
		if (PlayerPrefs.GetString("SoundOn") == "True") {
			soundOnBtn.SetActive(true);
			soundOffBtn.SetActive(false);
			BGMusic.SetActive(true);
		} else if (PlayerPrefs.GetString("SoundOn") == "False") {
			soundOffBtn.SetActive(true);
			soundOnBtn.SetActive(false);
			BGMusic.SetActive(false);
		}
	}

	public void OnGUI()
	{
		if (isHelp)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), helpScreen);

			// anyKeyDown also fires for mouse buttons, so a click closes help. Escape is excluded,
			// and Update ignores it here, so Escape keeps help open.
			if (Input.anyKeyDown && !Input.GetKey(KeyCode.Escape)) isHelp = false;
		}
	}

	/// <summary>
	/// Loads textures by asset name and overwrites any Inspector values. A name with no matching
	/// Resources asset yields null.
	/// </summary>
	public void LoadMyResources()
	{
		playBtn = (Texture)Resources.Load("Play", typeof(Texture));
		musicOnText = (Texture)Resources.Load("Music_On_Btn", typeof(Texture));
		musicOffText = (Texture)Resources.Load("Music_Off_Btn", typeof(Texture));
		texShare = (Texture)Resources.Load("Share_Btn", typeof(Texture));
		texApp = (Texture)Resources.Load("more_apps_btn", typeof(Texture));
		texSoundOn = (Texture)Resources.Load("Sound_On_Btn", typeof(Texture));
		texSoundOff = (Texture)Resources.Load("Sound_Off_Btn", typeof(Texture));
		texTryMe = (Texture)Resources.Load("texTryMe", typeof(Texture));
		texDialogue = (Texture)Resources.Load("Dialogue", typeof(Texture));
		texCancel = (Texture)Resources.Load("cancel", typeof(Texture));
	}

	/// <summary>
	/// Runs only through StartCoroutine. It shows the large activity indicator and then yields a
	/// zero-second wait.
	/// </summary>
	public IEnumerator Load()
	{
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
		yield return new WaitForSeconds(0);
	}


}
