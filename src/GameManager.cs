/*
 * Runs one round of the game and keeps its score, multiplier and lasting records. StartGame resets
 * the round state, then starts the time, meter and score coroutines and the scene effects. While
 * the round runs, pickups call AddScore and AddMultiplierMeter. StopGame ends the round, saving
 * bests and totals through SaveGameData before it shows the end panel. Score, multiplier, chain
 * and the sound and music flags are static, so other classes read them directly and their values
 * outlive any one instance. With the steam flag set, records also go to Steam stats, and
 * StoreStats commits each batch of writes.
 */
using UnityEngine;
using System.Collections;
using Steamworks;

public class GameManager : MonoBehaviour {

	// Singleton Initialization
	private static GameManager _instance;
	/// <summary>
	/// Looks the instance up in the scene on first use and caches it; it is null when the scene has
	/// no GameManager.
	/// </summary>
	public static GameManager Instance
	{
		get
		{
			if(_instance == null)
				_instance = GameObject.FindObjectOfType(typeof(GameManager)) as GameManager;
			return _instance;
		}
	}

	// Public Variables
	public static string playerName = "DEFAULT";
	public bool useMacResolutions;
	public bool demo = false;
	public bool steam = false;
	public bool publish = false;
	public bool hideCursor = true;
	public Difficulty difficulty = Difficulty.practice;
	public string leaderboardIdA;
	public string leaderboardIdB;
	public string leaderboardIdC;
	public static CSteamID playerSteamID;
	public Transform player;

	// Miscellaneous
	public int multiplierOverride;
	public static VelociboxPlane currentPlane = VelociboxPlane.ground;
	/// <summary>
	/// Ticks left in the current score chain, counted down by CountScore every 0.1 s; any negative
	/// value means no chain is open.
	/// </summary>
	public static int scoreChainTime = -1;
	public static int scoreChain = 1;
	public static int score = 0;
	/// <summary>
	/// Points still to be paid out one tick at a time by CountScore; AddScore adds 15 per hit,
	/// capped at 60.
	/// </summary>
	private int scorePool = 0;
	private bool didAchieveScoreChainTwo = false;
	public static int multiplier = 1;
	/// <summary>
	/// Progress toward the next multiplier, compared with MultiplierMeter.NextRequiredMeter and
	/// reset to 0 on each level-up.
	/// </summary>
	public static float multiplierMeter = 0;
	public static float runTime = 0;
	public static int cubesCollectedThisSession = 0;
	public static bool soundOn = true;
	public static bool musicOn = true;
	public static bool basicMusicBegan = false;
	public static bool superMusicBegan = false;
	public static bool pointScoringEnabled = true;
	public static bool meterScoringEnabled = true;
	public static bool didAchieveHighestScoreThisRound;
	public static bool didAchieveHighestMultiplierThisRound;
	
	// Game State
	GameState gameState = GameState.gameStopped;

	// Audio
	bool collisionSfxEnabled = true;
	
	// Delegates + Events
	public delegate void LevelMaterialSwapHandler(int materialID);
	/// <summary>
	/// Raised with a material index equal to the multiplier minus one, so 0 at the start of a
	/// round.
	/// </summary>
	public static event LevelMaterialSwapHandler OnMaterialSwap;
	public delegate void MultiplierChangeHandler();
	public static event MultiplierChangeHandler OnMultiplierChange;

	// Steam Achievements
	private bool announcedNewHighScore = false;
	private int currentHighScore = 0;
	/// <summary>
	/// Level 9 survival counter: it becomes 1 when multiplier 9 is reached and gains 1 each second
	/// from InvokeRepeating. SaveGameData writes it to Steam and clears it.
	/// </summary>
	private int timeSurvivedInLevel9 = 0;

	// Loading Cursor
	void Start () {



		Application.targetFrameRate = 60;
		// Started by name, so it runs for the object's whole life and reads keypad input every
		// frame.
		StartCoroutine("Debugger");

		// Uploads wait for a name other than "DEFAULT": the Steam name, or one made once and kept.
		if (steam == true) {
			playerName = SteamFriends.GetPersonaName();
			playerSteamID = SteamUser.GetSteamID();
		} else {
			if (!PlayerPrefs.HasKey("PlayerName")) {
				// The generated name is stored once, so later launches reuse it.
				PlayerPrefs.SetString("PlayerName", KeyGen.GenAlphabets() + KeyGen.GenAlphabets() + KeyGen.GenAlphabets() + KeyGen.GenNumbers());
			}
			playerName = PlayerPrefs.GetString("PlayerName");
		}

		if (hideCursor == true)
		{
			Screen.showCursor = false;
		}
	}

	void Update () {
	}
	
	// Save Game Data
	public void SaveGameData () {
		
		// Highest Score & Multiplier
		int highestScore = 0;
		int highestMultiplier = 0;
		
		// Reads the stored bests for the current difficulty. Practice always uses PlayerPrefs,
		// while basic and super use Steam stats when the steam flag is set. A difficulty with no
		// case here keeps both bests at 0.
		switch (difficulty) {
			case Difficulty.practice:
				highestScore = PlayerPrefs.GetInt("HighestPracticeScore");
				highestMultiplier = PlayerPrefs.GetInt("HighestPracticeMultiplier");
				break;
			case Difficulty.basic:
				if (steam == true) {
					SteamUserStats.GetStat("HighestBasicScore", out highestScore);
					SteamUserStats.GetStat("HighestBasicMultiplier", out highestMultiplier);
				} else {
					highestScore = PlayerPrefs.GetInt("HighestBasicScore");
					highestMultiplier = PlayerPrefs.GetInt("HighestBasicMultiplier");
				}
				break;
			case Difficulty.super:
				if (steam == true) {
					SteamUserStats.GetStat("HighestSuperScore", out highestScore);
					SteamUserStats.GetStat("HighestSuperMultiplier", out highestMultiplier);
				} else {
					highestScore = PlayerPrefs.GetInt("HighestSuperScore");
					highestMultiplier = PlayerPrefs.GetInt("HighestSuperMultiplier");
				}
				break;
		}
		
		// A new best is always written to PlayerPrefs and, with the steam flag, also to the Steam
		// stat of the same name. The round flag stays true until InitializeGameVariables clears
		// it.
		if (score > highestScore) {
			switch (difficulty) {
			case Difficulty.practice:
				PlayerPrefs.SetInt("HighestPracticeScore", score);
				if (steam == true)
				{
					SteamUserStats.SetStat("HighestPracticeScore", score);
				}
				break;
			case Difficulty.basic:
				PlayerPrefs.SetInt("HighestBasicScore", score);
				if (steam == true) {
					SteamUserStats.SetStat("HighestBasicScore", score);
				}
				break;
			case Difficulty.super:
				PlayerPrefs.SetInt("HighestSuperScore", score);
				if (steam == true) {
					SteamUserStats.SetStat("HighestSuperScore", score);
				}
				break;
			}
			didAchieveHighestScoreThisRound = true;
		}
		
		if (multiplier > highestMultiplier) {
			switch (difficulty) {
			case Difficulty.practice:
				PlayerPrefs.SetInt("HighestPracticeMultiplier", multiplier);
				if (steam == true) {
					SteamUserStats.SetStat("HighestPracticeMultiplier", multiplier);
				}
				break;
			case Difficulty.basic:
				PlayerPrefs.SetInt("HighestBasicMultiplier", multiplier);
				if (steam == true) {
					SteamUserStats.SetStat("HighestBasicMultiplier", multiplier);
				}
				break;
			case Difficulty.super:
				PlayerPrefs.SetInt("HighestSuperMultiplier", multiplier);
				if (steam == true) {
					SteamUserStats.SetStat("HighestSuperMultiplier", multiplier);
				}
				break;
			}
			didAchieveHighestMultiplierThisRound = true;
		}
		
		// Total Time
		StopCoroutine("CountTime");
		
		PlayerPrefs.SetFloat("TotalPlayTime", (PlayerPrefs.GetFloat("TotalPlayTime") + runTime));
		if (steam == true) {
			// Each Steam total is read back into SteamAllStats and written as that value plus this
			// round's amount. The PlayerPrefs totals are summed the same way but kept separately.
			SteamUserStats.GetStat("TotalPlayTime", out SteamAllStats.Instance.TotalPlayTime);
			SteamUserStats.SetStat("TotalPlayTime", SteamAllStats.Instance.TotalPlayTime + runTime);
		}
		// Cleared so a second save before the next round adds no time again.
		runTime = 0;
		
		// Total Sessions
		PlayerPrefs.SetInt("TotalSessions", (PlayerPrefs.GetInt("TotalSessions") + 1));
		if (steam == true) {
			SteamUserStats.GetStat("TotalSessions", out SteamAllStats.Instance.TotalSessions);
			SteamUserStats.SetStat("TotalSessions", (SteamAllStats.Instance.TotalSessions + 1));
		}

		// Total Cubes Collected
		PlayerPrefs.SetInt("CubesCollected", (PlayerPrefs.GetInt("CubesCollected") + cubesCollectedThisSession));
		if (steam == true) {
			SteamUserStats.GetStat("CubesCollected", out SteamAllStats.Instance.CubesCollected);
			SteamUserStats.SetStat("CubesCollected", (SteamAllStats.Instance.CubesCollected + cubesCollectedThisSession));
		}
		

		if (steam == true) {
			if (timeSurvivedInLevel9 > 0) {
				// Stops the once-per-second counter before its value is saved. The Steam stat
				// keeps only the longest survival, so a shorter run leaves it unchanged.
				CancelInvoke("CountSurvivedTime");
				
				int currentSurvivalTime = 0;
				
				if (difficulty == Difficulty.basic) {
					SteamUserStats.GetStat("SurviveLevel9", out currentSurvivalTime);
					if (timeSurvivedInLevel9 > currentSurvivalTime) {
						SteamUserStats.SetStat("SurviveLevel9", timeSurvivedInLevel9);
					}
				} else if (difficulty == Difficulty.super) {
					SteamUserStats.GetStat("SurviveSuperLevel9", out currentSurvivalTime);
					if (timeSurvivedInLevel9 > currentSurvivalTime) {
						SteamUserStats.SetStat("SurviveSuperLevel9", timeSurvivedInLevel9);
					}
				}
				timeSurvivedInLevel9 = 0;
			}
			
		}
		
		// Cleared only after both the PlayerPrefs and the Steam totals have used it.
		cubesCollectedThisSession = 0;
		
		// With Steam, only basic and super scores go to a leaderboard; without it, the score of
		// every difficulty goes to ScoreoidManager.
		if (playerName != "DEFAULT") {
		
			if (Instance.steam == true) {
				
				if (difficulty == Difficulty.basic) {
					SteamLeaderboardManager.Instance.SaveScore(score, "HighestBasicScore");
				} else if (difficulty == Difficulty.super) {
					SteamLeaderboardManager.Instance.SaveScore(score, "HighestSuperScore");
				}
			} else {
				ScoreoidManager.Instance.SaveScore(score);
			}
		
		}
		
		if (Instance.steam == true) {
			// Commits every Steam stat set above in one call.
			SteamUserStats.StoreStats();
		}
	}
	
	// Start Game
	public void StartGame() {
		
		// Resetting comes first so the speed set below uses the fresh multiplier, which is 1 or
		// multiplierOverride.
		InitializeGameVariables();

		cubesCollectedThisSession = 0;

		FOVManager.Instance.StartWarpSpeed();

		LevelManager.Instance.SetSpeedsBasedOnMultiplierLevel(multiplier);
		
		// Camera Shake
		Thinksquirrel.Utilities.CameraShake.ShakeAll();
		
		// Start Hud Coroutines
		StartCoroutine("CountTime");
		StartCoroutine("DepleteMultiplierMeter");
		StartCoroutine("CountScore");
		
		// Start Game Sequence
		PlaneDissolver.Instance.StopAllCoroutines();
		PlaneDissolver.Instance.StartCoroutine("DissolveInAll");
		HudManager.Instance.ShowGameHudPanel();
		BlockPatternManager.Instance.SpawnBlockPatternFromPool(true);
		MasterAudio.PlaySoundAndForget("Begin");
		
		// Music
		if (difficulty == Difficulty.practice) {
			if (basicMusicBegan == false) {
				MasterAudio.TriggerPlaylistClip("PlaylistController_TranceRoute","TranceRouteLooped");
				basicMusicBegan = true;
			} else {
				MasterAudio.ResumePlaylist("PlaylistController_TranceRoute");
			}
		}
		
		if (difficulty == Difficulty.basic) {
			if (basicMusicBegan == false) {
				MasterAudio.TriggerPlaylistClip("PlaylistController_TranceRoute","TranceRouteLooped");
				basicMusicBegan = true;
			} else {
				MasterAudio.ResumePlaylist("PlaylistController_TranceRoute");
			}
		} else if (difficulty == Difficulty.super) {
			if (superMusicBegan == false) {
				MasterAudio.TriggerPlaylistClip("PlaylistController_Temptation", "TemptationLooped");
				superMusicBegan = true;
			} else {
				MasterAudio.ResumePlaylist("PlaylistController_Temptation");
			}
		}

		// Play Game Count
		if (steam == true && meterScoringEnabled == true) {
			if (difficulty == Difficulty.basic) {
				int currentCounter = 0;
				SteamUserStats.GetStat("Achievement1", out currentCounter);
				SteamUserStats.SetStat("Achievement1", currentCounter + 1);
				SteamUserStats.StoreStats();
			} else if (difficulty == Difficulty.super) {
				int currentCounter = 0;
				SteamUserStats.GetStat("SuperAchievement1", out currentCounter);
				SteamUserStats.SetStat("SuperAchievement1", currentCounter + 1);
				SteamUserStats.StoreStats();
			}
		}
	}
	
	// Stop Game
	public void StopGame() {
		
		// Game State
		gameState = GameState.gameStopped;
		
		// Save Data
		SaveGameData();
		
		// Reset Score Chain
		scoreChain = 1;

		// Spawn Stuff
		BlockPatternManager.Instance.DespawnAllBlockPatterns();
		
		// Camera Shake
		Thinksquirrel.Utilities.CameraShake.ShakeAll();
		
		// Speeds
		LevelManager.Instance.SetMenuSpeed();
		
		// Stop Coroutines
		StopCoroutine("CountTime");
		StopCoroutine("DepleteMultiplierMeter");
		StopCoroutine("CountScore");
		
		// Warp Speed
		FOVManager.Instance.StartWarpSpeed();
		
		// Game Mode
		FishEyeController.Instance.InterpolateFishEye(true);
		currentPlane = VelociboxPlane.ground;
		
		// Sfx
		if (collisionSfxEnabled == true) {
			// Cleared so the crash sounds play once per round; InitializeGameVariables sets it
			// back.
			collisionSfxEnabled = false;
			MasterAudio.PlaySoundAndForget("CubeSlam");
			MasterAudio.PlaySoundAndForget("Disintegrate");
			MasterAudio.PlaySoundAndForget("Distortion");
		}
		
		// Music Pause
		if (difficulty == Difficulty.practice) {
			MasterAudio.PausePlaylist("PlaylistController_TranceRoute");
		}
		
		if (difficulty == Difficulty.basic) {
			MasterAudio.PausePlaylist("PlaylistController_TranceRoute");
		}
		
		if (difficulty == Difficulty.super) {
			MasterAudio.PausePlaylist("PlaylistController_Temptation");
		}
		
		// Show HUD
		if (multiplier == 9 && PlayerPrefs.GetInt("SuperUnlocked") == 0) {
			SuperUnlockManager.Instance.ShowSuperUnlocked();
		} else if (multiplier == 9 && difficulty == Difficulty.super && PlayerPrefs.GetInt("GameWon") == 0) {
			PlayerMeshSwapper.Instance.ShowNormalMesh();
			EndGameManager.Instance.StartEndGame();
		} else if (multiplier == 9 && difficulty == Difficulty.super) {
			PlayerMeshSwapper.Instance.ShowNormalMesh();
			HudManager.Instance.ShowGameOverPanel();
		} else {
			HudManager.Instance.ShowGameOverPanel();
		}
	}
	
	// Initialize Game Variables
	public void InitializeGameVariables() {
		
		// Game State
		gameState = GameState.gameRunning;
		
		// Score, Multiplier, and Meter
		score = 0;
		scorePool = 0;
		scoreChain = 1;
		scoreChainTime = -1;
		didAchieveScoreChainTwo = false;
		
		multiplier = 1;
		// A positive multiplierOverride starts the round at that multiplier; 0 or less keeps 1.
		if (multiplierOverride > 0) {
			multiplier = multiplierOverride;
		}

		multiplierMeter = 0;
		// As in SaveGameData: practice reads PlayerPrefs, and a difficulty with no stored best has 0.
		currentHighScore = 0;
		if (difficulty == Difficulty.practice) {
			currentHighScore = PlayerPrefs.GetInt("HighestPracticeScore");
		} else if (Instance.steam) {
			if (Instance.difficulty == Difficulty.basic) {
				SteamUserStats.GetStat("HighestBasicScore", out currentHighScore);
			} else if (Instance.difficulty == Difficulty.super) {
				SteamUserStats.GetStat("HighestSuperScore", out currentHighScore);
			}
		} else {
			if (difficulty == Difficulty.basic) {
				currentHighScore = PlayerPrefs.GetInt("HighestBasicScore");
			} else if (difficulty == Difficulty.super) {
				currentHighScore = PlayerPrefs.GetInt("HighestSuperScore");
			}
		}
		didAchieveHighestScoreThisRound = false;
		didAchieveHighestMultiplierThisRound = false;
		announcedNewHighScore = false;
		
		PlayerMeshSwapper.Instance.ShowNormalMesh();
		
		// Invoking these events throws when nothing has subscribed, so their listeners must be
		// registered before a round starts.
		OnMultiplierChange();
		OnMaterialSwap(0);
		
		FogColourChanger.Instance.SetFogColour(0);
		
		MaxFeedbackController.Instance.DisableMaxFeedback();
		
		currentPlane = VelociboxPlane.ground;
		
		// FishEye
		FishEyeController.Instance.InterpolateFishEye(false);
		
		// Sfx
		collisionSfxEnabled = true;
	}

	// Add to Multiplier Meter
	public void AddMultiplierMeter(int addAmount) {
		
		// Pickups count only while a round runs; StopGame switches the state off first.
		if (gameState == GameState.gameRunning) {
			
			// The cube counter moves only together with the meter, so with meter scoring off
			// neither changes.
			if (meterScoringEnabled == true) {
				multiplierMeter = multiplierMeter + addAmount;
				cubesCollectedThisSession++;
			}
			
			if (multiplier < 9) {
				// Example for basic: at multiplier 1 the threshold is 6.0. Three pickups of 2
				// reach 6, which raises the multiplier to 2, zeroes the meter and sets fog and
				// material index 1.
				if (multiplierMeter >= MultiplierMeter.NextRequiredMeter(multiplier)) {
					
					// Multiplier
					multiplier++;
					multiplierMeter = 0;
					
					// Start Sequence
					PlaneDissolver.Instance.StopAllCoroutines();
					PlaneDissolver.Instance.StartCoroutine("DissolveInAll");
					BlockPatternManager.Instance.DespawnAllBlockPatterns();
					BlockPatternManager.Instance.SpawnBlockPatternFromPool(true);
					LevelManager.Instance.SetSpeedsBasedOnMultiplierLevel(multiplier);
					FOVManager.Instance.StartWarpSpeed();
					
					FogColourChanger.Instance.SetFogColour(multiplier - 1);
					
					OnMultiplierChange();
					
					// Check Super Mesh Display
					if (difficulty == Difficulty.super && multiplier == 9) {
						PlayerMeshSwapper.Instance.ShowUltraMesh();
					}
					
					OnMaterialSwap(multiplier - 1);
					MasterAudio.PlaySoundAndForget("CubeSlam");
					Thinksquirrel.Utilities.CameraShake.ShakeAll();
					AchievementPromptManager.Instance.ShowAchievementPrompt(multiplier);

					// Achievements
					if (difficulty == Difficulty.basic) {
						if (steam == true) {
							if (multiplier != 1) {
								int currentCounter = 0;
								SteamUserStats.GetStat("Achievement" + multiplier.ToString(), out currentCounter);
								SteamUserStats.SetStat("Achievement" + multiplier.ToString(), currentCounter + 1);
								SteamUserStats.StoreStats();
							}
						} else {
							PlayerPrefs.SetInt("Achievement" + multiplier.ToString(), 1);
						}
					}
					if (difficulty == Difficulty.super) {
						if (steam == true) {
							if (multiplier != 1) {
								int currentCounter = 0;
								SteamUserStats.GetStat("SuperAchievement" + multiplier.ToString(), out currentCounter);
								SteamUserStats.SetStat("SuperAchievement" + multiplier.ToString(), currentCounter + 1);
								SteamUserStats.StoreStats();
							}
						} else {
							PlayerPrefs.SetInt("SuperAchievement1", 1);
							PlayerPrefs.SetInt("SuperAchievement" + multiplier.ToString(), 1);
						}
					}


					// Starts the one-second survival counter at the moment multiplier 9 is
					// reached; SaveGameData cancels it.
					if (steam == true && multiplier == 9) {
						InvokeRepeating("CountSurvivedTime", 0.1f, 1);
						timeSurvivedInLevel9++;
					}
					
					// In the demo, reaching multiplier 4 stops the player and then the round.
					if (demo == true && multiplier >= 4) {
						PlayerBlockInteractionModel.Instance.StopPlayerRun();
						StopGame();
						DemoGameOverMessage.Instance.SetGameOverMessage("END OF DEMO");
					}
				} else {
					// A pickup that doesn't level up plays the multiplier sound with a third
					// argument that rises with the chain: 1.0 at chain 1, 1.08 at chain 4 and 1.15
					// from chain 6 on.
					if (scoreChain == 1) {
						MasterAudio.PlaySoundAndForget("Multiplier", 1f, 1f);
					} else if (scoreChain == 2) {
						MasterAudio.PlaySoundAndForget("Multiplier", 1f, 1.02f);
					} else if (scoreChain == 3) {
						MasterAudio.PlaySoundAndForget("Multiplier", 1f, 1.04f);
					} else if (scoreChain == 4) {
						MasterAudio.PlaySoundAndForget("Multiplier", 1f, 1.08f);
					} else if (scoreChain == 5) {
						MasterAudio.PlaySoundAndForget("Multiplier", 1f, 1.12f);
					} else if (scoreChain >= 6) {
						MasterAudio.PlaySoundAndForget("Multiplier", 1f, 1.15f);
					}
				}
				
			} else {
				// At multiplier 9 the meter still fills but no level-up follows; each pickup plays
				// three sounds instead.
				MasterAudio.PlaySoundAndForget("Multiplier");
				MasterAudio.PlaySoundAndForget("CubeSlam");
				MasterAudio.PlaySoundAndForget("Distortion");
			}
		}
	}
	
	// Count Survived Time
	void CountSurvivedTime() {
		timeSurvivedInLevel9++;
	}
	
	// Deplete Multiplier Meter
	IEnumerator DepleteMultiplierMeter() {
		for(;;) {
			yield return null;
		}
	}
	
	// Count Score
	public void AddScore() {
		if (pointScoringEnabled == true) {
			// Each hit is worth 100 times the multiplier, so at multiplier 3 it adds 300 at once,
			// before the pool pays out its extra points.
			int scoreAddAmount = (100 * multiplier);
			
			score = score + scoreAddAmount;
			
			// The first hit after a reset finds the timer negative and leaves the chain at 1; each
			// further hit inside the window lengthens the chain by one.
			if (scoreChainTime >= 0) {
				scoreChain++;
			}
			
			if (scoreChain > 1) {
				didAchieveScoreChainTwo = true;
			}
			
			// Each hit adds 15 pool ticks, up to 60, and resets the window to 30 ticks, which is 3
			// seconds at CountScore's 0.1 s step.
			scorePool = Mathf.Clamp(scorePool + 15, 0, 60);
			scoreChainTime = 30;
		}
	}

	// Count Score to Update HUD
	public IEnumerator CountScore() {
		for(;;) {
			if (scorePool > 0) {
				
				int scoreChainBonus = 1;
				// The payout per tick grows with the pool. With chain 3, a pool of 45 adds 3 × 10
				// = 30, a pool of 25 adds 6, and a pool of 20 or less adds 3. The chain counts at
				// most 10.
				if (scorePool > 40) {
					scoreChainBonus = 10;
				} else if (scorePool > 20) {
					scoreChainBonus = 2;
				} else {
					scoreChainBonus = 1;
				}
				score = score + (Mathf.Clamp(scoreChain, 0, 10) * scoreChainBonus);
				
				scorePool--;
			}
			
			// When the window runs out, the chain and the pool reset, and the power-down sound
			// plays only if the chain reached 2. Otherwise the timer keeps counting down, below -1
			// too, which still reads as no open chain.
			if (scoreChainTime == 0) {
				if (didAchieveScoreChainTwo == true) {
					MasterAudio.PlaySoundAndForget("PowerDown");
				}
				didAchieveScoreChainTwo = false;
				scorePool = 0;
				scoreChain = 1;
				scoreChainTime = -1;
			} else {
				scoreChainTime--;
			}
			
			// Announces one new best per round, and none when the stored best is 0.
			if (score > currentHighScore && currentHighScore != 0 && announcedNewHighScore == false) {
				announcedNewHighScore = true;
				MasterAudio.PlaySoundAndForget("New HighScore Achieved");
			}
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	// Count Time
	IEnumerator CountTime() {
		// Reset on each start so the time covers only the current round.
		runTime = 0;
		for(;;) {
			runTime += Time.deltaTime;
			yield return null;
		}
	}
	
	IEnumerator Debugger() {
		for(;;) {
			
			// Keypad 0 deletes all PlayerPrefs, including the generated player name and every
			// stored best.
			if (Input.GetKeyDown(KeyCode.Keypad0)) {
				PlayerPrefs.DeleteAll();
				Debug.Log("Player Data Deleted");
			}
			
			if (Input.GetKeyDown(KeyCode.Keypad1)) {
				FOVManager.Instance.StartWarpSpeed();
			}
			
			if (Input.GetKeyDown(KeyCode.Keypad2)) {
				SuperUnlockManager.Instance.ShowSuperUnlocked();
			}
			
			if (Input.GetKeyDown(KeyCode.Keypad7)) {
				// Keypad 7 toggles anti-aliasing between 2 and 0.
				if (QualitySettings.antiAliasing == 2) {
					QualitySettings.antiAliasing = 0;
				} else {
					QualitySettings.antiAliasing = 2;
				}
				MasterAudio.PlaySoundAndForget("Secret");
			}
			
			if (Input.GetKeyDown(KeyCode.Keypad9)) {
				// Keypad 9 cycles basic, super and ultra; practice has no branch and stays
				// unchanged.
				if (difficulty == Difficulty.basic) {
					difficulty = Difficulty.super;
				} else if (difficulty == Difficulty.super) {
					difficulty = Difficulty.ultra;
				} else if (difficulty == Difficulty.ultra) {
					difficulty = Difficulty.basic;
				}
				
				DifficultyColorManager.Instance.ExternallyTriggerDifficultyColorSwap(difficulty);
				
				MasterAudio.PlaySoundAndForget("Secret");
			}
			yield return null;
		}
	}
	
}
