// The start: does Unity's part for the game's scripts. It builds the boot scene, and each scene when it is loaded,
// runs frames, takes the player's commands from standard input and prints what changed on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using RGSK;
using EVP;

/// <summary>
/// Plays Unity's part for the game's scripts from standard input: each command line is acted on,
/// frames are run, and the lines that changed on screen are printed.
/// </summary>
public static class Program
{
	/// <summary>
	/// The racers of the open track in grid order. Track fills it, and Finish and Wall use it.
	/// </summary>
	static List<GameObject> cars = new List<GameObject>();
	/// <summary>
	/// The last printed screen, keyed by object path, plus path + ":" for a component's value.
	/// Frames compares against it to print only changes.
	/// </summary>
	static Dictionary<string, string> shown = new Dictionary<string, string>();
	/// <summary>
	/// quit is set by Application.quitting. loaded is set by Build so that Frames runs one more
	/// frame after a scene load.
	/// </summary>
	static bool quit, loaded;

	public static void Main()
	{
		Boot();
		string line;
		while (!quit && (line = Console.ReadLine()) != null) Do(line);
		// When input ends without a quit, Quit still runs, so behaviours get OnApplicationQuit.
		if (!quit) Application.Quit();
	}

	// A fresh engine with the boot scene; gameload then opens the main menu.
	public static void Boot()
	{
		// Reset also clears the sceneLoaded and quitting handlers, so Boot can run again (each
		// test calls it) without doubling the subscriptions below.
		Engine.Reset();
		shown.Clear();
		quit = false;
		// Reset empties this list. A scene name missing from it is logged as an error and nothing
		// loads.
		SceneManager.scenesInBuild.AddRange(new[] { "mainMenu", "levelload", "A1", "A2", "A3", "A4", "A5", "A6" });
		SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
		Application.quitting += () => quit = true;
		new GameObject("PlayerData").AddComponent<PlayerData>();
		new GameObject("RewardedVideoHandler").AddComponent<RewardedVideoHandler>();
		new GameObject("PersistentAudio").AddComponent<PersistentAudio>();
		new GameObject("gameload").AddComponent<gameload>();
		// The first frame runs Start on the boot behaviours. If a scene load is requested in it,
		// Build sets loaded and Frames runs one more frame.
		Frames(1);
	}

	// One command, then one frame (n for "frames n").
	public static void Do(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with # run no frame at all.
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		int n = 1;
		try
		{
			// A missing or bad number throws. The catch logs it and one frame still runs.
			if (w[0] == "frames") n = int.Parse(w[1]);
			else if (w[0] == "key") Input.keys.Add(w[1]);
			else if (w[0] == "scene") SceneManager.LoadScene(w[1]);
			else if (w[0] == "finish") Finish(int.Parse(w[1]), float.Parse(w[2], CultureInfo.InvariantCulture));
			else if (w[0] == "wall") Wall();
			else Press(w);
		}
		catch (Exception e)
		{
			// Method.Invoke wraps a script's exception in a TargetInvocationException, so the
			// inner one is logged. Tests fail on any "exception:" line.
			Debug.LogException(e.InnerException ?? e);
		}
		Frames(n);
		// Keys are held down only for the frames of the command that pressed them.
		Input.keys.Clear();
	}

	// A touch on a control, or a button calling the public method of that name on a behaviour of the open scene.
	static void Press(string[] w)
	{
		GameObject control = GameObject.Find(w[0]);
		// Any word other than "on" turns the toggle off. The setter raises onValueChanged only on
		// a real change.
		if (control && control.GetComponent<Toggle>() != null) { control.GetComponent<Toggle>().isOn = w[1] == "on"; return; }
		if (control && control.GetComponent<Slider>() != null) { control.GetComponent<Slider>().value = float.Parse(w[1], CultureInfo.InvariantCulture); return; }
		// The first active behaviour, in creation order, that declares a public instance method of
		// that name handles the command. Inherited methods are not found.
		foreach (MonoBehaviour b in Engine.Behaviours().Where(b => b.gameObject.activeInHierarchy))
		{
			MethodInfo m = b.GetType().GetMethod(w[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			if (m == null) continue;
			// Parameter i takes word i+1. An InputField parameter gets a field named after the
			// parameter, with "" as its text when the word is missing. Other words are converted
			// with the invariant culture, and a missing word throws into Do's catch.
			m.Invoke(b, m.GetParameters().Select((p, i) => p.ParameterType == typeof(InputField)
				? Field(p.Name, w.Length > i + 1 ? w[i + 1] : "")
				: Convert.ChangeType(w[i + 1], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
			return;
		}
		Console.WriteLine("unknown command: " + w[0]);
	}

	static InputField Field(string name, string text)
	{
		// A field that is not in the scene is created there, so it shows up in the screen diff
		// from then on.
		GameObject go = GameObject.Find(name) ?? new GameObject(name);
		InputField field = go.GetComponent<InputField>() ?? go.AddComponent<InputField>();
		field.text = text;
		return field;
	}

	// The race kit's part at the end of a race: the player finishes at that rank with that time (in qualifying, the
	// lap time), the AI take the other places in grid order, and every racer finishes.
	static void Finish(int rank, float seconds)
	{
		PlayerData data = PlayerData.persistentData;
		// The best time is stored per scene, but only in qualifying: a single race goes by
		// IsQualifying, a league by loadQ.
		if (data.IsSingleRace ? data.IsQualifying : data.league.loadQ) PlayerPrefs.SetFloat("BestTimeFloat" + SceneManager.GetActiveScene().name, seconds);
		int next = 1;
		foreach (GameObject car in cars)
		{
			int place = rank;
			// AI cars take places 1, 2, … in grid order, skipping the player's rank. Example with
			// rank 2 and grid AI, player, AI: the first AI gets 1, the player gets 2, and the last
			// AI finds next == 2 and so gets 3.
			if (car.tag != "Player") { if (next == rank) next++; place = next++; }
			Statistics stats = car.GetComponent<Statistics>();
			stats.finishedRace = true;
			stats.lap = RaceManager.instance.totalLaps;
			// Each place is one second apart. For rank 2 in 60 s, place 1 gets 59 and place 3 gets
			// 61.
			stats.totalTimeCounter = seconds + place - rank;
			// The time is formatted as minutes, seconds and hundredths, so 61 s becomes
			// "01:01.00".
			stats.totalRaceTime = TimeSpan.FromSeconds(stats.totalTimeCounter).ToString(@"mm\:ss\.ff");
			// Place 1 of 3 gets 3. RankManager sorts by this, highest first, on each Update, so
			// the ranks it writes match the places.
			RankManager.instance.racerRanks.Find(r => r.racer == car).raceCompletion = cars.Count + 1 - place;
			car.SendMessage("finishProcedure");
		}
		RaceManager.instance.raceCompleted = true;
	}

	// The player's car touches the wall: a collision, and its wallForce trigger stays in the wall.
	static void Wall()
	{
		GameObject wall = GameObject.Find("Wall");
		// With no Player car on the grid, First throws and Do logs it.
		cars.First(c => c.tag == "Player").SendMessage("OnCollisionEnter", new Collision { transform = wall.transform });
		// Only the player's car has a wallForce child, so Find reaches it.
		GameObject.Find("wallForce").SendMessage("OnTriggerStay", wall.GetComponent<Collider>());
	}

	static void Build(string scene)
	{
		Console.WriteLine("scene " + scene);
		if (scene == "mainMenu") Menu();
		else if (scene == "levelload") new GameObject("levelload").AddComponent<levelload>();
		else Track();
		// The built scene becomes the baseline, so only changes made by later frames are printed.
		shown = Screen();
		// The extra frame runs Start on the new behaviours.
		loaded = true;
	}

	static void Menu()
	{
		gameData data = new GameObject("gameData").AddComponent<gameData>();
		GameObject go = new GameObject("mainMenu");
		go.AddComponent<AudioSource>();
		mainMenu menu = go.AddComponent<mainMenu>();
		// Fill skips menuCarObj and covers only GameObject and UI fields. The fields set after it
		// are not UI fields and stay as set here.
		Fill(menu);
		menu.dataScr = data;
		menu.menuCarSpawnPos = new GameObject("menuCarSpawnPos").transform;
		// This is set before any listener is added, so setSRQ is not called here, only on later
		// presses.
		menu.tglSRQ.isOn = true;
		menu.tglSRQ.onValueChanged.AddListener(on => menu.setSRQ());
		menu.tglDmg.onValueChanged.AddListener(on => menu.setDmg());
		menu.tglDust.onValueChanged.AddListener(on => menu.setDust());
		menu.sldMusic.onValueChanged.AddListener(value => menu.setMusic());
		GameObject coins = new GameObject("coins");
		coins.AddComponent<totalCoins>().CoinText = coins.AddComponent<Text>();
	}

	/// <summary>
	/// Builds the race scene from the current grid, single race or league.
	/// </summary>
	static void Track()
	{
		PlayerData data = PlayerData.persistentData;
		List<careerTeam> grid = data.IsSingleRace ? data.srGrid : data.league.grid;
		new GameObject("RaceManager").AddComponent<RaceManager>();
		RankManager ranks = new GameObject("RankManager").AddComponent<RankManager>();
		ranks.totalRacers = grid.Count;
		gameControl control = new GameObject("gameControl").AddComponent<gameControl>();
		Fill(control);
		control.qTimes = new float[] { 19f };
		control.DustMaterial = new Material();
		// A box 1 wide and 1000 long along z at x = 8. The grid's columns at x = 0 and 4 lie
		// beside it.
		Collider wall = new GameObject("Wall") { tag = "Wall" }.AddComponent<Collider>();
		wall.transform.position = new Vector3(8, 0, 0);
		wall.size = new Vector3(1, 2, 1000);
		GameObject cam = new GameObject("Main Camera");
		cam.AddComponent<Camera>();
		cam.AddComponent<camFollow>();
		cam.AddComponent<screenshot>();
		cam.AddComponent<FPSDisplay>();
		// The cars of the last track were destroyed with its scene.
		cars.Clear();
		foreach (careerTeam team in grid) cars.Add(Car(team, cars.Count, ranks));
	}

	// A stock car on the grid, built whole before its scripts wake.
	static GameObject Car(careerTeam team, int slot, RankManager ranks)
	{
		// An AI car is named after its driver, and the player's car has an empty name.
		GameObject car = new GameObject(team.isAI ? team.aiDriver : "") { tag = team.isAI ? "Opponent" : "Player", activeSelf = false };
		// Even slots sit at x = 0 and odd slots at x = 4, each slot 6 units further back. Slot 3
		// sits at (4, 0, -18).
		car.transform.position = new Vector3(slot % 2 * 4, 0, -6 * slot);
		Rigidbody body = car.AddComponent<Rigidbody>();
		body.mass = 1200;
		VehicleController vehicle = car.AddComponent<VehicleController>();
		vehicle.maxSpeedForward = 50;
		vehicle.tireFriction = 1;
		vehicle.maxBrakeForce = 2000;
		car.AddComponent<VehicleDamage>();
		Transform shadow = Child(car, "blobShadow", new Vector3()).transform;
		if (team.isAI)
		{
			car.AddComponent<OpponentControl>();
			car.AddComponent<Statistics>();
			car.AddComponent<aiAdjust>();
			car.AddComponent<opponentManager>().blobShadow = shadow;
			car.AddComponent<careerOpponent>();
		}
		else
		{
			car.AddComponent<VehicleStandardInput>();
			car.AddComponent<PlayerControl>();
			car.AddComponent<Statistics>();
			car.AddComponent<playerManager>().blobShadow = shadow;
			car.AddComponent<playerAdjust>();
			car.AddComponent<Odometer>();
			Child(car, "camTarget", new Vector3(0, 1, 0));
			Child(car, "camPos1", new Vector3(0, 1.2f, 0.3f));
			Child(car, "wallForce", new Vector3()).AddComponent<wallForce>().rb = body;
		}
		GameObject dirt = Child(car, "dust", new Vector3());
		dust particles = dirt.AddComponent<dust>();
		particles.Particles = dirt.AddComponent<ParticleSystem>();
		particles.Body = body;
		dirt.AddComponent<ParticleSystemRenderer>();
		// Finish needs every car in this list to set its raceCompletion.
		ranks.racerRanks.Add(new RacerRank { racer = car });
		car.SetActive(true);
		return car;
	}

	static GameObject Child(GameObject parent, string name, Vector3 at)
	{
		GameObject go = new GameObject(name);
		// The false argument keeps the child's local values, and localPosition then places it
		// relative to the parent.
		go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = at;
		return go;
	}

	// Each UI field of the behaviour gets an object named after it; plain GameObjects start hidden.
	static void Fill(MonoBehaviour behaviour)
	{
		foreach (FieldInfo f in behaviour.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
		{
			Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			if (f.Name == "menuCarObj" || (type != typeof(GameObject) && type.Namespace != "UnityEngine.UI")) continue;
			if (!f.FieldType.IsArray) { f.SetValue(behaviour, Make(type, f.Name)); continue; }
			// panels get 5 items, banners 2, any other array 10. The items are named like
			// "panels[0]".
			Array items = Array.CreateInstance(type, f.Name == "panels" ? 5 : f.Name == "banners" ? 2 : 10);
			for (int i = 0; i < items.Length; i++) items.SetValue(Make(type, f.Name + "[" + i + "]"), i);
			f.SetValue(behaviour, items);
		}
	}

	static object Make(Type type, string name)
	{
		GameObject go = new GameObject(name);
		if (type == typeof(GameObject)) { go.SetActive(false); return go; }
		// A Button gets a child Text, so its label shows on screen under the path "name/Text:".
		if (type == typeof(Button)) new GameObject("Text").AddComponent<Text>().transform.SetParent(go.transform, false);
		return go.AddComponent(type);
	}

	// Runs n frames, and one more after each scene load so that the new scene has started, then prints what
	// changed on screen.
	static void Frames(int n)
	{
		// The loop runs n frames, then keeps going while the last frame loaded a scene. With n = 0
		// it runs nothing unless a load is pending.
		for (int i = 0; i < n || loaded; i++)
		{
			loaded = false;
			Engine.Frame();
		}
		Dictionary<string, string> now = Screen();
		foreach (KeyValuePair<string, string> item in now)
			if (item.Value != (shown.TryGetValue(item.Key, out string was) ? was : item.Key.EndsWith(":") ? "" : "hidden"))
				Console.WriteLine(item.Key + " " + item.Value.Replace("\n", " "));
		shown = now;
	}

	// What the player sees: each object shown or hidden, the values of texts and controls, the GUI labels.
	static Dictionary<string, string> Screen()
	{
		Dictionary<string, string> now = new Dictionary<string, string>();
		foreach (GameObject go in GameObject.all)
		{
			string path = PathOf(go);
			// activeSelf is used, so a shown child of a hidden parent still reads "shown".
			now[path] = go.activeSelf ? "shown" : "hidden";
			foreach (Component c in go.components)
			{
				// Only one value is kept per object, the last matching component's. An Image
				// without a sprite records nothing.
				string value = c is Text t ? t.text : c is InputField f ? f.text : c is Image im ? im.sprite?.name
					: c is Button b ? (b.interactable ? "enabled" : "disabled") : c is Toggle tg ? (tg.isOn ? "on" : "off")
					: c is Slider s ? s.value.ToString(CultureInfo.InvariantCulture) : null;
				if (value != null) now[path + ":"] = value;
			}
		}
		// These are the labels drawn in the last frame's OnGUI, numbered in the order drawn.
		for (int i = 0; i < GUI.labels.Count; i++) now["label" + i + ":"] = GUI.labels[i];
		return now;
	}

	static string PathOf(GameObject go)
	{
		// Object names are joined from the root down, as in "car/dust".
		return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
	}
}
