/*
 * Drives the game-over panel: ShowGameOver fills in the round's score, the best score for the
 * difficulty (from Steam stats or PlayerPrefs) and the multiplier, then starts the show animation.
 * Two coroutines let the player slide the content root between two pages 1620 units apart.
 * Navigation passes to the game-over menu through ActivateNavigationMenu only once both
 * achievement flags for the round are clear. CheckMultiplierAchievement and
 * CheckHighScoreAchievement clear those flags after playing their effects, and HideGameOver
 * re-arms the hand-off.
 */
using UnityEngine;
using System.Collections;

public class GameOverManager : MonoBehaviour {

	public UIPanel gameOverPanel;
	public Animation gameOverAnimation;
	public UILabel scoreLabel;
	public UILabel scoreBackgroundLabel;
	public UILabel highScoreLabel;
	public UILabel highScoreBackgroundLabel;
	public UILabel multiplierLabel;

	public Transform contentRoot;
	public Vector3 contentRootTargetPosition;
	public UISprite leftArrow;
	public UISprite rightArrow;
	public Transform multiplierAchievementEffect;
	public Transform multiplierBoxTransform;
	
	public delegate void NavigationMenuHandler (NavigationMenu navigationMenu);
	public static event NavigationMenuHandler ActivateNavigationMenu;
	private bool menuNavigationsEnabled;

	
	static GameOverManager _instance;
	public static GameOverManager Instance
	{
		get
		{
			// Found with FindObjectOfType on first use and cached after that.
			if(_instance == null) 
			{
				_instance = (GameOverManager)FindObjectOfType(typeof(GameOverManager));
			}
			return _instance;
		}
	}

	void OnEnable()
	{
		gameOverAnimation.Play("GameOverHidden");
	}

	#region MENU_NAVIGATION
	//---------------------------------- MENU_NAVIGATION --------------------------------------//

	private void ActivateNavigations()
	{
		// menuNavigationsEnabled keeps the event from firing twice before HideGameOver resets it.
		if( !GameManager.didAchieveHighestMultiplierThisRound && !GameManager.didAchieveHighestScoreThisRound && !menuNavigationsEnabled){

			menuNavigationsEnabled = true;
			ActivateNavigationMenu (NavigationMenu.gameOverMenu);
		}
	}

	void StartListeningForGameOverScoreMenuInputs()
	{
		StartCoroutine ("ListenForGameOverScoreMenuInputs");
	}

	IEnumerator ListenForGameOverScoreMenuInputs()
	{
		// Starts on the page at x = -1620, so at first only a left input has any effect.
		contentRootTargetPosition = new Vector3(-1620,0,0);
		while (true) {

			// A stick push past 0.1 counts like a key press and repeats every frame while held,
			// but the position check ignores it once the page has moved.
			if( Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetButtonDown("Left") || GamePadAnalogToDigital.horizontalAxisInputValue < -0.1f){
				if(contentRootTargetPosition.x == -1620){
					contentRootTargetPosition = Vector3.zero;
					leftArrow.alpha = 0.1f;
					rightArrow.alpha = .551f;
					StopCoroutine("InterpolateContentPage");
					StartCoroutine("InterpolateContentPage");
					MasterAudio.PlaySoundAndForget("SwipeLeft");
					// Yielding here stops a right input in the same frame from moving the page
					// straight back.
					yield return null;
					continue;
				}
			}
			
			if( Input.GetKeyDown(KeyCode.RightArrow) || Input.GetButtonDown("Right") || GamePadAnalogToDigital.horizontalAxisInputValue > 0.1f){
				if(contentRootTargetPosition.x == 0){
					contentRootTargetPosition = new Vector3(-1620,0,0);
					leftArrow.alpha = .551f;
					rightArrow.alpha = 0.1f;
					StopCoroutine("InterpolateContentPage");
					StartCoroutine("InterpolateContentPage");
					MasterAudio.PlaySoundAndForget("SwipeRight");
				}
			}
			
			yield return null;
		}
	}

	void StopListeningForGameOverScoreMenuInputs()
	{
		StopCoroutine("ListenForGameOverScoreMenuInputs");
	}

	IEnumerator InterpolateContentPage()
	{
		while (true) {
			
			// Each frame covers deltaTime * 10 of the remaining distance, about a sixth at 60 fps,
			// so the page slows as it nears the target; Unity's approximate Vector3 equality ends
			// the loop.
			contentRoot.localPosition = Vector3.Lerp(contentRoot.localPosition, contentRootTargetPosition, Time.deltaTime * 10);
			if (contentRoot.localPosition == contentRootTargetPosition) {
				StopCoroutine("InterpolateContentPage");
			}
			yield return null;
		}
	}
	#endregion

	public void ShowGameOver()
	{
		gameOverPanel.enabled = true;

		// Sampling the clip at time 0 first puts the panel in the clip's starting pose before
		// playback begins.
		gameOverAnimation.gameObject.SampleAnimation(gameOverAnimation.GetClip("ShowGameOver"), 0); // SAMPLE AT 0 FRAMES
        gameOverAnimation.Play("ShowGameOver");
		
		SetScoreLabels( scoreLabel, scoreBackgroundLabel, GameManager.score);

			if (GameManager.Instance.steam) {

			// Only basic and super difficulties load a best score; any other difficulty leaves the
			// high-score labels as they were.
			switch ( GameManager.Instance.difficulty){
					case Difficulty.basic:
					int highestBasicScore=0;
					Steamworks.SteamUserStats.GetStat("HighestBasicScore", out highestBasicScore);									                     
					                     SetScoreLabels(highScoreLabel, highScoreBackgroundLabel, highestBasicScore);
						break;
					case Difficulty.super:
					int highestSuperScore=0;
					Steamworks.SteamUserStats.GetStat("HighestSuperScore", out highestSuperScore);									                     
					SetScoreLabels(highScoreLabel, highScoreBackgroundLabel,highestSuperScore);
						break;
				}
			
			}else{
				
			switch ( GameManager.Instance.difficulty){
					case Difficulty.basic:
						SetScoreLabels(highScoreLabel, highScoreBackgroundLabel,  PlayerPrefs.GetInt("HighestBasicScore") );
						break;
					case Difficulty.super:
						SetScoreLabels(highScoreLabel, highScoreBackgroundLabel,  PlayerPrefs.GetInt("HighestSuperScore") );
						break;
				}
			}
				

		multiplierLabel.text = GameManager.multiplier.ToString();
	}

	public void HideGameOver()
	{
		gameOverAnimation.Play("HideGameOver");
		
		menuNavigationsEnabled = false;
	}

	public void SetScoreLabels(UILabel mainLabel, UILabel backgroundLabel, int value)
	{
		// Pads to at least four digits, so 42 becomes "0042" and 12345 stays "12345"; the
		// background label gets one "0" per character, giving "0000" and "00000".
		string formatedValue = "0";

		if (value < 10) {
			formatedValue = "000" + value.ToString();
		} else if (value < 100) {
			formatedValue = "00" + value.ToString();
		} else if (value < 1000) {
			formatedValue = "0" + value.ToString();
		}else if (value >= 1000) {
			formatedValue = value.ToString();
		}

		mainLabel.text = formatedValue;
		backgroundLabel.text = string.Empty;
		for (int i=0; i<formatedValue.Length; i++) {
			backgroundLabel.text += "0";
		}
	}

	private void CheckMultiplierAchievement()
	{
		if (GameManager.didAchieveHighestMultiplierThisRound) {
			// Clearing the flag plays the effect only once per round and lets ActivateNavigations
			// go ahead once the high-score flag is clear too.
			GameManager.didAchieveHighestMultiplierThisRound = false;

			MasterAudio.PlaySoundAndForget("Achievement1");

			// The effect is spawned from the "EffectsPool" pool at the multiplier box's position.
			PathologicalGames.PoolManager.Pools["EffectsPool"].Spawn(multiplierAchievementEffect, multiplierBoxTransform.position, multiplierAchievementEffect.rotation);
		}
	}

	private void CheckHighScoreAchievement()
	{
		if (GameManager.didAchieveHighestScoreThisRound) {
			GameManager.didAchieveHighestScoreThisRound = false;

			MasterAudio.PlaySoundAndForget("Achievement2");
			HighScoreBannerManager.Instance.ShowNewHighScore();
		}
	}
}
