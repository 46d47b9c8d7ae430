// Stand-in for the Unity engine: the host's side, which Unity itself would be. The host registers
// scene builders, loads a scene, presses keys, runs frames and reads the scene's objects and what the
// GUI drew. One frame: Start where due, Update, agents move, due Invokes and coroutines, OnGUI, due
// destroys, then a pending scene load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>A texture's name or a label's text, where it was drawn and the GUI alpha it was drawn with.</summary>
	public record Drawn(string what, Rect where, float alpha);

	public static class Engine
	{
		class Scene { public string name; public Action build; }
		class Timer { public MonoBehaviour owner; public string method; public IEnumerator routine; public double due; public float repeat = -1; public int frame; }

		static readonly Dictionary<int, Scene> scenes = new Dictionary<int, Scene>();
		static List<Timer> timers = new List<Timer>();
		static List<KeyValuePair<GameObject, double>> doomed = new List<KeyValuePair<GameObject, double>>();
		static bool loading;
		static int? next;
		static AsyncOperation nextOperation;
		static double time;
		static int frame;
		internal static KeyCode down, up;

		/// <summary>Seconds of play in one frame, before Time.timeScale: 30 frames a second.</summary>
		const float step = 1f / 30;
		/// <summary>The objects of the current scene; a new list after each scene load.</summary>
		public static List<GameObject> objects { get; private set; } = new List<GameObject>();
		/// <summary>What the GUI drew in the last frame.</summary>
		public static List<Drawn> drawn { get; private set; } = new List<Drawn>();
		public static bool quit;
		internal static int level { get; private set; }
		public static string scene { get { return scenes[level].name; } }

		public static void AddScene(int index, string name, Action build) { scenes[index] = new Scene { name = name, build = build }; }
		public static void Load(string name) { LoadNow(IndexOf(name)); }
		public static void Press(KeyCode key) { down = key; }

		/// <summary>Keeps a built object out of play, as a prefab: Instantiate copies it into play.</summary>
		public static void Prefab(GameObject original) { Remove(original, false); }

		/// <summary>A fresh run: no saved settings, normal time, no key or load pending.</summary>
		public static void Reset()
		{
			PlayerPrefs.saved.Clear();
			Time.timeScale = 1;
			quit = false;
			down = up = KeyCode.None;
			next = null;
		}

		/// <summary>Calls a public method on each running script that declares it, as a button bound to it
		/// would; one that returns IEnumerator is started as a coroutine. Tells whether any script had it.</summary>
		public static bool Send(string method)
		{
			var found = false;
			foreach (var script in Running())
			{
				var m = script.GetType().GetMethod(method, Type.EmptyTypes);
				if (m == null || !m.DeclaringType.IsSubclassOf(typeof(MonoBehaviour))) continue;
				found = true;
				var routine = script.Call(method) as IEnumerator;
				if (routine != null) script.StartCoroutine(routine);
			}
			return found;
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / step) && !quit; i++) Frame();
		}

		public static void Frame()
		{
			frame++;
			Time.deltaTime = step * Time.timeScale;
			time += Time.deltaTime;
			foreach (var script in Running())
			{
				if (!script.started && script.Running) { script.started = true; script.Call("Start"); }
			}
			foreach (var script in Running())
			{
				if (script.started && script.Running) script.Call("Update");
			}
			foreach (var agent in objects.ToList().SelectMany(o => o.components.OfType<NavMeshAgent>())) agent.Move(Time.deltaTime);
			foreach (var timer in timers.Where(t => t.due <= time && t.frame < frame).ToList())
			{
				if (!timer.owner) { timers.Remove(timer); continue; }
				if (timer.repeat >= 0) timer.due += timer.repeat; else timers.Remove(timer);
				if (timer.routine != null) Resume(timer.owner, timer.routine); else timer.owner.Call(timer.method);
			}
			drawn = new List<Drawn>();
			GUI.color = new Color(1, 1, 1, 1);
			foreach (var script in Running()) script.Call("OnGUI");
			foreach (var d in doomed.Where(d => d.Value <= time).ToList())
			{
				doomed.Remove(d);
				d.Key.transform.parent = null;
				Remove(d.Key, true);
			}
			up = down;
			down = KeyCode.None;
			if (next != null && (nextOperation == null || nextOperation.progress > 0)) LoadNow(next.Value);
			else if (nextOperation != null) nextOperation.progress = 0.9f;
		}

		static List<MonoBehaviour> Running()
		{
			return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => s.Running).ToList();
		}

		static void LoadNow(int index)
		{
			foreach (var o in objects) o.destroyed = true;
			objects = new List<GameObject>();
			timers.Clear();
			doomed.Clear();
			next = null;
			nextOperation = null;
			level = index;
			loading = true;
			scenes[index].build();
			loading = false;
			foreach (var o in objects.Where(o => o.transform.parent == null && o.activeSelf).ToList()) o.Activated();
		}

		static void Remove(GameObject o, bool destroy)
		{
			o.live = false;
			o.destroyed |= destroy;
			objects.Remove(o);
			foreach (var child in o.transform.children) Remove(child.gameObject, destroy);
		}

		internal static int IndexOf(string name) { return scenes.First(s => s.Value.name == name).Key; }
		internal static bool InPlay(GameObject o) { return o.live && !loading; }
		internal static void Add(GameObject o) { objects.Add(o); }
		internal static void Request(int index, AsyncOperation operation) { next = index; nextOperation = operation; }
		internal static void Destroy(GameObject o, float delay) { doomed.Add(new KeyValuePair<GameObject, double>(o, time + delay)); }

		internal static void Schedule(MonoBehaviour owner, string method, float delay, float repeat)
		{
			timers.Add(new Timer { owner = owner, method = method, due = time + delay, repeat = repeat });
		}

		/// <summary>Runs the coroutine to its next yield; it goes on after the seconds it waits, or next frame.</summary>
		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (!routine.MoveNext()) return;
			var wait = routine.Current as WaitForSeconds;
			timers.Add(new Timer { owner = owner, routine = routine, due = time + (wait == null ? 0 : wait.seconds), frame = frame });
		}

		internal static GameObject Copy(GameObject original, Transform parent)
		{
			var copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name) { tag = original.tag };
			copy.transform.position = original.transform.position;
			copy.transform.rotation = original.transform.rotation;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.parent = parent;
			copy.SetActive(original.activeSelf);
			foreach (var component in original.components.Where(c => !(c is Transform)))
			{
				var clone = component.Clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			foreach (var child in original.transform.children) Copy(child.gameObject, copy.transform);
			return copy;
		}
	}
}
