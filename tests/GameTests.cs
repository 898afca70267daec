/*
 * Drives the game through Example.Command in a new scene for each test, then checks both the
 * printed transcript and the scene objects. The constructor points Console at this test's
 * StringWriter, clears PlayerPrefs and rebuilds the scene. Play empties that buffer first, so each
 * call returns only what its own commands printed. The helpers read positions and forces straight
 * from active scene objects, and frame counts in "run" commands are at 60 frames per second.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// the game keeps static state: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game from a new scene through the example's commands.
public class GameTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so every test gets its own writer.
	/// </summary>
	StringWriter output = new StringWriter();

	public GameTests()
	{
		Console.SetOut(output);
		// PlayerPrefs is a static dictionary that lasts the whole run, so without this a best
		// score saved by one test would appear in another.
		PlayerPrefs.DeleteAll();
		Example.NewScene();
	}

	// what the commands printed
	string Play(params string[] commands)
	{
		output.GetStringBuilder().Clear();
		foreach (string command in commands)
		{
			Example.Command(command);
		}
		return output.ToString();
	}

	/// <summary>
	/// GameObject.Find returns null for missing or inactive objects, so X then throws instead of
	/// returning a value.
	/// </summary>
	static float X(string name) { return GameObject.Find(name).transform.position.x; }
	/// <summary>
	/// Rigidbody only adds forces and never resets them, so this is the sum of all jumps so far:
	/// one jump reads 20000, two read 40000.
	/// </summary>
	static float JumpForce() { return GameObject.Find("Player").GetComponent<Rigidbody>().force.y; }
	static GameObject First<T>() where T : Component { return Object.FindObjectsOfType<T>().First().gameObject; }

	[Fact]
	public void TapOnMainMenuStartsRun()
	{
		string shown = Play("tap", "run 1");
		Assert.Contains("ad: SmartBanner banner android-banner at TOP_LEFT", shown);
		Assert.Contains("ad: interstitial android-inter requested", shown);
		Assert.Contains("menu: none; labels: \"Score : 0\", \"Distance : 0 M\"", shown);
		Assert.Contains("player: Jumping True, Die False; music on; footsteps on", shown);
	}

	[Fact]
	public void DistanceGrowsEachFrame()
	{
		// 55 frames of 1/60 s, a little under a second, are expected to show "Distance : 5 M".
		Assert.Contains("\"Score : 0\", \"Distance : 5 M\"", Play("tap", "run 55"));
	}

	[Fact]
	public void BackgroundsScrollAndWrap()
	{
		Play("tap", "run 2900");
		Assert.InRange(X("Background2"), 950, 956);
		// After 2900 frames both backgrounds have wrapped, and they must still be one 1920-wide
		// image apart, give or take 1.
		Assert.InRange(X("Background1") - X("Background2"), 1919, 1921);
	}

	[Fact]
	public void TapWhenGroundedJumps()
	{
		Assert.Contains("Jumping False", Play("tap", "land"));
		Assert.Contains("Jumping True", Play("tap"));
		Assert.Equal(20000, JumpForce());
	}

	[Fact]
	public void BusesEnterOneAtATimeFasterWithDistance()
	{
		Play("tap", "run 75");
		GameObject first = First<VehicleController>();
		Assert.InRange(first.transform.position.x, 1100, 1159);
		Play("run 100");
		Assert.Single(Object.FindObjectsOfType<VehicleController>());
		Play("run 1500");
		// Object's == treats a destroyed object as equal to null, so this passes once the bus is
		// destroyed even though the reference still exists.
		Assert.True(first == null);
		Assert.Contains(Object.FindObjectsOfType<VehicleController>(), bus => bus.obstacleSpeed == 300);
	}

	[Fact]
	public void CoinsMoveAwayOrAreCollected()
	{
		Play("tap", "run 75");
		GameObject first = First<CoinController>();
		Assert.True(first.transform.position.x < 960);
		Play("run 1800");
		Assert.True(first == null);
		Assert.Contains("sound: coin", Play("coin"));
		Assert.Contains("\"Score : 1\"", Play("run 1"));
	}

	[Fact]
	public void CrashEndsRunAndShowsGameOverMenu()
	{
		string shown = Play("tap", "run 75", "crash");
		// The game-over sound and both banner calls must print on consecutive lines in this order.
		Assert.Contains("sound: game_over\nad: banner removed\nad: SmartBanner banner android-banner at CENTER", shown);
		Assert.Contains("Die True; music off; footsteps off", shown);
		float background = X("Background1");
		shown = Play("run 121");
		// An unchanged x after 121 more frames shows that scrolling stopped with the crash.
		Assert.Equal(background, X("Background1"));
		Assert.Contains("menu: game over", shown);
		// On the first run the final score and the best score are the same, so both labels read
		// alike.
		Assert.Contains("\"COIN COLLECTED : 0    DISTANCE : 7\", \"COIN COLLECTED : 0    DISTANCE : 7\"", shown);
		Assert.Contains("buses: none; coins: none", shown);
		Assert.Equal(7, PlayerPrefs.GetInt("Distance"));
	}

	[Fact]
	public void PlayAgainStartsNewRun()
	{
		Play("tap", "run 75", "crash", "run 121");
		Assert.Contains("buttons: play_again_touched", Play("press PlayAgain"));
		string shown = Play("release PlayAgain", "run 1");
		Assert.Contains("buttons: play_again,", shown);
		Assert.Contains("menu: none; labels: \"Score : 0\", \"Distance : 0 M\"", shown);
		Assert.Contains("music on; footsteps on", shown);
	}

	[Fact]
	public void RestartGoesBackToMainMenu()
	{
		Play("tap", "run 75", "crash", "run 121", "press Restart");
		string shown = Play("release Restart", "run 20");
		Assert.Contains("ad: banner removed", shown);
		Assert.Contains("menu: main", shown);
		Assert.Contains("ad: interstitial shown", shown);
		Assert.Contains("menu: none", Play("tap"));
	}

	[Fact]
	public void NoJumpInTheAir()
	{
		Play("tap", "tap");
		Assert.Equal(0, JumpForce());
		Play("land", "tap", "tap");
		Assert.Equal(20000, JumpForce());
		Play("run 75", "land bus", "tap");
		// 40000 is two jumps: the tap in the air added nothing, and landing on a bus allowed one
		// more jump.
		Assert.Equal(40000, JumpForce());
	}

	[Fact]
	public void WorseRunKeepsTheBest()
	{
		Play("tap", "run 75", "coin", "run 60", "crash", "run 121", "press PlayAgain", "release PlayAgain");
		string shown = Play("run 75", "crash", "run 121");
		// FinalScore shows this worse second run (0 coins, 7); HighScoreLabel keeps the first run
		// (1 coin, 13 after 135 frames).
		Assert.Contains("\"COIN COLLECTED : 0    DISTANCE : 7\", \"COIN COLLECTED : 1    DISTANCE : 13\"", shown);
	}

	[Fact]
	public void TriggerTouchedByOtherThanPlayerDoesNothing()
	{
		Play("tap", "run 75");
		Collider ground = GameObject.Find("Ground").GetComponent<Collider>();
		// Sent directly rather than through Command so that the trigger receives the Ground
		// collider instead of the player's.
		First<CoinController>().SendMessage("OnTriggerEnter", ground);
		First<VehicleController>().SendMessage("OnTriggerEnter", ground);
		string shown = Play("run 1");
		Assert.Contains("coins: CoinGroup", shown);
		Assert.Contains("\"Score : 0\"", shown);
		Assert.Contains("Die False; music on", shown);
	}
}
