/*
 * Checks the first mission's on-screen helpers: health box, cash reward, GPS pointers, fade,
 * objective and blood overlays, and shot sounds. Overlays are judged by the alpha recorded for
 * their texture in Engine.drawn under object.field names; Alpha uses Single, so exactly one such
 * draw must be in the last frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests : GameTest
{
	[Fact]
	public void TheHealthBoxHandAdds100AndRemovesBoxAndHand()
	{
		PlayerPrefs.SetString("SoundOn", "True");
		Mission();
		Assert.True(On("Hand"));
		health.s = 500;
		// Called directly, with no frame: 500 plus the box's 100 gives 600, and the box and hand
		// go only on the next frame.
		Script<HealthBox>("HealthBox").myHandClicked();
		Assert.Equal(600, health.s);
		Assert.Equal(1, Count("sound: pickUp"));
		Engine.Frame();
		Assert.False(On("HealthBox") || On("Hand"));
	}

	[Fact]
	public void TheHandHidesWhenTheSoldierIsFarOrDead()
	{
		Mission();
		// Moving the soldier to x -2 hides the hand; back in place but dead, it stays hidden.
		Find("soldier3rdPerson").transform.position = new Vector3(-2, 0, 0);
		Engine.Frame();
		Assert.False(On("Hand"));
		Find("soldier3rdPerson").transform.position = new Vector3(0, 0, 0);
		health.s = 0;
		Engine.Frame();
		Assert.False(On("Hand"));
	}

	[Fact]
	public void TheRewardPaysTwoAFrameUpToItsAmountThenGoes()
	{
		PlayerPrefs.SetString("SoundOn", "True");
		Mission();
		// The reward pays 2 on the first frame, adding to both TotalCash and the score.
		Assert.Equal(2, PlayerPrefs.GetInt("TotalCash"));
		Assert.Equal(2, GUIController.myScore);
		Assert.Equal(1, Count("sound: cash"));
		Engine.Run(5.8f);
		// Both stop at 300 although frames run on; at 2 a frame that takes 150 frames, 5 s at 30 a
		// second.
		Assert.Equal(300, PlayerPrefs.GetInt("TotalCash"));
		Assert.Equal(300, GUIController.myScore);
		Assert.True(On("Reward"));
		Engine.Run(0.3f);
		Assert.False(On("Reward"));
	}

	[Theory]
	[InlineData(0, 80, 100, "UpPointer")]
	[InlineData(0, -40, 30, "DownPointer")]
	[InlineData(50, 0, 0, "RightPointer")]
	[InlineData(-50, 0, 0, "LeftPointer")]
	public void TheGpsPointsTowardItsTarget(float x, float y, float z, string pointer)
	{
		Mission();
		Script<GPSScript>("soldier3rdPerson").enabled = true;
		Find("GPSTarget").transform.position = new Vector3(x, y, z);
		Engine.Frame();
		var pointers = new[] { "UpPointer", "DownPointer", "LeftPointer", "RightPointer" };
		// Exactly one of the four pointers is on; with the target at z 200, straight ahead, none
		// is.
		Assert.Equal(new[] { pointer }, pointers.Where(On));
		Find("GPSTarget").transform.position = new Vector3(0, 0, 200);
		Engine.Frame();
		Assert.DoesNotContain(pointers, On);
	}

	[Fact]
	public void NoGpsPointerComesOnWhileTheShopIsUp()
	{
		Mission();
		// With the shop up, a target to the right still lights no pointer.
		GUIController.isShop = true;
		Script<GPSScript>("soldier3rdPerson").enabled = true;
		Find("GPSTarget").transform.position = new Vector3(50, 0, 0);
		Engine.Frame();
		Assert.False(On("RightPointer"));
	}

	[Fact]
	public void TheFadeOverlayNeverGetsDarkerThan08()
	{
		Mission();
		Assert.Equal(0.8f, Alpha("Fade.fadeOutTexture"));
		Engine.Run(1);
		// From 0.8 the fade drops to about 0.5 in one second.
		Assert.Equal(0.5f, Alpha("Fade.fadeOutTexture"), 2);
		var fade = Script<FadeInOut>("Fade");
		// Switched to fade out while disabled and then re-enabled, after four seconds the alpha
		// stops at 0.8.
		fade.enabled = false;
		fade.isFadeIn = false;
		fade.isFadeOut = true;
		fade.enabled = true;
		Engine.Run(4);
		Assert.Equal(0.8f, Alpha("Fade.fadeOutTexture"));
	}

	[Fact]
	public void TheObjectiveFadesOutAndBackThenRemovesItself()
	{
		Mission();
		Assert.Equal(0.8f, Alpha("Objective.fadeOutTexture"));
		// Objective alpha: 0.8, then 0 at 4.5 s, back above 0.3 by 6.5 s, and the object is gone
		// by 7.5 s.
		Engine.Run(4.5f);
		Assert.Equal(0, Alpha("Objective.fadeOutTexture"));
		Engine.Run(2);
		Assert.True(Alpha("Objective.fadeOutTexture") > 0.3f);
		Engine.Run(1);
		Assert.False(On("Objective"));
	}

	[Fact]
	public void AnObjectiveSetToRepeatShowsAgainAndHidesUnderPause()
	{
		Engine.Load("Mission1");
		var objective = Script<MissionObjective>("Objective");
		// With removal off and a repeat every 10 s, the overlay is still at 0.8 just before 10 s
		// and fading just after.
		objective.isDestroyMe = false;
		objective.isShowMeAgainNagain = true;
		objective.repeatAfterTime = 10;
		Engine.Run(9.9f);
		Assert.Equal(0.8f, Alpha("Objective.fadeOutTexture"));
		Engine.Run(1);
		Assert.True(Alpha("Objective.fadeOutTexture") < 0.6f);
		// Pause removes the objective's draw from the frame.
		GUIController.isPause = true;
		Engine.Frame();
		Assert.DoesNotContain(Engine.drawn, d => d.what == "Objective.fadeOutTexture");
	}

	[Fact]
	public void TheBloodOverlayFadesThenSwitchesItselfOff()
	{
		Mission();
		Engine.Frame();
		Assert.True(On("Blood"));
		// Every attacker is switched off, so no new hits keep the blood overlay up.
		foreach (var enemy in new[] { "EnemySoldier", "Robot", "Guard" }) Find(enemy).SetActive(false);
		Engine.Frame();
		Assert.True(Alpha("Blood.fadeOutTexture") < 0.8f);
		Engine.Run(3);
		Assert.False(On("Blood"));
	}

	[Fact]
	public void ABloodOverlaySetToRepeatShowsAgainAfterRepeatAfterTime()
	{
		Engine.Load("Mission1");
		var blood = Script<OnscreenBlood>("Blood");
		// With a repeat every 4 s, the overlay is still at 0.8 at 3.9 s and fading by 4.9 s.
		blood.isSetActiveFalse = false;
		blood.isShowMeAgainNagain = true;
		blood.repeatAfterTime = 4;
		Engine.Run(3.9f);
		Assert.Equal(0.8f, Alpha("Blood.fadeOutTexture"));
		Engine.Run(1);
		Assert.True(Alpha("Blood.fadeOutTexture") < 0.6f);
	}

	[Theory]
	[InlineData("True", "", 1, 0)]
	[InlineData("True", "True", 0, 1)]
	[InlineData("False", "", 0, 0)]
	public void AShotPlaysTheSilencedSoundOnlyOnceTheSilencerIsBought(string soundOn, string silencer, int plain, int silenced)
	{
		PlayerPrefs.SetString("SoundOn", soundOn);
		PlayerPrefs.SetString("isSilencedBarrel", silencer);
		Mission();
		var soldier = Find("soldier3rdPerson").transform;
		// The shot is spawned directly, with no frame; sound on prints the plain shot without the
		// silencer, the silenced one with it, and sound off prints neither.
		Object.Instantiate(Scenes.shot, soldier.position, soldier.rotation);
		Assert.Equal(plain, Count("sound: shot"));
		Assert.Equal(silenced, Count("sound: silencedShot"));
	}
}
