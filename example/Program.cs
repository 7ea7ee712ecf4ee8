// The Unity player's part: loads scene 0 of the build settings, then takes one typed command a line,
// standing in for touches and keys, until quit, the end of input or Application.Quit(). Frames run
// only in wait.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

Scenes.Register();
Engine.LoadScene(0);
string line;
while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
{
	// Only spaces separate words, and runs of them collapse, so "wait  1" still works.
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	try
	{
		if (words.Length > 0)
			Command(words);
	}
	catch (Exception e)
	{
		// Call's reflected Invoke wraps a thrown exception in a TargetInvocationException, so the
		// inner message is shown; a missing word gives the index error's message, and the loop
		// goes on either way.
		Console.WriteLine("Can't do that: " + (e.InnerException ?? e).Message);
	}
}

static void Command(string[] words)
{
	switch (words[0])
	{
		case "wait":
			// Seconds of unscaled time: "wait 1" runs 50 frames of 0.02 s.
			Engine.Run(Number(words[1]));
			break;
		case "move":
			Find("Player").transform.position = new Vector3(Number(words[1]), Number(words[2]), Number(words[3]));
			break;
		case "call":
			Call(Find(words[1]), words[2], words.Length > 3 ? words[3] : null);
			break;
		case "slide":
			Find(words[1]).GetComponent<Slider>().value = Number(words[2]);
			break;
		case "key":
			// Key names match case-insensitively, so "key b" presses KeyCode.B.
			Engine.PressKey(Enum.Parse<KeyCode>(words[1], true));
			break;
		case "look":
			Look();
			break;
		default:
			Console.WriteLine("Unknown command: " + words[0]);
			break;
	}
}

static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object named " + name);

// What a button's OnClick, or the Android side's UnitySendMessage, does.
static void Call(GameObject target, string method, string argument)
{
	int count = argument == null ? 0 : 1;
	foreach (Component component in target.GetComponents<Component>())
	{
		// Only public methods with exactly the given number of parameters qualify, and the first
		// component that has one wins; same-named methods with equal counts are picked in
		// GetMethods' order.
		MethodInfo info = component.GetType().GetMethods().FirstOrDefault(m => m.Name == method && m.GetParameters().Length == count);
		if (info == null)
			continue;
		// The word is converted to the parameter's type, so "3" becomes 3 for an int parameter; a
		// word that can't convert throws and is reported by the loop.
		object[] arguments = count == 0 ? null : new[] { Convert.ChangeType(argument, info.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
		object result = info.Invoke(info.IsStatic ? null : component, arguments);
		// A null result prints an empty line.
		if (info.ReturnType != typeof(void))
			Console.WriteLine(result);
		return;
	}
	Console.WriteLine("No public method " + method + " on " + target.name);
}

static void Look()
{
	Scene scene = SceneManager.GetActiveScene();
	Console.WriteLine("Scene " + scene.name + " (" + scene.buildIndex + "), timeScale " + Time.timeScale);
	foreach (GameObject o in Engine.Objects.Where(o => o.activeSelf))
	{
		string values = (o.GetComponent<Text>() is Text text ? " text " + text.text : "")
			+ (o.GetComponent<Slider>() is Slider slider ? " value " + slider.value : "")
			+ (o.GetComponent<EdgeDetection>() is EdgeDetection edge ? " edges " + (edge.enabled ? "on " : "off ") + edge.edgesOnly : "");
		Console.WriteLine("  " + o.name + " " + o.transform.position + values);
	}
}
