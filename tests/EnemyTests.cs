/*
 * Runs the first mission and checks how the enemies behave, reading the soldier's health.s, which
 * objects are active, the enemies' animations and the lines printed to the captured console. Most
 * tests call Mission (load plus one frame), switch every attacker but one off with Only, then
 * advance time with Engine.Run or single Engine.Frame calls before asserting. Sound, armour and
 * night-vision flags are written to PlayerPrefs before Mission is called.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
	/// <summary>Leaves one attacker in the mission: the others are switched off.</summary>
	static void Only(string attacker)
	{
		foreach (var enemy in new[] { "EnemySoldier", "Robot", "Guard" }.Where(e => e != attacker)) Find(enemy).SetActive(false);
	}

	/// <summary>
	/// The Robot is looked up by its RobotAI script and the other two by EnemyAI; the cast to
	/// Behaviour lets callers read enabled on either.
	/// </summary>
	static Behaviour AI(string enemy) { return (Behaviour)Find(enemy).GetComponent(enemy == "Robot" ? typeof(RobotAI) : typeof(EnemyAI)); }

	[Theory]
	[InlineData("EnemySoldier")]
	[InlineData("Robot")]
	public void AnEnemyFiresAtTheSoldierInRange(string enemy)
	{
		// Sound must be on for the gunfire lines counted below to be printed.
		PlayerPrefs.SetString("SoundOn", "True");
		Mission();
		Only(enemy);
		Engine.Run(2);
		Assert.True(AI(enemy).enabled);
		// Expects 970: full health 1000 less 0.5 taken 60 times over the two seconds run.
		Assert.Equal(1000 - 0.5f * 60, health.s);
		Assert.True(On(enemy + "Flash") && On("Blood"));
		// Count matches whole trimmed lines, so exactly two lines reading this sound must appear
		// in the output.
		Assert.Equal(2, Count("sound: gunFire"));
	}

	[Fact]
	public void BehindCoverTheEnemyStandsReadyAndDoesNoDamage()
	{
		Mission();
		Only("EnemySoldier");
		Engine.Run(1);
		// Moves the wall to z 8 as cover after a second of fighting; the next Frame settles any
		// damage from that frame before health is sampled into left.
		Find("Wall").transform.position = new Vector3(0, 0, 8);
		Engine.Frame();
		var left = health.s;
		Engine.Run(1);
		Assert.Equal(left, health.s);
		Assert.False(On("EnemySoldierFlash"));
		Assert.True(Script<Animation>("EnemySoldier").IsPlaying("fireReady"));
	}

	[Fact]
	public void NoDamageWhileGotTargetIsSetOrTimeIsSlowed()
	{
		Mission();
		Only("EnemySoldier");
		Engine.Run(1);
		var left = health.s;
		// Each blocking condition is tested alone: gotTarget is cleared again before the time
		// scale is slowed to 0.5.
		GUIController.gotTarget = true;
		Engine.Run(1);
		Assert.Equal(left, health.s);
		GUIController.gotTarget = false;
		Time.timeScale = 0.5f;
		Engine.Run(1);
		Assert.Equal(left, health.s);
	}

	[Theory]
	[InlineData("EnemySoldier", 1.5f)]
	[InlineData("Robot", 1.3f)]
	public void BoughtArmourHalvesTheDamageAndNightVisionShortensTheChase(string enemy, float divisor)
	{
		PlayerPrefs.SetString("isArmourUpgraded", "True");
		PlayerPrefs.SetString("isNightVision", "True");
		Mission();
		Only(enemy);
		Engine.Run(2);
		// Armour halves the 0.5 to 0.25, so the same 60 counts leave 985.
		Assert.Equal(1000 - 0.25f * 60, health.s);
		// Read through dynamic so one line serves both script types; night vision divides 50 by
		// 1.5 for the soldier (about 33.3) and by 1.3 for the robot (about 38.5).
		Assert.Equal(50 / divisor, (float)((dynamic)AI(enemy)).runningStartingDistance);
	}

	[Fact]
	public void BeyondRangeTheEnemyStopsAndItsFlashGoesOffFiveSecondsLater()
	{
		Mission();
		Only("EnemySoldier");
		// Keeps PatrolAndAIswitch from acting, so only the AI's own handling of a soldier out of
		// range is checked.
		Script<PatrolAndAIswitch>("EnemySoldier").enabled = false;
		Engine.Run(1);
		Find("soldier3rdPerson").transform.position = new Vector3(0, 0, -60);
		// At 4.5 s after the soldier leaves the flash is still on and by 5.5 s it is off,
		// bracketing a five-second delay.
		Engine.Run(4.5f);
		Assert.True(On("EnemySoldierFlash"));
		Engine.Run(1);
		Assert.False(On("EnemySoldierFlash"));
		Assert.True(Script<Animation>("EnemySoldier").IsPlaying("fireReady"));
	}

	[Fact]
	public void TheStaticGuardTurnsToTheSoldierAndFires()
	{
		Mission();
		Only("Guard");
		Engine.Run(3);
		// Expects a yaw of 135 degrees, compared at zero decimal places.
		Assert.Equal(135, Find("Guard").transform.eulerAngles.y, 0);
		Assert.True(health.s < 1000 && On("GuardFlash"));
	}

	[Fact]
	public void APatrollerWalksToAPointThenIdlesForWholeSeconds()
	{
		// Loads without Mission's extra frame and sends the soldier to z -100 before the first
		// frame, so the patroller is left patrolling.
		Engine.Load("Mission1");
		Find("soldier3rdPerson").transform.position = new Vector3(0, 0, -100);
		var enemy = Find("EnemySoldier").transform;
		var patrol = Script<EnemyPatrolAI>("EnemySoldier");
		var animation = Script<Animation>("EnemySoldier");
		Engine.Frame();
		Assert.Contains(patrol.currentDest, patrol.AllDestinations);
		// Steps until getInDestSelection turns false, capped at 150 frames; the asserts after it
		// treat that as arrival within 3 units of currentDest.
		for (int i = 0; i < 150 && patrol.getInDestSelection; i++) Engine.Frame();
		Assert.True(Vector3.Distance(enemy.position, patrol.currentDest.position) <= 3);
		Assert.True(animation.IsPlaying("lookAround") || animation.IsPlaying("stretch"));
		Assert.False(animation.IsPlaying("run"));
		int frames = 0;
		// Counts idle frames until getInDestSelection is true again, capped at 200; at 30 frames a
		// second, 90 frames give 3.0 and pass, while 100 frames give 3.33, off a whole second by
		// more than 0.05, and fail.
		for (; frames < 200 && !patrol.getInDestSelection; frames++) Engine.Frame();
		Assert.Contains(Math.Round(frames / 30.0), new[] { 2.0, 3.0, 4.0 });
		Assert.True(Math.Abs(frames / 30.0 - Math.Round(frames / 30.0)) < 0.05);
	}

	[Theory]
	[InlineData("EnemySoldier")]
	[InlineData("Robot")]
	public void AnEnemyAttacksWhenItSeesTheSoldierAndPatrolsWhenHeIsDead(string enemy)
	{
		Mission();
		var ai = AI(enemy);
		var patrol = Script<EnemyPatrolAI>(enemy);
		// On the mission's first frame the soldier is in sight, so the attack script is on and
		// patrol is off.
		Assert.True(ai.enabled && !patrol.enabled);
		Engine.Run(1);
		// Zero health leaves the soldier dead for the enemies, who then switch back to patrol and
		// put their flash out.
		health.s = 0;
		Engine.Run(1);
		Assert.True(!ai.enabled && patrol.enabled);
		Assert.False(On(enemy + "Flash"));
	}

	[Fact]
	public void InRangeButUnseenTheEnemyKeepsPatrolling()
	{
		Engine.Load("Mission1");
		// The wall is placed before any frame runs, so the first frame already finds the soldier
		// hidden.
		Find("Wall").transform.position = new Vector3(0, 0, 8);
		Engine.Run(1);
		Assert.True(Script<EnemyPatrolAI>("EnemySoldier").enabled);
		Assert.False(Script<EnemyAI>("EnemySoldier").enabled);
	}

	[Fact]
	public void TheScannerSwitchesTheGuardOnWhenItsRayMeetsTheSoldier()
	{
		Mission();
		Only("Guard");
		var guard = Script<EnemyAI>("Guard");
		// With the scanner off for two seconds the guard stays disabled, showing that the scanner
		// is what switches it on.
		Find("Scanner").SetActive(false);
		Engine.Run(2);
		Assert.False(guard.enabled);
		Find("Scanner").SetActive(true);
		Engine.Run(2);
		Assert.True(guard.enabled);
		Assert.Contains("Rotator is hitting: soldier3rdPerson", output.ToString());
	}

	[Fact]
	public void AtNoHealthLeftTheDeadBodyTakesTheEnemysPlace()
	{
		Mission();
		var enemy = Find("EnemySoldier");
		var hits = Script<EnemyHealth>("EnemySoldier");
		Assert.Equal(5, hits.myHealth);
		var at = enemy.transform.position;
		// One Frame after myHealth reaches 0 the enemy is gone; Assert.False on the GameObject
		// relies on its bool conversion reading a destroyed object as false.
		hits.myHealth = 0;
		Engine.Frame();
		Assert.False(enemy);
		Assert.Equal(at, Find("DeadBody(Clone)").transform.position);
	}

	[Fact]
	public void TheHealthBarShowsFromTheFirstHitAsWideAsTheHealthLeft()
	{
		Mission();
		var bar = Find("EnemySoldierHealthBar").transform;
		var renderer = Script<Renderer>("EnemySoldierHealthBar");
		// Full health keeps the bar hidden; at 4 of 5 health the bar is shown with x scale 0.8,
		// that is 4 / 5.
		Engine.Frame();
		Assert.False(renderer.enabled);
		Script<EnemyHealth>("EnemySoldier").myHealth = 4;
		Engine.Frame();
		Assert.True(renderer.enabled);
		Assert.Equal(0.8f, bar.localScale.x, 3);
		// A dot product of 1 means the bar's forward axis points straight at the main camera.
		Assert.Equal(1, Vector3.Dot(bar.forward, (Camera.main.transform.position - bar.position).normalized), 3);
	}
}
