// The example host: plays Unity's part for the scripts. It builds each scene's objects in code (no
// scene files, no art), runs frames and presses buttons, then writes the objects and the saved prefs.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stands in for Unity's player loop and scene files. Run drives a whole session from command-line
/// words, and the tests call Open, Press and Frames one at a time to stop between steps.
/// </summary>
public class Program {

	static void Main(string[] args){
		Run(args);
	}

	// [KEY=VALUE ...] SCENE [PRESS ...]
	public static void Run(string[] args){
		// Open returns the index of the scene name, so every later argument is treated as a press.
		// Fifty frames run once after the first scene and once more after each press.
		int scene = Open(args);
		Frames();
		for(int i = scene + 1; i < args.Length; i++){
			Press(args[i]);
			Frames();
		}

		// Every script still in the scene gets OnApplicationQuit before anything is printed. Its
		// handlers can therefore still change the prefs that are written out below.
		foreach(MonoBehaviour s in Engine.Scripts())
			Engine.Call(s, "OnApplicationQuit");
		// Objects are printed in the order they were created, because each joins Engine.objects in
		// its constructor and leaves it when destroyed. Inactive objects are printed as "off". An
		// object with a Text also gets its text in quotes.
		foreach(GameObject o in Engine.objects){
			Text text = o.GetComponent<Text>();
			Console.WriteLine(o.name + ": " + (o.activeSelf ? "on" : "off") + (text != null ? " \"" + text.text + "\"" : ""));
		}
		// PlayerPrefs.saved is a SortedDictionary with an ordinal comparer, so the keys come out
		// in ordinal order. For example, "Bus2" comes before "Levels Unlocked", which comes before
		// "XP".
		foreach(KeyValuePair<string, object> pref in PlayerPrefs.saved)
			Console.WriteLine(pref.Key + "=" + pref.Value);
	}

	// A fresh run with the saved prefs given, then the first scene; returns the scene's place in args.
	public static int Open(string[] args){
		// Reset wipes all prefs, so the only saved values a run starts with are the KEY=VALUE
		// arguments.
		Engine.Reset();
		Engine.buildScene = Build;
		int i = 0;
		// The loop stops at the first argument with no '='. There must be one, the scene name, or
		// args[i] runs past the end of the array.
		for(; args[i].Contains("="); i++){
			// Only the first '=' splits the argument, so a value may contain '='. For example,
			// "Objective=Catch him" is stored as a string, while "XP=100" parses and is stored as
			// the int 100.
			string[] pref = args[i].Split(new[] { '=' }, 2);
			int value;
			if(int.TryParse(pref[1], out value))
				PlayerPrefs.SetInt(pref[0], value);
			else
				PlayerPrefs.SetString(pref[0], pref[1]);
		}
		// LoadLevel only records the scene as pending. A plain load has nextFrame 0, so
		// LoadPending builds it at once, before any frame runs.
		Application.LoadLevel(args[i]);
		Engine.LoadPending();
		return i;
	}

	// A button's public method (NAME or NAME:INT), on an active object where one has it; else a key
	// released; else an inactive object shown.
	public static void Press(string press){
		// "LevelButtonClick:4" splits into the method name and the text of its single int
		// argument.
		string[] parts = press.Split(':');
		// Type.GetMethod(string) finds public methods only. Scripts on active objects sort first.
		// OrderBy is stable, so among equals the earliest-created script wins.
		MonoBehaviour script = Engine.Scripts().Where(s => s.GetType().GetMethod(parts[0]) != null)
			.OrderBy(s => !s.gameObject.activeInHierarchy).FirstOrDefault();
		// This search matches the whole press text, including any ":INT" part, against object
		// names.
		GameObject hidden = Engine.objects.Find(o => o.name == press && !o.activeSelf);
		KeyCode key;
		// The order of precedence is a script method, then a KeyCode name such as "Escape", then
		// an inactive object of that name.
		if(script != null)
			Engine.Call(script, parts[0], parts.Length > 1 ? new object[] { int.Parse(parts[1]) } : null);
		else if(Enum.TryParse(press, out key))
			Engine.keyUp = key;
		else if(hidden != null)
			hidden.SetActive(true);
		else
			Console.WriteLine("nothing to press: " + press);
		// A button may have asked for a new scene. Building it here means the following Frames
		// already run in that scene.
		Engine.LoadPending();
	}

	public static void Frames(){
		// Fifty frames of 0.1 s are five seconds of unscaled time. Engine.Frame multiplies each
		// step by Time.timeScale, so a paused game barely moves.
		for(int i = 0; i < 50; i++)
			Engine.Frame(0.1f);
	}

	/// <summary>
	/// Engine.LoadPending calls this through Engine.buildScene. The scene names must match the
	/// strings the scripts pass to LoadLevel.
	/// </summary>
	public static void Build(string scene){
		Console.WriteLine("scene: " + scene);
		switch(scene){
			case "MainMenu": MainMenu(); break;
			case "BusSelectionScene": BusSelection(); break;
			case "LevelSelectionScroll": case "LevelSelectionScene": LevelSelection(); break;
			case "ObjectiveScene": Objective(); break;
			case "Loading": Loading(); break;
			default:
				// This is reached by any other name that starts with "Level", because the two
				// level-selection names were matched above.
				if(scene.StartsWith("Level")) // Level, and Level1 to Level10
					GamePlay();
				else
					Console.WriteLine("no scene " + scene);
				break;
		}
	}

	/// <summary>
	/// The GameObject constructor already adds the object to Engine.objects. An inactive object
	/// stays in that list but GameObject.Find skips it, while Press can still switch it on by name.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true){
		GameObject o = new GameObject(name);
		if(parent != null)
			o.transform.parent = parent.transform;
		o.SetActive(active);
		return o;
	}

	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new(){
		return Make(name, parent, active).AddComponent<T>();
	}

	// A screen script with the AudioSource of its buttons.
	static T Script<T>(string name) where T : MonoBehaviour, new(){
		// The AudioSource is added next to the script so the script's button sounds have a source
		// on the same object.
		T script = Add<T>(name);
		script.gameObject.AddComponent<AudioSource>();
		return script;
	}

	static void MainMenu(){
		MainMenuScript menu = Script<MainMenuScript>("MainMenu");
		// Engine.Prefab takes Music out of the scene list, so it is neither printed nor found
		// until the menu instantiates it. Instantiate copies the tag set next.
		menu.music = Engine.Prefab(Make("Music"));
		menu.music.tag = "Music";
		menu.music.AddComponent<AudioSource>();
		GameObject canvas = Make("Canvas");
		canvas.AddComponent<AudioSource>();
		menu.rateUsDialog = Add<RateusScript>("rateUsDialog", canvas, false).gameObject;
		menu.removeAdsButton = Make("removeAdsButton", canvas);
	}

	static void BusSelection(){
		BusSelectionScript selection = Script<BusSelectionScript>("BusSelection");
		selection.buses = Make("buses");
		for(int i = 1; i <= 3; i++)
			Make("Bus" + i, selection.buses);
		selection.rightButton = Make("rightButton");
		selection.leftButton = Make("leftButton");
		selection.backButton = Make("backButton");
		selection.unlockAllButton = Make("unlockAllButton");
		selection.watchVideoButton = Make("watchVideoButton");
		selection.lockedImg = Make("lockedImg");
		selection.XPText = Add<Text>("XPText");
		selection.costText = Add<Text>("costText");
		// This array holds one cost per bus in Bus1 to Bus3 order, so the third bus needs 10000.
		selection.cost = new int[] { 0, 5000, 10000 };
	}

	static void LevelSelection(){
		LevelSelectionScript selection = Script<LevelSelectionScript>("LevelSelection");
		// Each LevelButtonN gets a child named LockN. All of them sit under Levels, which hangs
		// under the script's own object.
		GameObject levels = Make("Levels", selection.gameObject);
		for(int i = 1; i <= 10; i++)
			Make("Lock" + i, Make("LevelButton" + i, levels));
		selection.watchAdsButton = Make("watchAdsButton");
		selection.objectiveDialogs = Make("objectiveDialogs").transform;
	}

	static void Objective(){
		ObjectiveScript objective = Script<ObjectiveScript>("Objective");
		Add<Text>("Objective Text", objective.gameObject);
		objective.objectiveDialogs = Make("objectiveDialogs").transform;
		for(int i = 1; i <= 10; i++)
			Make("ObjectiveDialog" + i, objective.objectiveDialogs.gameObject);
	}

	static void Loading(){
		LoadingScript loading = Add<LoadingScript>("Loading");
		for(int i = 1; i <= 3; i++)
			Make("Block" + i, loading.gameObject);
		// These are design-screen units for 800x480. With the 1280x720 screen, the Loading script
		// turns x = 300 into 480 and y = 400 into 600.
		loading.x = 300;
		loading.y = 400;
		loading.width = 200;
		loading.height = 20;
		GameObject background = Make("Background");
		// The inset covers the whole 800x480 design screen. The test expects it to become 1280x720
		// after the first frame.
		background.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 800, 480);
		background.AddComponent<MultiresolutionObject>();
	}

	// The gameplay scene: the overlay's dialogs, the player bus and the objects they reach.
	static void GamePlay(){
		GameObject canvas = Make("Canvas");
		canvas.AddComponent<AudioSource>();
		canvas.AddComponent<GamePlayScript>().objText = Add<Text>("objText", canvas);
		GameObject healthBar = Make("healthBar", canvas);
		// The bar starts with an x scale of 0.
		healthBar.transform.localScale = new Vector3(0, 1, 1);

		PauseScript pause = Add<PauseScript>("pauseDialog", canvas, false);
		GameFailScript fail = Add<GameFailScript>("gameOverDialog", canvas, false);
		fail.objText = Add<Text>("objText", fail.gameObject);
		GameCompleteScript complete = Add<GameCompleteScript>("GameComplete", canvas, false);
		complete.objText = Add<Text>("objText", complete.gameObject);
		complete.xpText = Add<Text>("xpText", complete.gameObject);
		complete.gameCompleteRandomTexts = new string[] { "Well driven!", "Great job!", "Perfect ride!" };
		// The end camera is created inactive. The test expects it to be on after GameComplete.
		complete.GamePlayEndCamera = Make("GamePlayEndCamera", null, false);

		// The three dialogs stop the same sounds and car audio.
		AudioSource siren = Sound("sirenSoundToStop"), horn = Sound("hornSoundToStop"), gamePlay = Sound("gamePlaySoundToStop");
		GameObject carAudio = Make("CarAudioGO");
		// The three dialog types share these field names but no declared type, so the fields are
		// bound at run time through dynamic. A dialog without one of them would throw when it is
		// assigned.
		foreach(dynamic dialog in new MonoBehaviour[] { pause, fail, complete }){
			dialog.sirenSoundToStop = siren;
			dialog.hornSoundToStop = horn;
			dialog.gamePlaySoundToStop = gamePlay;
			dialog.CarAudioGO = carAudio;
		}

		PlayerHealthScript health = Script<PlayerHealthScript>("Bus");
		health.gameObject.tag = "Bus";
		// The ParticleEmitter, the AudioSource and the tag all sit on the Bus object.
		health.HealthDecrementer = health.gameObject.AddComponent<ParticleEmitter>();
		health.healthBar = healthBar.transform;
		health.gameOverDialog = fail.gameObject;
		health.GamePlayFailCamera = Make("GamePlayFailCamera", null, false);
		Make("PickupBlue").AddComponent<Rigidbody>();

		MapCameraScript map = Add<MapCameraScript>("MapCamera");
		map.bus = health.transform;
		// An x angle of 90 makes the map camera look straight down. The test expects its z angle
		// to follow the bus's yaw.
		map.transform.localEulerAngles = new Vector3(90, 0, 0);
		Add<RotationScript>("Rotation");
	}

	// A sound that plays from the start, as its AudioSource's play-on-awake does.
	static AudioSource Sound(string name){
		// The stub AudioSource never plays on its own, so Play is called here so that the dialogs
		// have playing sounds to stop.
		AudioSource sound = Add<AudioSource>(name);
		sound.Play();
		return sound;
	}
}
