// Stand-in for the Unity engine: the built-in components that src/ uses (navigation, animation,
// sound, colliders and rays, the camera). Plain on purpose: agents walk straight, sound is a printed line.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Walks straight toward its destination at speed and halts within stoppingDistance.</summary>
	public class NavMeshAgent : Behaviour
	{
		Vector3 goal;
		bool stopped;
		public float stoppingDistance;
		public float speed = 3.5f;

		public bool hasPath { get; private set; }
		public Vector3 destination { get { return goal; } set { goal = value; hasPath = true; } }

		public void Stop(bool stopUpdates) { stopped = true; }
		public void Resume() { stopped = false; }

		internal void Move(float deltaTime)
		{
			if (!hasPath || stopped || !enabled || !gameObject.activeInHierarchy) return;
			var way = goal - transform.position;
			if (way.magnitude > stoppingDistance) transform.position += way * (Math.Min(speed * deltaTime, way.magnitude) / way.magnitude);
		}
	}

	public enum WrapMode { Once, Loop, ClampForever }
	public enum PlayMode { StopSameLayer, StopAll }

	public class AnimationClip : Object { }

	public class AnimationState
	{
		public int layer;
		public float speed = 1;
		public WrapMode wrapMode;
		internal bool playing;

		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
	}

	/// <summary>Holds the clips the host adds and tells which of them play.</summary>
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState(); }
		public AnimationState this[string name] { get { return states[name]; } }

		public void Play(string animation, PlayMode mode)
		{
			var state = states[animation];
			foreach (var other in states.Values)
			{
				if (mode == PlayMode.StopAll || other.layer == state.layer) other.playing = false;
			}
			state.playing = true;
		}

		public bool IsPlaying(string name) { return states[name].playing; }
		public void Stop(string name) { states[name].playing = false; }

		internal override Component Clone()
		{
			var copy = (Animation)base.Clone();
			copy.states = states.ToDictionary(s => s.Key, s => s.Value.Copy());
			return copy;
		}
	}

	public class AudioClip : Object { }

	/// <summary>No speaker: each play prints one line that names the clip.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake = true;

		public void PlayOneShot(AudioClip clip, float volumeScale) { Console.WriteLine("sound: " + clip.name); }

		internal override void OnActive()
		{
			if (playOnAwake && clip) PlayOneShot(clip, 1);
		}
	}

	public class Renderer : Behaviour { }

	public class Collider : Component { }

	/// <summary>An axis-aligned box around the object's position plus center.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>The nearest active box the ray enters; a box the ray starts inside is ignored.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = default(RaycastHit);
			var d = direction.normalized;
			float[] o = { origin.x, origin.y, origin.z }, v = { d.x, d.y, d.z };
			float nearest = float.MaxValue;
			foreach (var box in Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider>()))
			{
				var c = box.transform.position + box.center;
				float[] low = { c.x - box.size.x / 2, c.y - box.size.y / 2, c.z - box.size.z / 2 };
				float[] high = { c.x + box.size.x / 2, c.y + box.size.y / 2, c.z + box.size.z / 2 };
				float enter = float.NegativeInfinity, leave = float.PositiveInfinity;
				int face = 0;
				for (int i = 0; i < 3; i++)
				{
					if (v[i] == 0)
					{
						if (o[i] < low[i] || o[i] > high[i]) leave = -1;
						continue;
					}
					float t1 = (low[i] - o[i]) / v[i], t2 = (high[i] - o[i]) / v[i];
					if (Math.Min(t1, t2) > enter) { enter = Math.Min(t1, t2); face = i; }
					leave = Math.Min(leave, Math.Max(t1, t2));
				}
				if (enter <= 0 || enter > leave || enter >= nearest) continue;
				nearest = enter;
				var normal = new float[3];
				normal[face] = v[face] > 0 ? -1 : 1;
				hitInfo.point = origin + d * enter;
				hitInfo.normal = new Vector3(normal[0], normal[1], normal[2]);
				hitInfo.collider = box;
			}
			return hitInfo.collider != null;
		}
	}

	/// <summary>A perspective view: its fieldOfView up and down, the screen's aspect across.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public static Camera main
		{
			get
			{
				return Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
					.Select(g => (Camera)g.GetComponent(typeof(Camera))).FirstOrDefault(c => c && c.enabled);
			}
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			var local = transform.rotation.inverse.Rotate(position - transform.position);
			float high = (float)Math.Tan(fieldOfView * Math.PI / 360) * local.z, wide = high * Screen.width / Screen.height;
			return new Vector3(0.5f + local.x / wide / 2, 0.5f + local.y / high / 2, local.z);
		}
	}
}
