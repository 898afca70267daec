using System.Collections;
using UnityEngine;

/**
 * Main Game controller
 * Control all the main game flow
 * 
 * Currently support
 * 	- Add / Remove score
 * 	- Game Over
 *  - GUI update
 *  - Handle obstacle random spawn
 *  - Handle input for MAIN MENU, IN GAME and GAME OVER
 *  
 **/
public class MainController : MonoBehaviour
{
	/// <summary>
	/// Each state swaps the method Update calls; null means idle.
	/// </summary>
	delegate void UpdateDelegate();
	
	// static to this class
	private static MainController me;
	
	// AD Mob Interstitial ID
	public string androidInterID;
	public string androidBannerID;
	public string iOSInterID;
	public string iOSBannerID;
	
	// Obstacle Spawn
	public float obstacleSpawnIdle = 1f;
	public float obstacleSpawnInterval = 2f;
	/// <summary>
	/// Idle delay after a start; spawning begins once this drops below zero.
	/// </summary>
	private float obstacleSpawnCountDown;
	/// <summary>
	/// Starts at 0 so the first obstacle comes as soon as the idle delay ends.
	/// </summary>
	private float timeUntilNextObstacle;
	
	// Coin spawn
	public float coinSpawnIdle = 1f;
	public float coinSpawnInterval = 2f;
	private float coinSpawnCountDown;
	private float timeUntilNextCoin;
	
	private float gameOverTime;
	private GameObject lastObstacle;
	
	private GameObject startGameMenu;
	private GameObject endGameMenu;
	
	private SpriteRenderer lastObstacleSprite;
	
	private int score;
	private float distance;
	
	private TextMesh scoreLabel;
	private TextMesh finalScoreLabel;
	private TextMesh highScoreLabel;
	private TextMesh distanceLabel;
	
	private UpdateDelegate updateDelegate;
	
	
	// effort to restart game from GameOver Menu
	public static void RestartGame()
	{
		me.Restart();
	}
	
	// effort to play again after died
	public static void PlayAgain()
	{
		me.endGameMenu.SetActive(false);
		me.StartGame();
		FootStepSoundController.Play();
	}
	
	/// <summary>
	/// Like the other static entry points, this needs Start to have set me.
	/// </summary>
	public static void GameOver()
	{
		// A missing key reads 0, and the two bests are kept apart, so each can come from a
		// different run.
		if (me.score > PlayerPrefs.GetInt("Highscore"))
		{
			PlayerPrefs.SetInt("Highscore", me.score);
		}
		
		if (me.distance > PlayerPrefs.GetInt("Distance"))
		{
			// The compare uses the float, so 12.7 beats a stored 12 and saves 12 again.
			PlayerPrefs.SetInt("Distance", (int)me.distance);
		}
		// Replacing the in-game update also stops spawning and distance counting.
		me.updateDelegate = me.GameOverMenuShow;
		
		// Everything freezes in place; vehicles and coins are only removed once the menu appears.
		BackgroundController.StopMove();
		PlayerController.Deactivate();
		VehicleController.StopMove();
		CoinGroupController.StopMove();
		
		SoundController.Stop();
		FootStepSoundController.Stop();
		
		SoundController.PlaySound("game_over");
		
		
		AdMob.destroyBanner();
		// The top banner is swapped for one centred over the game-over menu.
		AdMob.createBanner(me.androidBannerID, me.iOSBannerID, AdMobBanner.SmartBanner, AdMobLocation.CENTER);
		
		
		
		
	}
	
	private void GameOverMenuShow()
	{
		// make some delays
		gameOverTime -= Time.deltaTime;
		// Runs once: the delegate is cleared afterwards, so the countdown stops.
		if (gameOverTime < 0)
		{
			// activated end game menu
			endGameMenu.SetActive(true);
			
			finalScoreLabel.text = "COIN COLLECTED : " 
				+ score + "    DISTANCE : " + (int) distance;
			
			highScoreLabel.text	 = "COIN COLLECTED : " + PlayerPrefs.GetInt("Highscore") 
				+ "    DISTANCE : " + PlayerPrefs.GetInt("Distance");
				
			// clear up all the currently existing coins
			CoinGroupController.ClearUp();
			// clear up all the currently existing obstacle / bus
			VehicleController.ClearUp();

			
			// Idle until a menu button calls PlayAgain or RestartGame.
			updateDelegate = null;
		}		
	}
	
	public static void Score()
	{
		me.score++;
	}
	
	// Use this for initialization
	protected void Start()
	{
		AdMob.createBanner(androidBannerID, iOSBannerID, AdMobBanner.SmartBanner, AdMobLocation.TOP_LEFT);
		
		me = this;
		
		// what to update when in start game menu
		updateDelegate = UpdateGameStartMenu;
		
		GameObject scoreLabelObject = GameObject.Find("ScoreLabel");
		if (scoreLabelObject != null)
		{
			scoreLabel = (TextMesh) scoreLabelObject.GetComponent(typeof(TextMesh));
		}
		
		GameObject distanceGameObject = GameObject.Find("DistanceLabel");
		if (distanceGameObject != null)
		{
			distanceLabel = (TextMesh) distanceGameObject.GetComponent(typeof(TextMesh));
		}
		
		GameObject finalScoreGameObject = GameObject.Find("FinalScore");
		if (finalScoreGameObject != null)
		{
			finalScoreLabel = (TextMesh) finalScoreGameObject.GetComponent(typeof(TextMesh));
		}

		// Unlike the labels above, this object must exist or Start throws here.
		highScoreLabel = (TextMesh) GameObject.Find("HighScoreLabel").GetComponent(typeof(TextMesh));
			
		
		startGameMenu = GameObject.Find("MainMenuImage");
		endGameMenu = GameObject.Find("GameOverMenu");
		
		// Hidden only after lookup, since GameObject.Find does not return inactive objects.
		endGameMenu.SetActive(false);
	}
	
	// Update is called once per frame
	protected void Update()
	{
		if (updateDelegate != null)
		{
			updateDelegate();
		}
	}
	
	private void UpdateRestartGameMenu()
	{
		if (!Input.anyKey && Input.touchCount == 0)
		{
			updateDelegate = UpdateGameStartMenu;
		}
	}
	
	private void UpdatePlayAgain()
	{
		if (!Input.anyKey && Input.touchCount == 0)
		{
			updateDelegate = UpdatePlayAgainMenu;
			Debug.Log("Function Play Again Masuk");
		}
	}
	
	private void UpdateGameStartMenu()
	{
		// when user tab the screen
		if (Input.anyKey || // for Unity Editor
		    Input.touchCount >= 1) // for iOS & Android
		{
			// set game over time
			gameOverTime = 2f;
			
			// disabled start menu
			if (startGameMenu.activeSelf)
			{
				// Starts only while the main menu is showing.
				startGameMenu.SetActive(false);
				
				StartGame();
				FootStepSoundController.Play();
			}
		}
	}
	
	private void UpdatePlayAgainMenu()
	{
			
			// Start background scroll
			BackgroundController.StartMove();
			
			PlayerController.Activate();
			
			
			// Init Coin Object
			coinSpawnCountDown = coinSpawnIdle;
			timeUntilNextCoin = 0;
			
			// Init Obstacle
			obstacleSpawnCountDown = obstacleSpawnIdle;
			timeUntilNextObstacle = 0;
			updateDelegate = UpdateObstacleSpawn;
	}
	
	// Specific In Game Update
	private void UpdateObstacleSpawn()
	{
		// Grows per frame, not per second: at 60 fps about 6 per second.
		distance += 0.1f;
		
		scoreLabel.text = "Score : " + score;
		distanceLabel.text = "Distance : " + (int) distance + " M";
		
		obstacleSpawnCountDown-=Time.deltaTime;
		if (obstacleSpawnCountDown < 0)
		{
			// only spawn 1 obstacle at at time
			if (lastObstacle != null)
			{
				// we want to make it equal with distance walk by player
				// player distance walking = (Screen.width / 2)
				if (lastObstacle.transform.position.x >= 
				    (Screen.width / 2) - lastObstacleSprite.sprite.texture.width / 2)
				{
					// With Screen.width 1280 and a 256 wide texture, spawning waits while the last
					// bus is at x 512 or more. This return also skips coin spawning for the frame.
					return;
				}
			}
			
			timeUntilNextObstacle -= Time.deltaTime;
			
			if (timeUntilNextObstacle < 0)
			{
				// The int Random.Range excludes the max, so this loads Bus1 to Bus3.
				lastObstacle = (GameObject) Instantiate(Resources.Load("Bus" + Random.Range(1,4)));
				
				Vector3 position = lastObstacle.transform.position;
				
				lastObstacleSprite = (SpriteRenderer) lastObstacle.GetComponent("SpriteRenderer");
			    // Just off the right edge: 1280 / 2 + 256 / 2 puts it at 768.
			    position.x = (Screen.width / 2) + lastObstacleSprite.sprite.texture.width / 2;
				
				lastObstacle.transform.position = position;
				
				// The bonuses add up: past 400 a bus gets 200+300+400+500 = 1400 over its prefab
				// speed.
				if(distance > 100)
				{
					lastObstacle.GetComponent<VehicleController>().obstacleSpeed += 200;
					
				}
				
				if(distance > 200)
				{
					lastObstacle.GetComponent<VehicleController>().obstacleSpeed += 300;
					
				}
				
				if(distance > 300)
				{
					lastObstacle.GetComponent<VehicleController>().obstacleSpeed += 400;
					
				}
				
				if(distance > 400)
				{
					lastObstacle.GetComponent<VehicleController>().obstacleSpeed += 500;
					
				}
				
				
				// Reset only after a spawn, so the interval runs from the last bus.
				timeUntilNextObstacle = obstacleSpawnInterval;
			}
		}
		
		coinSpawnCountDown -= Time.deltaTime;
		// Coins keep their own timer, apart from obstacle spacing.
		if (coinSpawnCountDown < 0)
		{
			timeUntilNextCoin -= Time.deltaTime;
			
			if (timeUntilNextCoin < 0)
			{
				// Picks CoinGroup1 to CoinGroup4.
				Instantiate(Resources.Load("CoinGroup" + Random.Range(1,5)));
				timeUntilNextCoin = coinSpawnInterval;
			}
		}
	}
	
	/// <summary>
	/// Used by the first tap and by PlayAgain; resets the run and switches to the in-game update.
	/// </summary>
	private void StartGame()
	{
		AdMob.createBanner(androidBannerID, iOSBannerID, AdMobBanner.SmartBanner, AdMobLocation.TOP_LEFT);
		// Requested now so Restart can show it if it is ready.
		AdMob.requestInterstital(androidInterID, iOSInterID);
		
		// Start background scroll
		BackgroundController.StartMove();
		
		PlayerController.Activate();
		
		SoundController.Play();
		
		// Reset properties
		score = 0;
		distance = 0;
		gameOverTime = 2f;
		
		// Init Coin Object
		coinSpawnCountDown = coinSpawnIdle;
		timeUntilNextCoin = 0;
		
		// Init Obstacle
		obstacleSpawnCountDown = obstacleSpawnIdle;
		timeUntilNextObstacle = 0;
		updateDelegate = UpdateObstacleSpawn;
	}
	
	private void Restart()
	{
		// Drops the centred banner; StartGame creates a top one again.
		AdMob.destroyBanner();
		
		endGameMenu.SetActive(false);
		startGameMenu.SetActive(true);
		
		// Input stays ignored until the coroutine switches back to the start menu.
		StartCoroutine(AsyncRestarting());
	}
	
	private IEnumerator AsyncRestarting()
	{
		yield return new WaitForSeconds(0.2f);
		
		if (AdMob.isInterstitalReady())
		{
			AdMob.displayInterstital();
		}
		
		// One more frame passes after the interstitial before taps count.
		yield return null;
		updateDelegate = UpdateGameStartMenu;
	}
}
