// The example: plays the engine's part for the game's scripts and no more. It builds the scene and the
// Resources prefabs in code, with blank placeholder art, steps frames of 1/60 s, and turns the
// commands typed on standard input into the engine's input and contact events (see README).
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Example
{
	/// <summary>
	/// Each Engine.Step gets this as deltaTime, so "run 60" plays one simulated second.
	/// </summary>
	const float Frame = 1f / 60;

	/// <summary>
	/// Set by NewScene and read by Command and Show; every NewScene call replaces them.
	/// </summary>
	static GameObject player, ground, mainMenu, gameOverMenu;
	static AudioSource music, footsteps;
	static TextMesh[] labels;
	static SpriteRenderer[] buttons;

	public static void Main()
	{
		NewScene();
		string line;
		// Reads until input ends, when ReadLine returns null; echoing each line with "> " pairs
		// every command with its output.
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			Command(line);
		}
	}

	// the game's scene, as its scene file would hold it, after its first frame
	public static void NewScene()
	{
		// Destroys every object of the previous scene and clears pending coroutines, so repeated
		// calls start empty; Resources.Add below overwrites the same paths.
		Engine.NewScene();
		// Must be set before the coin groups are placed at Screen.width / 2, which is 960.
		Screen.width = 1920;
		AudioClip coinSound = new AudioClip { name = "coin" }, gameOverSound = new AudioClip { name = "game_over" };
		Resources.Add("Audio/coin", coinSound);
		Resources.Add("Audio/game_over", gameOverSound);

		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		music = camera.AddComponent<AudioSource>();
		camera.AddComponent<SoundController>();

		MainController main = new GameObject("Main").AddComponent<MainController>();
		main.androidBannerID = "android-banner";
		main.iOSBannerID = "ios-banner";
		main.androidInterID = "android-inter";
		main.iOSInterID = "ios-inter";

		player = new GameObject("Player") { tag = "Player" };
		player.AddComponent<Animator>();
		player.AddComponent<Rigidbody>();
		player.AddComponent<Collider>();
		player.AddComponent<PlayerController>();

		GameObject footStep = new GameObject("FootStep");
		footStep.AddComponent<FootStepSoundController>();
		footsteps = footStep.AddComponent<AudioSource>();

		// Two backgrounds 1920 wide, at x 0 and 1920, so they lie side by side.
		for (int i = 0; i < 2; i++)
		{
			GameObject background = Art("Background" + (i + 1), "background", 1920);
			background.transform.position = new Vector3(1920 * i, 0, 0);
			background.AddComponent<BackgroundController>();
		}

		ground = new GameObject("Ground") { tag = "Ground" };
		ground.AddComponent<Collider>();
		mainMenu = new GameObject("MainMenuImage");
		gameOverMenu = new GameObject("GameOverMenu");
		labels = new[] { "ScoreLabel", "DistanceLabel", "FinalScore", "HighScoreLabel" }
			.Select(name => new GameObject(name).AddComponent<TextMesh>()).ToArray();
		// As children of gameOverMenu, these labels are active only while it is, and Find and
		// FindObjectsOfType skip them otherwise.
		labels[2].transform.parent = labels[3].transform.parent = gameOverMenu.transform;

		GameObject playAgain = Art("PlayAgain", "play_again", 200), restart = Art("Restart", "restart", 200);
		playAgain.AddComponent<PlayAgainController>().toucheImage = Sprite("play_again_touched", 200);
		restart.AddComponent<RestartGameController>().touchedImage = Sprite("restart_touched", 200);
		playAgain.transform.parent = restart.transform.parent = gameOverMenu.transform;
		buttons = new[] { playAgain.GetComponent<SpriteRenderer>(), restart.GetComponent<SpriteRenderer>() };

		// Resources.Add takes each of these out of the scene, so they appear only as copies;
		// Instantiate copies public fields, so the sounds set here carry into every copy.
		for (int i = 1; i <= 3; i++)
		{
			GameObject bus = Art("Bus" + i, "bus", 400);
			bus.tag = "Vehicle";
			bus.AddComponent<Rigidbody>();
			bus.AddComponent<VehicleController>();
			bus.AddComponent<VehicleTriggerController>().gameOverSound = gameOverSound;
			Resources.Add(bus.name, bus);
		}
		for (int i = 1; i <= 4; i++)
		{
			GameObject coinGroup = new GameObject("CoinGroup" + i);
			coinGroup.transform.position = new Vector3(Screen.width / 2, 0, 0);
			coinGroup.AddComponent<CoinGroupController>();
			coinGroup.AddComponent<CoinController>().coinCollectedSound = coinSound;
			Resources.Add(coinGroup.name, coinGroup);
		}

		// One frame runs every Start, leaving the scene as after its first frame.
		Engine.Step(Frame);
		Show();
	}

	// a blank placeholder image of that width
	static Sprite Sprite(string name, int width)
	{
		return new Sprite { name = name, texture = new Texture2D { width = width } };
	}

	static GameObject Art(string name, string image, int width)
	{
		GameObject art = new GameObject(name);
		art.AddComponent<SpriteRenderer>().sprite = Sprite(image, width);
		return art;
	}

	public static void Command(string line)
	{
		// Extra spaces are ignored; an empty line leaves word null, which reaches the default case
		// as an unknown command.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string word = words.FirstOrDefault(), arg = words.Skip(1).FirstOrDefault();
		// The first active bus and coin in scene order, or null; they are found before the switch
		// because the when-guards test them.
		GameObject bus = Object.FindObjectsOfType<VehicleController>().FirstOrDefault()?.gameObject;
		GameObject coin = Object.FindObjectsOfType<CoinController>().FirstOrDefault()?.gameObject;
		// Only active objects are found, so pressing a button of a hidden menu prints "no X on
		// screen".
		GameObject target = arg == null ? null : GameObject.Find(arg);
		Collider playerCollider = player.GetComponent<Collider>();
		switch (word)
		{
			case "tap":
				// Step clears the input at the end of the frame, so a tap lasts exactly one frame.
				Input.Set(true, 1, KeyCode.Mouse0);
				Engine.Step(Frame);
				break;
			// A missing or non-numeric count fails TryParse and falls to default; a negative count
			// steps no frames.
			case "run" when int.TryParse(arg, out int frames):
				for (int i = 0; i < frames; i++)
				{
					Engine.Step(Frame);
				}
				break;
			case "land" when arg == null:
				// Calls OnCollisionEnter on every script of the player that has it, with no frame
				// stepped.
				player.SendMessage("OnCollisionEnter", new Collision { gameObject = ground });
				break;
			case "land" when arg == "bus" && bus != null:
				player.SendMessage("OnCollisionEnter", new Collision { gameObject = bus });
				break;
			case "coin" when coin != null:
				coin.SendMessage("OnTriggerEnter", playerCollider);
				break;
			case "crash" when bus != null:
				bus.SendMessage("OnTriggerEnter", playerCollider);
				// Sent directly because the Animator here plays nothing that could send it.
				player.SendMessage("FinishDieAnimation");
				break;
			case "press" when target != null:
				target.SendMessage("OnMouseDown");
				break;
			case "release" when target != null:
				target.SendMessage("OnMouseUp");
				break;
			// "crash", or an argument "bus" with no bus, prints "no bus on screen"; "press" with
			// no argument prints "no  on screen". The return skips Show, so a rejected command
			// prints only its message.
			default:
				Console.WriteLine(word == "crash" || arg == "bus" ? "no bus on screen" : word == "coin" ? "no coin on screen"
					: word == "press" || word == "release" ? "no " + arg + " on screen" : "unknown command: " + line);
				return;
		}
		Show();
	}

	// what a player would see and hear
	static void Show()
	{
		// If both menus were active, "main" would be reported.
		Console.WriteLine("menu: " + (mainMenu.activeSelf ? "main" : gameOverMenu.activeSelf ? "game over" : "none")
			+ "; labels: " + string.Join(", ", labels.Select(label => "\"" + label.text + "\"")));
		Console.WriteLine("buttons: " + string.Join(", ", buttons.Select(b => b.sprite.name))
			+ "; backgrounds x: " + List<BackgroundController>());
		Console.WriteLine("buses: " + List<VehicleController>() + "; coins: " + List<CoinController>());
		Animator anim = player.GetComponent<Animator>();
		Console.WriteLine("player: Jumping " + anim.GetBool("Jumping") + ", Die " + anim.GetBool("Die")
			+ "; music " + (music.isPlaying ? "on" : "off") + "; footsteps " + (footsteps.isPlaying ? "on" : "off"));
	}

	static string List<T>() where T : Component
	{
		T[] found = Object.FindObjectsOfType<T>();
		// The int cast cuts x toward zero, so 953.7 prints as 953; with no active T this returns
		// "none".
		return found.Length == 0 ? "none" : string.Join(", ", found.Select(c => c.gameObject.name + " " + (int) c.transform.position.x));
	}
}
