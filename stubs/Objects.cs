// A stand-in for the Unity engine: objects, components and the scripts' life (Awake, Start, Update).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (!Alive(a) && !Alive(b));
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => base.Equals(other);
		public override int GetHashCode() => base.GetHashCode();
		static bool Alive(Object o) => !(o is null) && !o.destroyed;

		public static void DontDestroyOnLoad(Object target)
		{
			(target as GameObject ?? ((Component)target).gameObject).kept = true;
		}

		/// <summary>
		/// The original must be a GameObject, or the cast throws; the clone is always active, and
		/// its scripts' fields are copied shallowly. Unity also accepts a component, keeps the
		/// original's active state and remaps references inside the copy.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = (GameObject)(Object)original;
			GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.transform.position = position;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
				copy.Attach((Component)c.MemberwiseClone());
			return (T)(Object)copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;

		public string tag = "Untagged";
		public Transform transform { get; }
		public bool activeSelf => active;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		/// <summary>
		/// Activation only calls Awake; unlike Unity, OnEnable and OnDisable never run here.
		/// </summary>
		public void SetActive(bool value)
		{
			active = value;
			if (value)
				foreach (Behaviour b in components.OfType<Behaviour>().ToList())
					b.Awaken();
		}

		public Component AddComponent(Type type) => Attach((Component)Activator.CreateInstance(type));
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		/// <summary>
		/// Looks only at this object's own components; Unity also searches its children.
		/// </summary>
		public T GetComponentInChildren<T>() => GetComponent<T>();

		internal Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (c is Behaviour b)
			{
				b.awoken = b.started = false;
				if (active)
					b.Awaken();
			}
			return c;
		}

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.active && o.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.active && o.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInParent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		public Vector3 position { get; set; }

		// Nothing is drawn, so which way an object faces is not kept.
		public void LookAt(Transform target) { }
	}

	public class Behaviour : Component
	{
		internal bool awoken, started;
		public bool enabled { get; set; } = true;
		internal bool Runs => enabled && !destroyed && gameObject.activeSelf;

		internal void Awaken()
		{
			if (awoken)
				return;
			awoken = true;
			Engine.Call(this, "Awake");
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine, null);

		public Coroutine StartCoroutine(string methodName)
		{
			return Engine.StartRoutine(this, (IEnumerator)Engine.Call(this, methodName), methodName);
		}

		public void StopCoroutine(string methodName) => Engine.StopRoutines(r => r.owner == this && r.method == methodName);
		public void StopCoroutine(IEnumerator routine) => Engine.StopRoutines(r => r.body == routine);

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			StartCoroutine(Repeat(methodName, time, repeatRate));
		}

		IEnumerator Repeat(string methodName, float time, float repeatRate)
		{
			yield return new WaitForSeconds(time);
			while (true)
			{
				Engine.Call(this, methodName);
				yield return new WaitForSeconds(repeatRate);
			}
		}

		public static void print(object message) => Debug.Log(message);
	}

	public class Camera : Behaviour
	{
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
	}
}
