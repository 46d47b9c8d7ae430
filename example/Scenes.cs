// The scenes that Unity would load from scene files, built in code: each builder makes the scene's
// objects, attaches the scripts and sets their inspector values. Textures, clips and sounds are blank
// stand-ins named after their field; prefabs are kept out of play.
using System.Linq;
using UnityEngine;

/// <summary>
/// Engine calls these builders after emptying the scene's object list and setting its loading flag.
/// Every Make therefore lands in the new scene, and no Awake or OnEnable runs during the build.
/// Only when the builder returns are the active root objects activated, which is why script fields
/// can still be filled after AddComponent.
/// </summary>
public static class Scenes
{
	/// <summary>The shot prefab of the current mission, which the player's gun would fire.</summary>
	public static GameObject shot;

	public static void Register()
	{
		Engine.AddScene(0, "MainMenu", BuildMenu);
		// Indices 1 to 5 all share BuildMission, so the five missions differ only by the name that
		// Engine.scene reports.
		for (int i = 1; i <= 5; i++) Engine.AddScene(i, "Mission" + i, BuildMission);
		Engine.AddScene(6, "MissionSelection", BuildMissionSelection);
	}

	public static void BuildMenu()
	{
		var menu = Make("Menu").AddComponent<MainMenu>();
		menu.soundOnBtn = Make("SoundOnBtn");
		menu.soundOffBtn = Make("SoundOffBtn", active: false);
		menu.QuitDialogue = Make("QuitDialogue", active: false);
		menu.MenuButtons = Make("MenuButtons");
		menu.titleTexture = Make("Title");
		menu.BGMusic = Music();
		menu.helpScreen = Blank("helpScreen");
	}

	public static void BuildMissionSelection()
	{
		var gui = Make("MissionSelection").AddComponent<MissionGUI>();
		for (int i = 1; i <= 5; i++)
		{
			// Field names come from i: for i = 3 the button goes to mission3btn and Mission3Lock
			// to mission3btnLock. Only Mission1Btn starts active, and mission 1 gets no lock.
			Set(gui, "mission" + i + "btn", Make("Mission" + i + "Btn", active: i == 1));
			if (i > 1) Set(gui, "mission" + i + "btnLock", Make("Mission" + i + "Lock"));
		}
		gui.BGMusic = Music();
		gui.mySkin = new GUISkin { customStyles = new[] { new GUIStyle(), new GUIStyle(), new GUIStyle() } };
		gui.emptyProgressBar = Blank("emptyProgressBar");
		gui.fullProgressBar = Blank("fullProgressBar");
		gui.loadingText = Blank("loadingText");
	}

	/// <summary>One layout for all five missions: the soldier facing the enemies, who see him at once.</summary>
	public static void BuildMission()
	{
		var soldier = Make("soldier3rdPerson");
		soldier.tag = "soldier";
		Box(soldier, new Vector3(1, 2, 1));
		soldier.AddComponent<health>();
		var camera = Make("Camera", soldier, new Vector3(0, 2, -4));
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		var gps = soldier.AddComponent<GPSScript>();
		// While disabled, Engine runs neither its Start nor its Update; when the scene is
		// activated it only gets Awake.
		gps.enabled = false;
		// The target sits 200 units straight ahead of the soldier, who stands at the origin.
		gps.TargetObject = Make("GPSTarget", at: new Vector3(0, 0, 200)).transform;
		gps.uppointer = Make("UpPointer", active: false);
		gps.downpointer = Make("DownPointer", active: false);
		gps.leftPointer = Make("LeftPointer", active: false);
		gps.rightPointer = Make("RightPointer", active: false);
		gps.disText = Make("DistanceText");

		var blood = Make("Blood", active: false).AddComponent<OnscreenBlood>();
		blood.fadeOutTexture = Blank("Blood.fadeOutTexture");
		blood.isFadeIn = true;
		blood.isSetActiveFalse = true;
		blood.fadeAfterTime = 1;

		var deadBody = Make("DeadBody");
		// DeadBody is taken out of the scene's objects at once and is only handed to EnemyHealth
		// as myDeadBody; Instantiate would copy it into play.
		Engine.Prefab(deadBody);
		// Enemy returns its AI as dynamic, so Patrol can set the same fields on EnemyAI and
		// RobotAI without a shared type. The guard below skips Patrol and stays static.
		Patrol<PatrolAndAIswitch>(Enemy<EnemyAI>("EnemySoldier", new Vector3(0, 0, 15), soldier, blood.gameObject), deadBody);
		Patrol<RobotPatrolAndAIswitch>(Enemy<RobotAI>("Robot", new Vector3(6, 0, 12), soldier, blood.gameObject), deadBody);
		var guard = Enemy<EnemyAI>("Guard", new Vector3(-5, 0, 5), soldier, blood.gameObject);
		guard.isStaticEnemy = true;
		// As a child of the guard, the scanner moves with it and goes inactive with it.
		Make("Scanner", guard.gameObject, new Vector3(-5, 0, 5)).AddComponent<RotatingRayEmitter>();
		// A bare box collider with no script, which Physics.Raycast can hit.
		Box(Make("Wall", at: new Vector3(20, 0, 0)), new Vector3(4, 3, 0.5f));

		var box = Make("HealthBox", at: new Vector3(1, 0, 0)).AddComponent<HealthBox>();
		box.myHand = Make("Hand", active: false);
		box.handTexture = Blank("handTexture");
		box.pickUpSoundGO = Sound("PickUpSound", "pickUp");

		var reward = Make("Reward");
		var cashSound = reward.AddComponent<AudioSource>();
		cashSound.clip = new AudioClip { name = "cash" };
		// Disabled so the source's play-on-awake does not fire when the scene is activated;
		// enabling it later in play does play the clip.
		cashSound.enabled = false;
		var pay = reward.AddComponent<DestroyMeDuration>();
		pay.destroyInterval = 6;
		pay.plusThisScore = 300;

		var fade = Make("Fade").AddComponent<FadeInOut>();
		fade.fadeOutTexture = Blank("Fade.fadeOutTexture");
		fade.isFadeIn = true;
		var objective = Make("Objective").AddComponent<MissionObjective>();
		objective.fadeOutTexture = Blank("Objective.fadeOutTexture");
		objective.isFadeIn = true;
		objective.isDestroyMe = true;

		// shot is reassigned on each mission load, since every mission uses this builder.
		BuildShop();
		shot = Make("Shot");
		// The shot is taken out of play before its sound script is added, so that script gets no
		// Awake here. The two sound objects are separate prefabs, not children, so Sound takes
		// each of them out of play itself.
		Engine.Prefab(shot);
		var shotSound = shot.AddComponent<InstAudioGO>();
		shotSound.soundGOUnsilenced = Sound("ShotSound", "shot");
		shotSound.soundGOSilenced = Sound("SilencedShotSound", "silencedShot");
	}

	static void BuildShop()
	{
		var shop = Make("Shop").AddComponent<ShopController>();
		var panels = new[] { "scrollPanel", "scrollBar", "exitShop", "shopBG", "confirmationPanel", "lowBalanceInfo", "purchaseSuccessful", "alreadyPurchased" };
		// The first four names (scrollPanel, scrollBar, exitShop, shopBG) start active and the
		// other four hidden. Each name is also the ShopController field it is set to, so
		// reordering the array changes which panels start shown.
		for (int i = 0; i < panels.Length; i++) Set(shop, panels[i], Make(panels[i], shop.gameObject, active: i < 4));
		// Reads the scrollPanel field that the loop above has just set by reflection.
		var buttons = shop.scrollPanel.AddComponent<ShopButtons>();
		for (int i = 1; i <= 7; i++)
		{
			// Seven items, each with a hidden Purchased marker beside it under scrollPanel.
			Set(buttons, "item" + i, Make("Item" + i, shop.scrollPanel));
			Set(buttons, "item" + i + "Purchased", Make("Item" + i + "Purchased", shop.scrollPanel, active: false));
		}
	}

	/// <summary>An enemy with its AI script off, its clips, muzzle flash, sound and agent.</summary>
	static dynamic Enemy<T>(string name, Vector3 at, GameObject soldier, GameObject blood) where T : MonoBehaviour, new()
	{
		var enemy = Make(name, at: at);
		Box(enemy, new Vector3(1, 2, 1));
		var animation = enemy.AddComponent<Animation>();
		enemy.AddComponent<AudioSource>();
		enemy.AddComponent<NavMeshAgent>();
		// The fields below are bound at run time: a name that T does not declare throws only when
		// the line runs, not at compile time.
		dynamic ai = enemy.AddComponent<T>();
		ai.enabled = false;
		ai.target = soldier;
		// Clip also registers each clip on the enemy's Animation under the same name, so the AI
		// can play it by that name.
		ai.runAnim = Clip(animation, "run");
		ai.attackAnim = Clip(animation, "attack");
		ai.fireReadyAnim = Clip(animation, "fireReady");
		ai.DeathAnim = Clip(animation, "death");
		ai.idleAnim = Clip(animation, "idle");
		ai.aimStandingAnim = Clip(animation, "aimStanding");
		// The flash is an inactive child at the enemy's own position.
		ai.muzzleFlash = Make(name + "Flash", enemy, at, false);
		ai.gunFire = new AudioClip { name = "gunFire" };
		ai.takeHealth = 0.5f;
		ai.heroOnscreenBlood = blood;
		return ai;
	}

	/// <summary>Makes the enemy a moving one that patrols until its switch sees the soldier, with its health and bar.</summary>
	static void Patrol<TSwitch>(dynamic ai, GameObject deadBody) where TSwitch : MonoBehaviour, new()
	{
		GameObject enemy = ai.gameObject;
		var at = enemy.transform.position;
		// This is the Animation that Enemy added, so the patrol clips join the same clip set.
		var animation = (Animation)enemy.GetComponent(typeof(Animation));
		ai.isMovingEnemy = true;
		var patrol = enemy.AddComponent<EnemyPatrolAI>();
		// Three points at x offsets -4, 0 and 4, five units beyond the enemy and not parented to
		// it. For example, EnemySoldier at (0,0,15) gets (-4,0,20), (0,0,20) and (4,0,20).
		patrol.AllDestinations = new[] { -4, 0, 4 }.Select((x, i) => Make(enemy.name + "Patrol" + (i + 1), at: at + new Vector3(x, 0, 5)).transform).ToArray();
		patrol.currentDest = patrol.AllDestinations[0];
		patrol.StaticAnimations = new[] { Clip(animation, "lookAround"), Clip(animation, "stretch") };
		patrol.runAnim = ai.runAnim;
		patrol.patrolPointLeastDelay = 2;
		patrol.patrolPointMostDelay = 5;
		patrol.myFlash = ai.muzzleFlash;
		dynamic patrolSwitch = enemy.AddComponent<TSwitch>();
		patrolSwitch.myFlash = ai.muzzleFlash;
		var hits = enemy.AddComponent<EnemyHealth>();
		// Five hits, the same count as the bar's noOfHits below; the two values are set separately
		// and must be kept in step by hand.
		hits.noOfHits = 5;
		hits.myDeadBody = deadBody;
		// The bar floats 2.5 units above the enemy and, as a child, follows it; its scale makes it
		// a thin strip.
		var bar = Make(enemy.name + "HealthBar", enemy, at + new Vector3(0, 2.5f, 0));
		bar.transform.localScale = new Vector3(1, 0.1f, 0.1f);
		bar.AddComponent<Renderer>();
		bar.AddComponent<HealthBarOnGOHead>().noOfHits = 5;
	}

	static GameObject Make(string name, GameObject parent = null, Vector3 at = default(Vector3), bool active = true)
	{
		var made = new GameObject(name);
		// Position is set before the parent, and the parent setter does not shift it, so at is
		// always a world position.
		made.transform.position = at;
		if (parent) made.transform.parent = parent.transform;
		// New objects start active, so only active: false changes anything here.
		made.SetActive(active);
		return made;
	}

	static void Box(GameObject owner, Vector3 size)
	{
		var box = owner.AddComponent<BoxCollider>();
		// Raising the center by half the height puts the box's bottom at the owner's position:
		// size (4,3,0.5) spans y 0 to 3.
		box.center = new Vector3(0, size.y / 2, 0);
		box.size = size;
	}

	static GameObject Music()
	{
		var music = Make("BGMusic");
		music.AddComponent<AudioSource>().clip = new AudioClip { name = "music" };
		return music;
	}

	static GameObject Sound(string name, string clip)
	{
		var sound = Make(name);
		// The sound object is kept out of play. An Instantiate copy, named with "(Clone)", enters
		// play and, through the AudioSource's play-on-awake, prints its clip at once.
		Engine.Prefab(sound);
		sound.AddComponent<AudioSource>().clip = new AudioClip { name = clip };
		return sound;
	}

	static AnimationClip Clip(Animation animation, string name)
	{
		// The clip carries the same name it is registered under.
		var clip = new AnimationClip { name = name };
		animation.AddClip(clip, name);
		return clip;
	}

	static Texture2D Blank(string name) { return new Texture2D { name = name }; }
	/// <summary>
	/// Only public fields are found: a wrong name makes GetField return null, and SetValue then
	/// throws NullReferenceException.
	/// </summary>
	static void Set(object script, string field, object value) { script.GetType().GetField(field).SetValue(script, value); }
}
