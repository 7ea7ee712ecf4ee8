using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine with PlayerPrefs cleared, then loads its scene, and
/// reads what the game printed.</summary>
public abstract class GameTest : IDisposable
{
	readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		Console.SetOut(log);
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		Scenes.Register();
	}

	public void Dispose() => Console.SetOut(console);

	protected string[] Lines(string start) => log.ToString().Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.StartsWith(start)).ToArray();

	protected void ClearLog() => log.GetStringBuilder().Clear();

	protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

	// Breeding, Breeding2 or Breeding3, on Lioness1, 2 or 3.
	protected static dynamic Lioness(int i) => Find<MonoBehaviour>("Lioness" + i);

	protected static bool Shown(string name) => GameObject.Find(name) != null;

	protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

	protected static void MovePlayer(float x, float z) => GameObject.Find("Player").transform.position = new Vector3(x, 0, z);
}
