/*
 * Plays the game end to end once per test and checks the printed lines, the objects found in the
 * scene and the state kept by the stubs. Play resets a static flag, redirects the console, and
 * runs Program.Main with the given commands and a fixed seed. Continue feeds more commands to the
 * same running game through Program.Read and returns all output so far. The tests share the
 * console and static fields, so the assembly attribute turns off parallel runs.
 */
using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of shared/JOBS.md, then the rules that they rest on, through example/'s scenes and input.
public class JobTests {
	/// <summary>
	/// Start opens GameScreen. Chop waits for a log to reach x 0.5, presses Space and lets the chop
	/// finish. Lose waits up to 60 seconds for a LoseSign to appear.
	/// </summary>
	const string Start = "click TitlePlank\nwait 1\n", Chop = "until Log 0.5\nkey Space\nwait 0.3\n", Lose = "until LoseSign 5\nwait 0.1\n";
	const string Board = "LEADERBOARD_ID_PLACEHOLDER";
	static StringWriter output;

	// Seed 3 sends three logs before a mouldy one, seed 2 a mouldy one first.
	static string Play (string input, int seed = 3) {
		LogScript.lose = false; // as in a new process
		output = new StringWriter();
		// Host.Print writes through Console, so every printed line lands in this writer.
		Console.SetOut(output);
		Console.SetIn(new StringReader(input));
		Program.Main(new[] { seed.ToString() });
		return output.ToString();
	}

	static string Continue (string input) {
		Console.SetIn(new StringReader(input));
		Program.Read();
		return output.ToString();
	}

	/// <summary>
	/// Counts occurrences by splitting: "a x b x" split on "x" gives 3 pieces, so the count is 2.
	/// </summary>
	static int Count (string shown, string line) { return shown.Split(line).Length - 1; }
	static T Find<T> (string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	static PlayGamesPlatform PlayGames { get { return (PlayGamesPlatform)Social.Active; } }

	[Fact]
	public void TitlePlankAnimatesSignsInAndOpensGameScreen () {
		GooglePlayGamesInit.googleAuthenticated = false;
		string shown = Play("hover TitlePlank\nleave TitlePlank\n" + Start);
		// The dot does not match a newline, so each ".*" stays within one line and the three
		// changes must come in this order.
		Assert.Matches("PlankHover True\n.* PlankHover False\n.* PlankDown True", shown);
		Assert.True(GooglePlayGamesInit.googleAuthenticated);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void SpaceAndTouchChopLogsIntoCountedHalves () {
		string shown = Play(Start + Chop + "until Log 0.5\ntouch\nwait 0.3\n");
		Assert.Equal(2, Count(shown, "Bill: sound Chop"));
		Assert.Equal(2, Count(shown, "LogHalfRight: appears"));
		Assert.Contains("Bill: label 2", shown);
	}

	[Fact]
	public void BeltCarriesSpawnedLogsAndLoopsItsEngine () {
		Assert.Contains("ConveyorEngine: sound ConveyorLoop (loop)", Play(Start + "wait 3\n"));
		Assert.True(Find<Transform>("Log").position.x < 4);
		Assert.Equal(0.65f, Find<Animator>("ConveyorBelt").speed);
	}

	[Fact]
	public void LevelsSpeedTheBeltAndChangeTheMusicFromTheNextTrack () {
		Play(Start);
		ConveyorBeltScript belt = Find<ConveyorBeltScript>("ConveyorBelt");
		// Each tuple is (totalLogCount, clip index, belt speed, pitch), checked after two frames
		// at that count.
		var levels = new[] { (4, 0, 0.65f, 1f), (5, 1, 1f, 1.05f), (10, 2, 1.5f, 1.1f), (30, 3, 2f, 1.15f), (50, 4, 2.5f, 1.2f), (60, 5, 3f, 1.25f), (80, 6, 3f, 1.3f) };
		foreach (var (logs, clip, beltSpeed, pitch) in levels) {
			BillControllerScript.totalLogCount = logs;
			Continue("wait 0.04\n");
			Assert.Equal((clip, beltSpeed, pitch), (belt.currentClip, belt.GetComponent<Animator>().speed, belt.audio.pitch));
		}
		// Reaching a level does not start its track at once; the next track plays only after the
		// current three-second clip ends.
		Assert.DoesNotContain("Track7", output.ToString());
		Assert.Contains("ConveyorBelt: sound Track7", Continue("wait 3\n"));
	}

	[Fact]
	public void HundredthLogOpensWinScreenWhereAddScoreShowsTheGoldenLog () {
		Play(Start);
		BillControllerScript.totalLogCount = 99;
		// The empty line answers WinScreen's Game Jolt login.
		Assert.Contains("scene WinScreen", Continue(Chop + "\nclick AddScoreButton\nwait 0.1\n"));
		Assert.Equal("You got the Golden Log!", Find<GUIText>("AddScoreButton").text);
		Assert.Equal(100, PlayGames.scores[Board]);
		Assert.Contains("ACHIEVEMENT_GOLDEN_LOG_ID_PLACEHOLDER", PlayGames.achievements);
	}

	[Fact]
	public void ChoppingAMouldyLogLeavesAMouldPileAndLoses () {
		string shown = Play(Start + "until BadLog 0.5\nkey Space\nwait 0.3\n", 2);
		// With seed 2 the first log is mouldy, so the chop misses.
		Assert.Contains("Bill: sound Miss", shown);
		Assert.Contains("MoldPile: appears", shown);
		Assert.Contains("LoseSign: appears", shown);
	}

	[Fact]
	public void MissedLogLosesTheRoundAndStopsTheBelt () {
		string shown = Play(Start + "wait 6\n");
		Assert.Contains("LoseSign: appears", shown);
		Assert.Contains("Bill: play BillSad", shown);
		Assert.Contains("ConveyorEngine: sound ConveyorStop", shown);
		Assert.Equal(0, Find<Animator>("ConveyorBelt").speed);
		Assert.Equal(3, Find<Rigidbody2D>("Log").drag);
	}

	[Fact]
	public void LoseSignAnswersOnlyAfterItsAnimationAndRestartsAtZero () {
		// During the sign's one-second entry animation, hover and click get no answer.
		Assert.DoesNotContain("YoureFiredHover", Play(Start + Chop + "until LoseSign 5\nhover LoseSign\nclick LoseSign\nwait 0.1\n"));
		string shown = Continue("wait 1\nhover LoseSign\nleave LoseSign\nclick LoseSign\nwait 0.1\n");
		Assert.Contains("LoseSign: play YoureFiredHover\n", shown);
		Assert.Contains("LoseSign: play yourefiredunhover\n", shown);
		// The whole output is checked, so the count includes GameScreen's first load as well as
		// the restart.
		Assert.Equal(2, Count(shown, "scene GameScreen"));
		Assert.Equal(0, BillControllerScript.totalLogCount);
	}

	[Fact]
	public void AddScoreReportsTheScoreAndLetsAFailedReportBeTriedAgain () {
		Play(Start + Chop + Lose);
		// Signing out makes ReportScore answer false, so the button shows its error text.
		PlayGames.signedIn = false;
		Continue("click AddScoreButton\n");
		Assert.Equal("Error, Score not added.", Find<GUIText>("AddScoreButton").text);
		PlayGames.signedIn = true;
		string shown = Continue("hover AddScoreButton\nclick AddScoreButton\nleave AddScoreButton\nwait 0.1\n");
		Assert.Contains("AddScoreButton: color yellow", shown);
		Assert.Contains("AddScoreButton: text Score Added!", shown);
		Assert.Equal(Color.white, Find<GUIText>("AddScoreButton").color);
		// One chopped log gives a best score of 1.
		Assert.Equal(1, PlayGames.scores[Board]);
	}

	[Fact]
	public void ScoreButtonsShowTheLeaderboardOnlyToSignedInPlayers () {
		Assert.Contains("leaderboard " + Board + ": best 1", Play(Start + Chop + Lose + "click AddScoreButton\nclick ScoreButton\n"));
		Play(Start);
		GooglePlayGamesInit.googleAuthenticated = false;
		string shown = Continue(Lose);
		// The leading space separates the ScoreButton line from the AddScoreButton line.
		Assert.Contains(" ScoreButton: active False", shown);
		Assert.Contains("AddScoreButton: active False", shown);
	}

	[Fact]
	public void AchievementsAreReportedUntilOneSucceeds () {
		Play(Start);
		BillControllerScript.totalLogCount = 19;
		PlayGames.signedIn = false;
		Continue(Chop);
		PlayGames.signedIn = true;
		// Checks that only two reports are printed for the Jr Logger achievement and that its id
		// is stored just once.
		Assert.Equal(2, Count(Continue(Chop + Chop), "achievement ACHIEVEMENT_JR_LOGGER_ID_PLACEHOLDER"));
		Assert.Equal(new[] { "ACHIEVEMENT_JR_LOGGER_ID_PLACEHOLDER" }, PlayGames.achievements);
	}

	[Fact]
	public void GameJoltPostsAVerifiedWebUsersLostRoundAndGoldenLog () {
		// GetFromWeb hands these variables to Verify, which finds the pair in gamejolt-users.txt;
		// the finally block clears them so that other tests have no web user.
		Environment.SetEnvironmentVariable("GJAPI_USERNAME", "bill");
		Environment.SetEnvironmentVariable("GJAPI_TOKEN", "axe-token-1");
		try {
			Play(Start + Chop + Lose);
			Assert.Equal(new[] { "0 bill 1 Logs" }, GJAPI.Scores.entries);
			Continue("wait 1\nclick LoseSign\nwait 0.1\n");
			BillControllerScript.totalLogCount = 99;
			// Because the web user is already verified, the win posts its score without asking for
			// a login.
			Assert.DoesNotContain("login", Continue(Chop + "wait 0.1\n"));
			Assert.Equal("0 bill The Golden Log (100)", GJAPI.Scores.entries.Last());
		} finally {
			Environment.SetEnvironmentVariable("GJAPI_USERNAME", null);
			Environment.SetEnvironmentVariable("GJAPI_TOKEN", null);
		}
	}

	[Fact]
	public void WinScreenLogsAnUnverifiedPlayerInAndPostsTheGoldenLog () {
		Play(Start);
		BillControllerScript.totalLogCount = 99;
		// Without a web user, WinScreen's login reads the next input line as the name and token.
		Assert.Contains("Game Jolt: login", Continue(Chop + "bill axe-token-1\nwait 0.1\n"));
		Assert.Equal(new[] { "0 bill The Golden Log (100)" }, GJAPI.Scores.entries);
	}

	[Fact]
	public void FloatingHalvesBuildLogStacksInAlternatingColumnsAndRisingRows () {
		Play(Start + Chop + "wait 0.5\n");
		Rigidbody2D half = Find<Rigidbody2D>("LogHalfLeft");
		Assert.Equal(-1, half.gravityScale);
		// Pushing a floating half to x -12 makes it sink on the next frame.
		half.transform.position.x = -12;
		Continue("wait 0.02\n");
		Assert.Equal(1, half.gravityScale);
		Continue(Chop + "wait 3\n");
		for (int stacks = 1; stacks < 3; stacks++) {
			Assert.Equal(stacks, GameObject.FindGameObjectsWithTag("LogStack").Length);
			// Setting logCount to 4 adds one more stack on the next frame.
			BillControllerScript.logCount = 4;
			Continue("wait 0.02\n");
		}
		var placed = GameObject.FindGameObjectsWithTag("LogStack").Select(g => g.transform.position).Select(p => (Math.Round(p.x, 3), Math.Round(p.y, 3), p.z));
		// Columns alternate between x -1.645 and -2.065, with z -2.3 and -2.4; the third stack
		// sits one row up, 0.31 higher.
		Assert.Equal(new[] { (-1.645, -2.58, -2.3f), (-2.065, -2.58, -2.4f), (-1.645, -2.27, -2.3f) }, placed);
	}

	[Fact]
	public void ScreenFitScalesTheCameraTextsAndScoreLabel () {
		// The default screen of 480 by 800 gives an orthographic size of 6.25.
		Assert.Contains("Main Camera: orthographicSize 6.25", Play("wait 0.1\n"));
		Assert.Equal(14, Find<GUIText>("CreditLink").fontSize);
		Continue(Start + Lose);
		Assert.Equal((0.8f, 1f), (GUI.matrix.m00, GUI.matrix.m11));
		Assert.Equal((15, 16), (Find<GUIText>("AddScoreButton").fontSize, Find<GUIText>("ScoreButton").fontSize));
	}

	[Fact]
	public void BackKeyQuitsOnAndroidOnly () {
		Assert.Contains("Main Camera: quit", Play("key Escape\nwait 1\n"));
		// Escape quits in the first frame, so time stops at 0.02 and the rest of the wait never
		// runs.
		Assert.Equal(0.02f, Time.time);
		Application.platform = RuntimePlatform.WindowsWebPlayer;
		try {
			Assert.DoesNotContain("quit", Play("key Escape\n"));
		} finally {
			Application.platform = RuntimePlatform.Android;
		}
	}

	[Fact]
	public void BirdsFlyRightAndAtRandom () {
		string shown = Play("wait 6\n");
		// After 6 seconds the bird has moved about 12 units from x -4; the check allows one
		// decimal place.
		Assert.Equal(8, Find<Transform>("BackgroundBird").position.x, 1);
		Assert.Matches("RandomBird: play Fly [12]\n", shown);
		Assert.Contains("RandomBird: play Wait", shown);
	}

	[Fact]
	public void ASecondLogIsNotSplitWhileBillIsChopping () {
		Play(Start + "until Log 0.5\nkey Space\nwait 0.04\n");
		Transform log = Find<ConveyorBeltScript>("ConveyorBelt").LogOrBad[0];
		// A second log is put at Bill's place two frames into the chop, while the chop clip is
		// still playing.
		UnityEngine.Object.Instantiate(log, new Vector3(0.5f, -0.2f, 0), Quaternion.identity);
		Assert.Equal(1, Count(Continue("wait 0.3\n"), "play Split"));
		Assert.Equal(1, BillControllerScript.totalLogCount);
	}
}
