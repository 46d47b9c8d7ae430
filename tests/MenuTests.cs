/*
 * Checks the main menu: button methods are called by name through Press, keys through Engine.Press
 * followed by frames. Results are read from active objects, stored PlayerPrefs strings, items in
 * Engine.drawn and lines printed by the ads, share, activity indicator and quit calls.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void MenuOpensWithNormalTimeNoScoreAndStoredFlags()
	{
		// Values written before the load show that the menu resets time scale and score, replaces
		// the unrecognised MusicOn "maybe" with True, and keeps a SoundOn of False.
		Time.timeScale = 0.2f;
		GUIController.myScore = 40;
		PlayerPrefs.SetString("MusicOn", "maybe");
		PlayerPrefs.SetString("SoundOn", "False");
		Engine.Load("MainMenu");
		Engine.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, GUIController.myScore);
		Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
		Assert.Equal("False", PlayerPrefs.GetString("SoundOn"));
	}

	[Fact]
	public void SoundButtonsStoreTheFlagAndTheMenuFollowsIt()
	{
		Engine.Load("MainMenu");
		// The SoundOn button turns sound off: it stores False and swaps to the off button.
		Press("SoundOn");
		Assert.Equal("False", PlayerPrefs.GetString("SoundOn"));
		Assert.True(On("SoundOffBtn") && !On("SoundOnBtn") && !On("BGMusic"));
		Press("SoundOff");
		Assert.True(On("SoundOnBtn") && !On("SoundOffBtn") && On("BGMusic"));
		Assert.Equal(2, Count("sound: music"));
		// Writing the flag directly, with no button, still stops the music on the next frame, so
		// the menu reads the flag again during frames.
		PlayerPrefs.SetString("SoundOn", "False");
		Engine.Frame();
		Assert.False(On("BGMusic"));
	}

	[Fact]
	public void EscapeTogglesTheQuitDialogueAndQuitEndsTheProgram()
	{
		Engine.Load("MainMenu");
		// The key is seen on the next Frame; it is down for one frame and up in the one after.
		Engine.Press(KeyCode.Escape);
		Engine.Frame();
		Assert.True(On("QuitDialogue") && !On("MenuButtons") && !On("Title"));
		Press("NotQuit");
		Assert.True(!On("QuitDialogue") && On("MenuButtons") && On("Title"));
		Engine.Press(KeyCode.Escape);
		Engine.Frame();
		Press("Quit");
		Assert.True(Engine.quit);
		Assert.Equal(1, Count("application quit"));
	}

	[Fact]
	public void HelpHidesTheMenuUntilAKeyOtherThanEscape()
	{
		Engine.Load("MainMenu");
		Press("HelpClicked");
		Assert.False(On("MenuButtons"));
		Assert.Contains(Engine.drawn, d => d.what == "helpScreen");
		// Two frames cover the Escape key's down frame and its up frame; neither opens the quit
		// dialogue while help is up.
		Engine.Press(KeyCode.Escape);
		Engine.Frame();
		Engine.Frame();
		Assert.False(On("QuitDialogue"));
		Assert.Contains(Engine.drawn, d => d.what == "helpScreen");
		// Any other key closes help, and by the second frame nothing at all is drawn.
		Engine.Press(KeyCode.Space);
		Engine.Frame();
		Engine.Frame();
		Assert.True(On("MenuButtons"));
		Assert.Empty(Engine.drawn);
	}

	[Fact]
	public void PlayHidesTheBannerAndOpensMissionSelection()
	{
		Engine.Load("MainMenu");
		Press("PlayClicked");
		Assert.Equal(1, Count("ads: banner hidden"));
		Assert.Equal("MissionSelection", Engine.scene);
	}

	[Fact]
	public void ShareHandsTextAndStoreAddressToTheShareSheet()
	{
		Engine.Load("MainMenu");
		Press("Share");
		// ShareURL joins text and address with nothing between, so the text passed must itself end
		// in a colon and a space.
		Assert.Contains("share: Robo Shooting Combat: https://play.google.com/store/apps/details?id=com.example.game", output.ToString());
	}

	[Fact]
	public void LoadMyResourcesLoadsTheTenButtonTextures()
	{
		Engine.Load("MainMenu");
		Press("LoadMyResources");
		var menu = Script<MainMenu>("Menu");
		// Reads the ten texture fields by reflection, public or private, and compares their names
		// in order; Resources.Load names each texture after its path and returns null when the png
		// is absent, which would throw here.
		var fields = new[] { "playBtn", "musicOnText", "musicOffText", "texShare", "texApp", "texSoundOn", "texSoundOff", "texTryMe", "texDialogue", "texCancel" };
		var names = fields.Select(f => ((Texture)typeof(MainMenu).GetField(f, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(menu)).name);
		Assert.Equal(new[] { "Play", "Music_On_Btn", "Music_Off_Btn", "Share_Btn", "more_apps_btn", "Sound_On_Btn", "Sound_Off_Btn", "texTryMe", "Dialogue", "cancel" }, names);
	}

	[Fact]
	public void LoadStartsTheLargeActivityIndicator()
	{
		Engine.Load("MainMenu");
		Press("Load");
		// Large in the printed line shows the style was set before the indicator started.
		Assert.Equal(1, Count("activity indicator started: Large"));
	}
}
