// A stand-in for the Unity engine: the player loop that the host drives, coroutines, time, keys and scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>The host's side of the engine: build settings, scene loads and frames.</summary>
	public static class Engine
	{
		public const float FrameStep = 0.02f;
		public static readonly List<(string name, Action build)> BuildSettings = new List<(string, Action)>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
		internal static Scene activeScene;
		internal static int pendingLoad = -1;
		static int frameCount;

		public static IReadOnlyList<GameObject> Objects => objects;
		public static bool QuitRequested { get; internal set; }

		/// <summary>Destroys every object, kept ones too, and clears time, keys and the quit request.</summary>
		public static void Reset()
		{
			Destroy(o => true);
			routines.Clear();
			keysPressed.Clear();
			pendingLoad = -1;
			QuitRequested = false;
			Time.time = 0;
			Time.timeScale = 1;
		}

		/// <summary>Loads a scene at once: every object not kept is destroyed, then the scene is built.</summary>
		public static void LoadScene(int index)
		{
			pendingLoad = -1;
			Destroy(o => !o.kept);
			activeScene = new Scene(BuildSettings[index].name, index);
			BuildSettings[index].build();
		}

		static void Destroy(Func<GameObject, bool> which)
		{
			foreach (GameObject o in objects.Where(which).ToList())
			{
				o.destroyed = true;
				o.components.ForEach(c => c.destroyed = true);
				objects.Remove(o);
			}
			routines.RemoveAll(r => r.owner.destroyed);
		}

		public static void PressKey(KeyCode key) => keysPressed.Add(key);

		/// <summary>Runs this much unscaled time, frame by frame, until it is over or the game quits.</summary>
		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / FrameStep); i > 0 && !QuitRequested; i--)
				Frame();
		}

		public static void Frame()
		{
			frameCount++;
			// Every frame here is a fixed 0.02 s scaled by timeScale, unlike Unity, where
			// deltaTime follows the real time between frames.
			Time.deltaTime = FrameStep * Time.timeScale;
			Time.time += Time.deltaTime;
			keysDown.UnionWith(keysPressed);
			keysPressed.Clear();
			List<Behaviour> live = objects.SelectMany(o => o.components.OfType<Behaviour>()).ToList();
			foreach (Behaviour b in live.Where(b => !b.started && b.Runs))
			{
				b.started = true;
				// A Start written as an IEnumerator is called, but its iterator is never run,
				// unlike Unity, which starts it as a coroutine.
				Call(b, "Start");
			}
			foreach (Behaviour b in live.Where(b => b.started && b.Runs))
				Call(b, "Update");
			// Any yielded value other than WaitForSeconds, a Coroutine included, resumes the
			// routine on the next frame; Unity waits for a yielded Coroutine to finish.
			foreach (Routine r in routines.ToList())
				if (!r.done && (r.wait is WaitForSeconds ? Time.time >= r.resumeAt : r.frame < frameCount))
					Step(r);
			routines.RemoveAll(r => r.done);
			keysDown.Clear();
			if (pendingLoad >= 0)
				LoadScene(pendingLoad);
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Calls a script's method by name, as Unity calls Awake, Start, Update and invoked methods;
		/// an exception is logged and the game goes on.</summary>
		internal static object Call(Component target, string method)
		{
			Type type = target.GetType();
			if (!methods.TryGetValue((type, method), out MethodInfo info))
				methods[(type, method)] = info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			try
			{
				return info?.Invoke(target, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
				return null;
			}
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body, string method)
		{
			Routine r = new Routine { owner = owner, body = body, method = method };
			routines.Add(r);
			Step(r);
			return new Coroutine();
		}

		internal static void StopRoutines(Predicate<Routine> which) => routines.ForEach(r => r.done |= which(r));

		static void Step(Routine r)
		{
			try
			{
				r.done = !r.body.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				r.done = true;
			}
			r.wait = r.done ? null : r.body.Current;
			r.frame = frameCount;
			if (r.wait is WaitForSeconds w)
				r.resumeAt = Time.time + w.seconds;
		}

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public string method;
			public object wait;
			public float resumeAt;
			public int frame;
			public bool done;
		}
	}

	public sealed class Coroutine { }

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public enum KeyCode { None, B }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
	}

	public static class Application
	{
		public static int loadedLevel => Engine.activeScene.buildIndex;
		public static void LoadLevel(int index) => SceneManager.LoadScene(index);

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Engine.QuitRequested = true;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
		public string name { get; }
		public int buildIndex { get; }
	}

	public static class SceneManager
	{
		public static int sceneCountInBuildSettings => Engine.BuildSettings.Count;
		public static Scene GetActiveScene() => Engine.activeScene;

		/// <summary>Loads at the end of the frame.</summary>
		public static void LoadScene(int sceneBuildIndex) => Engine.pendingLoad = sceneBuildIndex;
	}
}
