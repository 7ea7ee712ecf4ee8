/*
 * Builds the three scenes in code and registers their builders in Engine.BuildSettings at indexes
 * 0, 1 and 2. Each builder makes its objects inactive through Make, which records them in the
 * shared built list, then sets their fields and ends with ActivateAll. ActivateAll switches the
 * objects on in the order they were made, so every Awake already sees its fields set. The Game
 * builder adds the player with four full bars, a camera with the edge effect, the canvas panels,
 * ten animals and three lionesses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The build settings: MainMenu (0), Game (1) and Loading (2), built in code from the game's scripts
/// with the fields set as the Inspector would. Art and sounds are blank placeholders.
/// </summary>
public static class Scenes
{
	static readonly string[] animalNames = { "STANDARD_WOLF", "FOX", "BEAR", "RHINOCEROS", "ELEPHANT", "GOAT", "COW", "PIG", "STAG", "ZEBRA" };

	/// <summary>
	/// Holds the objects made since the last ActivateAll; if a builder skipped that call, its
	/// objects would stay off until the next builder switched them on.
	/// </summary>
	static readonly List<GameObject> built = new List<GameObject>();

	public static void Register()
	{
		// Clearing first lets Register run again without duplicate entries, and the order of the
		// adds fixes each scene's build index.
		Engine.BuildSettings.Clear();
		Engine.BuildSettings.Add(("MainMenu", MainMenu));
		Engine.BuildSettings.Add(("Game", Game));
		Engine.BuildSettings.Add(("Loading", Loading));
	}

	static void MainMenu()
	{
		AddAudioScript();
		mainMenuScript menu = Make<mainMenuScript>("MainMenu");
		menu.settingOptions = Make("SettingOptions");
		menu.hint = Make("Hint");
		Make("removeAds");
		Make<AnalyticsManager>("AnalyticsManager");
		ActivateAll();
	}

	static void Game()
	{
		PlayerScript player = Make<PlayerScript>("Player");
		player.gameObject.tag = "Player";
		player.healthSlider = Bar("Health");
		player.energySlider = Bar("Energy");
		player.eatSlider = Bar("Hunger");
		player.waterSlider = Bar("Thirst");
		GameObject camera = Make("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<EdgeDetection>();
		AddAudioScript();
		CanvasHandler canvas = Make<CanvasHandler>("Canvas");
		canvas.minimapCamera = Make("MinimapCamera");
		canvas.pausePanel = Make("PausePanel");
		canvas.hintPanel = Make("HintPanel");
		canvas.uiPanels = new[] { Make("GamePanel"), Make("MapPanel") };
		canvas.lionValue = Make<Text>("LionLevel");

		// Made directly rather than through Make, so it is not in built and ActivateAll leaves it
		// inactive.
		GameObject heartProp = new GameObject("HeartProp");
		heartProp.SetActive(false);
		// Animal i sits at angle i·π/5, so they are 36 degrees apart: STANDARD_WOLF (i = 0) is at
		// (100, 0, 0) and FOX (i = 1) at about (80.9, 0, 58.78).
		GameObject[] animals = animalNames.Select((name, i) => Animal(name, i * Math.PI / 5, heartProp)).ToArray();
		Dictionary<string, GameObject> shown = new Dictionary<string, GameObject>();
		AddLioness<Breeding>("Lioness1", new Vector3(20, 0, 0), 10, player, animals, shown);
		AddLioness<Breeding2>("Lioness2", new Vector3(0, 0, 40), 20, player, animals, shown);
		AddLioness<Breeding3>("Lioness3", new Vector3(-30, 0, 0), 30, player, animals, shown);
		ActivateAll();
	}

	static void Loading()
	{
		Make<LoadingScene>("Loading");
		ActivateAll();
	}

	// Made inactive, so that the fields are set before Awake, as the Inspector sets them.
	static GameObject Make(string name)
	{
		GameObject o = new GameObject(name);
		o.SetActive(false);
		built.Add(o);
		return o;
	}

	static T Make<T>(string name) where T : Component => Make(name).AddComponent<T>();

	static void ActivateAll()
	{
		foreach (GameObject o in built)
			o.SetActive(true);
		built.Clear();
	}

	static void AddAudioScript()
	{
		AudioScript audio = Make<AudioScript>("AudioScript");
		// Each public AudioClip field gets a blank clip named after the field, so a sound that
		// plays can be told apart by that name.
		foreach (FieldInfo clip in typeof(AudioScript).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
			clip.SetValue(audio, new AudioClip { name = clip.Name });
	}

	static Slider Bar(string name)
	{
		Slider bar = Make<Slider>(name);
		bar.value = 100;
		return bar;
	}

	// Every animal is 100 units from the player's start.
	static GameObject Animal(string name, double angle, GameObject heartProp)
	{
		GameObject o = Make(name);
		o.transform.position = new Vector3((float)(100 * Math.Cos(angle)), 0, (float)(100 * Math.Sin(angle)));
		o.AddComponent<NavMeshAgent>();
		Animation animation = o.AddComponent<Animation>();
		// Death lasts 2 seconds and the others 1; these four names are the only clips on the
		// animal's Animation.
		foreach ((string clip, float length) in new[] { ("idle", 1f), ("RunOrWalk", 1f), ("attack", 1f), ("Death", 2f) })
			animation.AddClip(new AnimationClip { length = length }, clip);
		o.AddComponent<SkinnedMeshRenderer>();
		o.AddComponent<BoxCollider>();
		HarmfullAnimals animal = o.AddComponent<HarmfullAnimals>();
		animal.hitPoints = 100;
		animal.damage = 10;
		animal.enemyHealht = Bar(name + "Health");
		animal.ObjectOfCollide = o;
		animal.heartProp = heartProp;
		return o;
	}

	// Each GameObject field gets the object named as the field, capitalised: the lioness's own
	// BreedOption and the shared messages, heart and cubs.
	static void AddLioness<T>(string name, Vector3 position, int level, PlayerScript player, GameObject[] animals, Dictionary<string, GameObject> shown) where T : Component
	{
		// dynamic because T is bound only to Component, so these members are looked up by name at
		// run time, and a script that lacks one throws a RuntimeBinderException here.
		dynamic lioness = Make<T>(name);
		lioness.transform.position = position;
		lioness.LevelOfLioness = level;
		lioness.player = player.transform;
		lioness.animals = animals;
		foreach (FieldInfo field in typeof(T).GetFields().Where(f => f.FieldType == typeof(GameObject)))
		{
			// Only the first letter is raised, so a field heart maps to an object named Heart.
			string objectName = char.ToUpper(field.Name[0]) + field.Name.Substring(1);
			if (!shown.ContainsKey(objectName))
				shown[objectName] = Make(objectName);
			field.SetValue(lioness, shown[objectName]);
		}
	}
}
