// Does the Unity player's part, which can't run here: builds the objects of the scenes the scripts
// load, runs frames, clicks and delivers the mud's trigger as a player and physics would. Every
// result it prints comes from the game's scripts.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The objects of the four scenes, named as the scripts look them up, with the scripts on them.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Makes a bare object named as the scripts will look it up; the stub's GameObject constructor
	/// adds it to the current scene, so Find can reach it, and Load destroys it unless its root was
	/// kept.
	/// </summary>
	public static GameObject Make(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// Returns the added component, not the object, so callers reach the object through its
	/// gameObject property.
	/// </summary>
	public static T Make<T>(string name, GameObject parent = null) where T : Component, new()
	{
		return Make(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// The Image is added so that Button.image, which is a GetComponent lookup, does not come back
	/// null for scripts that swap the button's sprite.
	/// </summary>
	public static Button MakeButton(string name, GameObject parent, Action onClick)
	{
		Button button = Make<Button>(name, parent);
		button.gameObject.AddComponent<Image>();
		button.onClick.AddListener(onClick);
		return button;
	}

	/// <summary>
	/// Find returns only objects active in the hierarchy, so clicking a button whose object or
	/// parent is inactive, or absent, throws a NullReferenceException. Otherwise the listeners run
	/// in the order they were added.
	/// </summary>
	public static void Click(string name)
	{
		GameObject.Find(name).GetComponent<Button>().onClick.Invoke();
	}

	/// <summary>
	/// The order of registering fixes each level index: MainMenu 0, LevelSelectionScene 1, Loading
	/// 2, Level1 3. Loading any other name, such as "Level4", finds index -1 and builds nothing.
	/// </summary>
	public static void AddAll()
	{
		Engine.AddScene("MainMenu", MainMenu);
		Engine.AddScene("LevelSelectionScene", LevelSelection);
		Engine.AddScene("Loading", () => Make<LoadingScript>("Loading"));
		Engine.AddScene("Level1", Level1);
	}

	static void MainMenu()
	{
		GameObject music = Make("Music");
		music.tag = "Music";
		music.AddComponent<AudioSource>();
		// Prefab takes the music object out of the scene's list, so Find and FindGameObjectWithTag
		// miss it; it stays reachable only through menu.music.
		Engine.Prefab(music);
		MainMenuScript menu = Make<MainMenuScript>("MainMenu");
		menu.gameObject.AddComponent<AudioSource>();
		menu.music = music;
		menu.rateUsDialog = Make<RateusScript>("RateUs", menu.gameObject).gameObject;
		// The dialog starts hidden, and Find cannot see it until a script activates it.
		menu.rateUsDialog.SetActive(false);
		MakeButton("Start", menu.gameObject, menu.StartButtonClick);
	}

	static void LevelSelection()
	{
		LevelSelectionScript selection = Make<LevelSelectionScript>("LevelSelection");
		selection.gameObject.AddComponent<AudioSource>();
		GameObject levels = Make("Levels", selection.gameObject);
		for (int level = 1; level <= 10; level++) {
			// A C# for loop shares one variable across all iterations. Without this copy, every
			// lambda would read the loop's final value, 11, once the loop ends.
			int levelNum = level;
			Button button = MakeButton("Level " + level, levels, () => selection.LevelButtonClick(levelNum));
			button.transform.localPosition = new Vector3(0, -640, 0);
			// Level 1 is always open, so only the others have a lock.
			if (level > 1)
				Make("Lock", button.gameObject);
		}
	}

	/// <summary>The plower's level: two mud patches to clear.</summary>
	static void Level1()
	{
		Make("Camera");
		Make<AudioSource>("EngineStart");
		Make<AudioSource>("EngineSound");
		GameObject canvas = Make("Canvas");
		canvas.AddComponent<AudioSource>();
		GamePlayScript objective = Make<GamePlayScript>("Objective", canvas);
		objective.objText = Make<Text>("Objective Text", objective.gameObject);
		// The controls stay hidden until OK; LevelTests checks that they can be found after the
		// click.
		objective.controls = Make("Controls", canvas);
		objective.controls.SetActive(false);
		MakeButton("OK", objective.gameObject, objective.OkButtonClicked);
		LevelTimerScript timer = Make<LevelTimerScript>("Timer", canvas);
		timer.bar = Make("Bar", timer.gameObject).transform;
		timer.gameFailDialog = Make<GameFailScript>("GameFail", canvas).gameObject;
		timer.gameFailDialog.SetActive(false);
		GameCompleteScript complete = Make<GameCompleteScript>("LevelComplete", canvas);
		MakeButton("Next", complete.gameObject, complete.NextButtonClick);
		complete.gameObject.SetActive(false);
		Make<PauseScript>("Pause", canvas).gameObject.SetActive(false);

		// The Rigidbody is there for the parking-spot trigger, which LevelTests expects to set
		// isKinematic.
		PlowerCollisionDetection plower = Make<PlowerCollisionDetection>("Plower");
		plower.gameObject.AddComponent<Rigidbody>();
		plower.gameObject.AddComponent<TruckController>().wheelFL = Make<WheelCollider>("WheelFL", plower.gameObject);
		plower.sandTargets = Make("Mud Targets").transform;
		// Only the first mud's Target Pointer starts active. LevelTests shows the pointers moving
		// on to the second target once the first mud is cleared.
		for (int i = 0; i < 2; i++) {
			GameObject target = Make("Mud " + i, plower.sandTargets.gameObject);
			Make("Target Pointer", target).SetActive(i == 0);
			GameObject road = Make("Road", target);
			// LevelTests checks that each OnTriggerStay while the wheel turns takes 1/300 off this
			// scale, so 0.15 → 0.15 − 1/300 after the first trigger.
			road.transform.localScale = new Vector3(0.15f, 1, 1);
			Make<BoxCollider>("road mud1", road);
		}

		MainCameraScript mainCamera = Make<MainCameraScript>("Main Camera");
		// The plower is the only machine, so MainCameraScript's first ChangeTarget raises
		// currentMachine to 1, which is not below Length 1, and opens the level-complete dialog.
		mainCamera.machines = new[] { plower.gameObject };
		mainCamera.levelTimer = timer;
		mainCamera.levelCompleteDialog = complete.gameObject;
	}
}

public static class Program
{
	public static void Main()
	{
		Scenes.AddAll();
		Application.LoadLevel("MainMenu");
		// One frame runs Start on the menu's scripts before anything is clicked.
		Engine.Step();
		Scenes.Click("Start");
		// Run(0.5) is Math.Round(0.5 × 64) = 32 frames of 1/64 s; the "Level 1" button must exist
		// and be active by the next click, or Click throws.
		Engine.Run(0.5f);
		Scenes.Click("Level 1");
		// Six frames, since 0.1 × 64 = 6.4 rounds to 6.
		Engine.Run(0.1f);
		Console.WriteLine("Objective: " + GameObject.Find("Objective Text").GetComponent<Text>().text);
		Scenes.Click("OK");

		PlowerCollisionDetection plower = GameObject.Find("Plower").GetComponent<PlowerCollisionDetection>();
		// The collision scripts work only while the front-left wheel turns; at rpm 0 a trigger
		// leaves the mud as it is.
		plower.GetComponent<TruckController>().wheelFL.rpm = 30;
		for (int i = 0; i < plower.sandTargets.childCount; i++) {
			BoxCollider mud = plower.sandTargets.GetChild(i).FindChild("Road").FindChild("road mud1").GetComponent<BoxCollider>();
			// The stub's bool conversion turns false as soon as Destroy marks the collider, so the
			// loop ends exactly when the mud is cleared; Step between triggers lets frame-driven
			// scripts move on.
			while (mud) {
				plower.SendMessage("OnTriggerStay", mud);
				Engine.Step();
			}
		}
		// 1.1 × 64 = 70.4, so 70 frames, enough for the delayed hand-over after the last mud, as
		// LevelTests also uses.
		Engine.Run(1.1f);
		// Find skips inactive objects, so a non-null result means a script activated the dialog.
		Console.WriteLine("Level complete dialog open: " + (GameObject.Find("LevelComplete") != null));
		Console.WriteLine("Levels Unlocked: " + PlayerPrefs.GetInt("Levels Unlocked"));
		Scenes.Click("Next");
		Engine.Step();
	}
}
