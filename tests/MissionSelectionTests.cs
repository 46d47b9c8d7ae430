/*
 * Checks the mission selection scene: locks set from the isMission...Clear flags, going back to
 * the main menu with Escape, asynchronous loading of a mission with its progress drawn, and
 * reloading the scene.
 */
using UnityEngine;
using Xunit;

public class MissionSelectionTests : GameTest
{
	[Fact]
	public void AClearedMissionUnlocksTheNextOnly()
	{
		// Only isMission2Clear is set, so mission 3 opens while 2 stays locked and 4 shows no
		// button.
		PlayerPrefs.SetString("isMission2Clear", "True");
		Engine.Load("MissionSelection");
		Assert.True(On("Mission3Btn") && !On("Mission3Lock"));
		Assert.True(!On("Mission2Btn") && On("Mission2Lock") && !On("Mission4Btn"));
	}

	[Fact]
	public void MusicFollowsTheFlagAndEscapeGoesBackOnRelease()
	{
		PlayerPrefs.SetString("SoundOn", "False");
		Engine.Load("MissionSelection");
		// The scene changes only on the frame after the press, when the key reads as released.
		Engine.Press(KeyCode.Escape);
		Engine.Frame();
		Assert.False(On("BGMusic"));
		Assert.Equal("MissionSelection", Engine.scene);
		Engine.Frame();
		Assert.Equal("MainMenu", Engine.scene);
	}

	[Fact]
	public void AMissionLoadsAsynchronouslyWithItsProgressDrawn()
	{
		Engine.Load("MissionSelection");
		Press("Mission3Clicked");
		// Right after the press 0 % and the bar are drawn; one frame later level index 3 is
		// loaded.
		Assert.Contains(Engine.drawn, d => d.what == "0 %");
		Assert.Contains(Engine.drawn, d => d.what == "fullProgressBar");
		Engine.Frame();
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal("Mission3", Engine.scene);
	}

	[Fact]
	public void ReloadLoadsTheCurrentSceneAgain()
	{
		Engine.Load("MissionSelection");
		var button = Find("Mission1Btn");
		Press("Reload");
		// The old button is destroyed and a new one takes its place.
		Assert.False(button);
		Assert.Equal("MissionSelection", Engine.scene);
		Assert.True(On("Mission1Btn"));
	}
}
