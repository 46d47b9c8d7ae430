using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in and the game keep their state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a fresh run of the example's scenes on the engine stand-in.</summary>
public abstract class GameTest
{
	protected readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		Scenes.Register();
		Engine.Reset();
		GUIController.gotTarget = GUIController.isPause = GUIController.isMissionFailed = GUIController.isMissionComplete = GUIController.isShop = false;
		GUIController.myScore = 0;
		Console.SetOut(output);
	}

	/// <summary>Loads the first mission and runs its first frame, as the example does before a command.</summary>
	protected static void Mission()
	{
		Engine.Load("Mission1");
		Engine.Frame();
	}

	protected static GameObject Find(string name) { return Engine.objects.First(o => o.name == name); }
	protected static T Script<T>(string name) where T : Component { return (T)Find(name).GetComponent(typeof(T)); }
	protected static bool On(string name) { return Engine.objects.Any(o => o.name == name && o.activeInHierarchy); }
	protected static float Alpha(string drawn) { return Engine.drawn.Single(d => d.what == drawn).alpha; }
	protected int Count(string line) { return output.ToString().Split('\n').Count(l => l.Trim() == line); }

	/// <summary>Calls the method as its button would, then runs one frame.</summary>
	protected static void Press(string method)
	{
		Assert.True(Engine.Send(method));
		Engine.Frame();
	}
}
