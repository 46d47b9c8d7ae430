// Stand-in for the Unity engine: objects, components and scripts, with the members that src/ calls
// and the few that the host (example/) needs to set a scene up. Not Unity: no renderer, no editor.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string ownName;
		internal bool destroyed;

		public virtual string name { get { return ownName; } set { ownName = value; } }
		internal virtual bool Alive { get { return !destroyed; } }

		/// <summary>False when null or destroyed, as Unity's objects test.</summary>
		public static implicit operator bool(Object o) { return o != null && o.Alive; }

		/// <summary>
		/// Both Destroy overloads cast to GameObject, so passing a component throws
		/// InvalidCastException here, unlike Unity, which destroys just that component.
		/// </summary>
		public static void Destroy(Object o) { Engine.Destroy((GameObject)o, 0); }
		public static void Destroy(Object o, float t) { Engine.Destroy((GameObject)o, t); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var copy = Engine.Copy((GameObject)original, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (copy.activeSelf && Engine.InPlay(copy)) copy.Activated();
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		internal override bool Alive { get { return gameObject.Alive; } }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Animation animation { get { return (Animation)GetComponent(typeof(Animation)); } }
		public AudioSource audio { get { return (AudioSource)GetComponent(typeof(AudioSource)); } }
		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }

		internal virtual Component Clone() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		bool on = true;

		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				if (value && gameObject.activeInHierarchy && Engine.InPlay(gameObject)) OnActive();
			}
		}

		/// <summary>Called when the behaviour starts to run: enabled, on an active object in play.</summary>
		internal virtual void OnActive() { }
		internal virtual void Wake() { }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) { Console.WriteLine(message); }
		public void Invoke(string methodName, float time) { Engine.Schedule(this, methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.Schedule(this, methodName, time, repeatRate); }
		public void StartCoroutine(IEnumerator routine) { Engine.Resume(this, routine); }

		/// <summary>Calls the script's own method of that name, at any access level, if it declares one.</summary>
		internal object Call(string methodName)
		{
			var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			return method == null ? null : method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		internal bool Running { get { return enabled && gameObject.activeInHierarchy && Engine.InPlay(gameObject); } }

		internal override void Wake()
		{
			if (awoken) return;
			awoken = true;
			Call("Awake");
		}

		internal override void OnActive()
		{
			Wake();
			Call("OnEnable");
		}

		internal override Component Clone()
		{
			var copy = (MonoBehaviour)base.Clone();
			copy.awoken = copy.started = false;
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool live = true;
		/// <summary>
		/// Any string is taken as a tag here, unlike Unity, which throws for a tag not defined in
		/// the project.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Add(this);
		}

		public Transform transform { get; }
		internal bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Only an exact name matches here; Unity's Find also takes a path of names joined by
		/// slashes.
		/// </summary>
		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy && Engine.InPlay(this)) Activated();
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			var behaviour = component as Behaviour;
			if (behaviour != null && activeInHierarchy && Engine.InPlay(this))
			{
				if (behaviour.enabled) behaviour.OnActive(); else behaviour.Wake();
			}
			return component;
		}

		/// <summary>The object has just become active in play: Awake where due, OnEnable, then its active children.</summary>
		internal void Activated()
		{
			foreach (var behaviour in components.OfType<Behaviour>().ToList())
			{
				if (behaviour.enabled) behaviour.OnActive(); else behaviour.Wake();
			}
			foreach (var child in transform.children.ToList())
			{
				if (child.gameObject.activeSelf) child.gameObject.Activated();
			}
		}
	}

	/// <summary>World position and rotation; moving an object moves its children with it.</summary>
	public class Transform : Component
	{
		Vector3 at;
		Transform up;
		internal List<Transform> children = new List<Transform>();
		/// <summary>
		/// Setting rotation here neither turns nor moves the children, unlike Unity, where a
		/// parent's rotation carries them; only position moves them.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return up; }
			set
			{
				if (up != null) up.children.Remove(this);
				up = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Vector3 position
		{
			get { return at; }
			set
			{
				var move = value - at;
				at = value;
				foreach (var child in children) child.position += move;
			}
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation.Rotate(Vector3.forward); } }
		public Transform root { get { return up == null ? this : up.root; } }

		public Vector3 TransformDirection(Vector3 direction) { return rotation.Rotate(direction); }
		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - at); }
		public void Rotate(Vector3 eulers) { rotation = rotation.Times(Quaternion.Euler(eulers)); }
	}
}
