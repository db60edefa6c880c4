// The host's part of Unity: builds the three scenes in code, as the editor's scenes would, with the
// inspector's values, and feeds the player's input from standard input, one command a line.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the game's three scenes in code and then drives them from standard input, one command a
/// line, stepping the host frame by frame. Main seeds the random source, hands the scene builders
/// to Host.Run, which builds the first scene at once, and then calls Read. Read turns each command
/// into either a run of frames or input that lasts for one frame. The scene builders make prefabs
/// with inScene false and put them in the fields of in-scene scripts, so the scripts can
/// instantiate them later.
/// </summary>
public static class Program {
	public static void Main (string[] args) {
		// A given seed repeats the same random sequence, so tests can pick which logs the belt
		// sends; with no argument each run differs.
		UnityEngine.Random.seed = args.Length > 0 ? int.Parse(args[0]) : Environment.TickCount;
		// A scene's index is its place in this list, so GameScreen is level 1.
		Host.Run(new List<KeyValuePair<string, Action>> {
			new KeyValuePair<string, Action>("TitleScreen", TitleScreen),
			new KeyValuePair<string, Action>("GameScreen", GameScreen),
			new KeyValuePair<string, Action>("WinScreen", WinScreen),
		});
		// Run has already built TitleScreen, so the first command acts on it.
		Read();
	}

	// Runs the commands of standard input until it ends or the game quits.
	public static void Read () {
		// Maps each pointer command to the message it sends to the named object.
		var mouse = new Dictionary<string, string> { { "hover", "OnMouseOver" }, { "leave", "OnMouseExit" }, { "click", "OnMouseDown" } };
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null) {
			string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (word.Length == 0) continue;
			if (word[0] == "wait") {
				// The condition never holds, so this runs for the whole time unless the game
				// quits.
				Frames(float.Parse(word[1]), () => false);
			} else if (word[0] == "until") {
				// Stops once an active object with that name is at or left of the given x, or
				// after 60 seconds; for example, "until Log 0.5" stops as soon as a log reaches x
				// 0.5.
				Frames(60, () => Host.Live().Any(g => g.name == word[1] && g.transform.position.x <= float.Parse(word[2])));
			} else if (word[0] == "key") {
				// Key and touch last for the single frame stepped here, because Step clears them
				// at the end of the frame.
				Input.key = Enum.Parse<KeyCode>(word[1]);
				Host.Step();
			} else if (word[0] == "touch") {
				Input.touchCount = 1;
				Host.Step();
			} else if (mouse.ContainsKey(word[0])) {
				// The pointer acts within a frame, after the objects have started.
				Host.Step();
				GameObject target = GameObject.Find(word[1]);
				if (target != null) target.SendMessage(mouse[word[0]]);
			} else {
				// An unknown command is echoed with a leading "?", and reading goes on.
				Console.WriteLine("? " + line);
			}
		}
	}

	static void Frames (float seconds, Func<bool> done) {
		// The 0.001 margin keeps float error in the summed 0.02 steps from adding a frame, so
		// "wait 0.3" from time 0 stops after 15 steps.
		for (float end = Time.time + seconds - 0.001f; Time.time < end && !Host.quit && !done(); ) Host.Step();
	}

	static void TitleScreen () {
		MainCamera();
		Make("GooglePlayGamesInit", 0, 0).AddComponent<GooglePlayGamesInit>();
		GameJoltAPIManager gameJolt = Make("GameJoltAPIManager", 0, 0).AddComponent<GameJoltAPIManager>();
		gameJolt.privateKey = "PRIVATE_KEY_PLACEHOLDER";
		Text(Make("CreditLink", 0, -3), "Credits").AddComponent<CreditLink>();
		GameObject plank = Make("TitlePlank", 0, 1);
		plank.AddComponent<TitlePlankHover>();
		Clip(plank, "PlankDown", 0.5f, "DoneAnimating");
		Birds();
	}

	static void GameScreen () {
		MainCamera();
		// The lose sign and its buttons are prefabs, and the log and the mould pile both point at
		// the same sign.
		Transform loseSign = LoseSign();

		// The belt instantiates Log and BadLog through LogOrBad. Clones copy their fields, so the
		// halves, the lose sign and the mould pile stay linked.
		GameObject log = Make("Log", 5, -0.2f, false);
		log.tag = "Log";
		LogScript logScript = log.AddComponent<LogScript>();
		logScript.LoseScript = loseSign;
		logScript.LogHalfLeft = Half("LogHalfLeft", 0.2f);
		logScript.LogHalfRight = Half("LogHalfRight", 0.8f);
		Body(log, 1, 1);
		Clip(log, "Split", 0.1f, "LogDoneSplitting");

		GameObject badLog = Make("BadLog", 5, -0.2f, false);
		badLog.tag = "BadObject";
		GameObject moldPile = Make("MoldPile", 0.5f, -0.4f, false);
		moldPile.AddComponent<Mold>().LoseScript = loseSign;
		badLog.AddComponent<BadLog>().MoldPile = moldPile.transform;
		Body(badLog, 1, 1);
		Clip(badLog, "MoldSplit", 0.1f, "LogDoneSplitting");

		GameObject logStack = Make("LogStack", 0, 0, false);
		logStack.tag = "LogStack";
		logStack.AddComponent<LogStack>();

		GameObject bill = Make("Bill", 0.5f, 0.3f);
		BillControllerScript billScript = bill.AddComponent<BillControllerScript>();
		billScript.Chop = Enumerable.Range(1, 4).Select(i => Sound("Chop" + i, 0.2f)).ToArray();
		billScript.Miss = Sound("Miss", 0.3f);
		billScript.LogStack = logStack.transform;
		billScript.MaxPlanks = 4;
		bill.AddComponent<AudioSource>();
		// Bill's box starts off; the BillChop clip switches it on only while the chop plays.
		Box(bill, 0.6f, 1, true).enabled = false;
		Clip(bill, "BillChop", 0.3f, "BillDoneChopping", true);
		Clip(bill, "BillPoised", 0.3f, "BillRest");

		// The belt script and the engine share these clips, and the engine starts on
		// ConveyorStart.
		AudioClip[] conveyorSounds = { Sound("ConveyorStart", 1), Sound("ConveyorLoop", 1), Sound("ConveyorStop", 1) };
		GameObject belt = Make("ConveyorBelt", 0, -1);
		ConveyorBeltScript beltScript = belt.AddComponent<ConveyorBeltScript>();
		beltScript.LogOrBad = new[] { log.transform, badLog.transform };
		beltScript.MusicClips = Enumerable.Range(1, 7).Select(i => Sound("Track" + i, 3)).ToArray();
		beltScript.ConveyorSounds = conveyorSounds;
		belt.AddComponent<Animator>();
		belt.AddComponent<AudioSource>();
		Box(belt, 20, 1, false);

		AudioSource engine = Make("ConveyorEngine", 0, -1).AddComponent<AudioSource>();
		engine.clip = conveyorSounds[0];
		engine.Play();

		GameObject water = Make("Water", 0, -4);
		water.AddComponent<WaterScript>().Speed = -6;
		Box(water, 20, 3, true);
		Birds();
	}

	static void WinScreen () {
		MainCamera();
		Make("WinScript", 0, 0).AddComponent<WinScript>();
		// In WinScreen the buttons are live objects; LoseSign builds the same buttons as prefabs.
		ScoreButtons(true);
	}

	// The AddScoreButton and the ScoreButton, in WinScreen or as the lose sign's prefabs.
	static Transform[] ScoreButtons (bool inScene) {
		GameObject addScore = Text(Make("AddScoreButton", 0, -1, inScene), "Add Score"), score = Text(Make("ScoreButton", 0, -2, inScene), "Leaderboard");
		addScore.AddComponent<AddScoreButton>();
		score.AddComponent<ScoreButtonScript>();
		return new[] { addScore.transform, score.transform };
	}

	static Transform LoseSign () {
		Transform[] buttons = ScoreButtons(false);
		GameObject sign = Make("LoseSign", 0, 2, false);
		LoseScript lose = sign.AddComponent<LoseScript>();
		lose.AddScoreButton = buttons[0];
		lose.ScoreButton = buttons[1];
		// Entry makes the sign play YoureFired as soon as it starts, and EndFiredAnimation is sent
		// after 1 second.
		Clip(sign, "YoureFired", 1, "EndFiredAnimation").entry = "YoureFired";
		return sign.transform;
	}

	static Transform Half (string name, float x) {
		GameObject half = Make(name, x, -3, false);
		half.AddComponent<LogStackScript>();
		Body(half, 0.5f, 0.3f);
		return half.transform;
	}

	static void MainCamera () { Make("Main Camera", 0, 0).AddComponent<Camera>().gameObject.AddComponent<CameraScript>(); }

	static void Birds () {
		Make("BackgroundBird", -4, 4).AddComponent<BackgroundBird>();
		GameObject bird = Make("RandomBird", 2, 4);
		RandomBird flight = bird.AddComponent<RandomBird>();
		flight.RangeMin = 2;
		flight.RangeMax = 5;
		// Both flights end with DoneFlying, so RandomBird hears the same message whichever clip
		// played.
		Clip(bird, "Fly 1", 1, "DoneFlying");
		Clip(bird, "Fly 2", 1.5f, "DoneFlying");
	}

	/// <summary>
	/// With inScene false the object is a prefab and gets Awake only when it is instantiated.
	/// </summary>
	static GameObject Make (string name, float x, float y, bool inScene = true) {
		GameObject g = new GameObject(name, inScene);
		g.transform.position = new Vector3(x, y, 0);
		return g;
	}

	static GameObject Text (GameObject g, string text) {
		g.AddComponent<GUIText>().text = text;
		return g;
	}

	static void Body (GameObject g, float width, float height) {
		g.AddComponent<Rigidbody2D>();
		Box(g, width, height, false);
	}

	static Collider2D Box (GameObject g, float width, float height, bool trigger) {
		Collider2D box = g.AddComponent<Collider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
		return box;
	}

	static Animator Clip (GameObject g, string name, float length, string end, bool collider = false) {
		// Reuses an existing Animator, so every clip of an object is held in one component.
		Animator anim = g.GetComponent<Animator>() ?? g.AddComponent<Animator>();
		anim.clips[name] = new Animator.Clip { length = length, end = end, collider = collider };
		return anim;
	}

	static AudioClip Sound (string name, float length) { return new AudioClip { name = name, length = length }; }
}
