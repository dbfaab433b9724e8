/*
 * Shows the statistics panel. It fills the labels from Steam user stats or from PlayerPrefs,
 * depending on GameManager.Instance.steam, then fades the panel in. Once the panel is fully
 * visible, a loop waits for a confirm or back input, then hides the panel and shows the main
 * title. Highscore and top multiplier come from the current difficulty; the totals for sessions,
 * cubes and play time are shared across difficulties.
 */
using System;
using UnityEngine;
using System.Collections;

public class StatisticsManager : MonoBehaviour
{
    #region Variables & References
        public TweenAlpha tweenAlpha;
        public UIPanel uiPanel;
        public MenuNavigation menuNavigation;
        
        public UILabel highscoreLabel;
        public UILabel topMultiplierLabel;
        public UILabel totalPlaytimeLabel;
        public UILabel totalSessionsLabel;
        public UILabel averageSessionLabel;
        public UILabel cubesCollectedLabel;
    #endregion
        
    #region Private Variables
        /// <summary>
        /// Filled by a scene search on the first Instance read and kept after that; it stays null
        /// while no StatisticsManager exists, so each read searches again.
        /// </summary>
        private static StatisticsManager _instance;
    #endregion

    #region Delegates
        public delegate void NavigationMenuHandler(NavigationMenu navigationMenu);
    #endregion

    #region Events
        /// <summary>
        /// Raised by ActivateNavigations with NavigationMenu.settingsMenu while the panel is
        /// visible.
        /// </summary>
        public static event NavigationMenuHandler ActivateNavigationMenu;
    #endregion

    #region Properties
        public static StatisticsManager Instance
        {
            get
            {
                if(_instance == null)
                {
                    _instance = GameObject.FindObjectOfType(typeof(StatisticsManager)) as StatisticsManager;
                }
                return _instance;
            }
        }
    #endregion
        
    #region Methods 
        public void ShowStatistics()
        {
            // The labels are filled before the fade starts, so the panel fades in already showing
            // current values.
            UpdateStatistics();
            tweenAlpha.PlayForward();
        }
        
        public void HideThisPanel()
        {
            // An alpha of 0 means the panel is already hidden, so reversing the tween is skipped.
            if(uiPanel.alpha != 0)
            {
                tweenAlpha.PlayReverse();
            }
        }
        
        public void ActivateNavigations() // Enables the navigation controls for the parent menu.
        {
            if(uiPanel.alpha != 0)
            {
                ActivateNavigationMenu(NavigationMenu.settingsMenu);
            }
        }
        
        public void StartListeningForInputs()
        {
            // Listening starts only once the panel is fully opaque, so a call made while it is
            // still fading in starts nothing.
            if(GetComponent<UIPanel>().alpha == 1)
            {
                StartCoroutine("ListenForInputs");
            }
        }
        
        private IEnumerator ListenForInputs()
        {
            while(true)
            {
                // Return, keypad Enter, Escape and the gamepad Start, Jump and Back buttons all
                // close the panel the same way.
                if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("GamePadStart") || Input.GetButtonDown("GamePadJump") || Input.GetButtonDown("GamePadBack"))
                {
                    // The confirm sound, hiding the panel and showing the title all happen in the
                    // same frame.
                    MasterAudio.PlaySoundAndForget("Confirm");
                    HideThisPanel();
                    MainTitleManager.Instance.ShowTitle();
                    // Stopping by name from inside ends the loop at its next yield, so it does not
                    // run again in a later frame.
                    StopCoroutine("ListenForInputs");
                }
                yield return null;
            }
            
        }
        
        private void UpdateStatistics()
        {
            // Steam values are fetched into SteamAllStats first, because the label code below
            // reads those fields.
            if(GameManager.Instance.steam)
            {
                GetAndAssignSteamStats();
            }
            
            // Only basic and super have stored highscores; under any other difficulty, the
            // highscore and top multiplier labels keep their earlier text.
            switch(GameManager.Instance.difficulty)
            {
                case Difficulty.basic:
                    if(GameManager.Instance.steam)
                    {
                        highscoreLabel.text = SteamAllStats.Instance.HighestBasicScore.ToString();
                    }
                    else
                    {
                        // PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install shows
                        // 0.
                        highscoreLabel.text = PlayerPrefs.GetInt("HighestBasicScore").ToString();
                    }
                    break;
                case Difficulty.super:
                    if(GameManager.Instance.steam)
                    {
                        highscoreLabel.text = SteamAllStats.Instance.HighestSuperScore.ToString();
                    }
                    else
                    {
                        highscoreLabel.text = PlayerPrefs.GetInt("HighestSuperScore").ToString();
                    }
                    break;
            }
            
            switch(GameManager.Instance.difficulty)
            {
                case Difficulty.basic:
                    if(GameManager.Instance.steam)
                    {
                        topMultiplierLabel.text = SteamAllStats.Instance.HighestBasicMultiplier.ToString();
                    }
                    else
                    {
                        topMultiplierLabel.text = PlayerPrefs.GetInt("HighestBasicMultiplier").ToString();
                    }
                    break;
                case Difficulty.super:
                    if(GameManager.Instance.steam)
                    {
                       topMultiplierLabel.text = SteamAllStats.Instance.HighestSuperMultiplier.ToString();
                    }
                    else
                    {
                        topMultiplierLabel.text = PlayerPrefs.GetInt("HighestSuperMultiplier").ToString();
                    }
                    break;
            }
            
            if(GameManager.Instance.steam)
            {
                totalSessionsLabel.text = SteamAllStats.Instance.TotalSessions.ToString();
            }
            else
            {
                totalSessionsLabel.text = PlayerPrefs.GetInt("TotalSessions").ToString();
            }
            
            if(GameManager.Instance.steam)
            {
                cubesCollectedLabel.text = SteamAllStats.Instance.CubesCollected.ToString();
            }
            else
            {
                cubesCollectedLabel.text = PlayerPrefs.GetInt("CubesCollected").ToString();
            }
            
            if(GameManager.Instance.steam)
            {
                // A zero play time shows zeros, and a zero session count a zero average, instead of
                // dividing by zero sessions.
                if(SteamAllStats.Instance.TotalPlayTime > 0)
                {
                    totalPlaytimeLabel.text = ConvertSecondsToTimeFormat(SteamAllStats.Instance.TotalPlayTime);
                    // Example: 7200 seconds over 4 sessions gives 1800, shown as 00h:30m:00s.
                    averageSessionLabel.text = SteamAllStats.Instance.TotalSessions > 0 ? ConvertSecondsToTimeFormat(SteamAllStats.Instance.TotalPlayTime / SteamAllStats.Instance.TotalSessions) : "00:00:00";
                }
                else
                {
                    totalPlaytimeLabel.text = "00:00:00";
                    averageSessionLabel.text = "00:00:00";
                }
            }
            else
            {
                // Without a stored play time both labels show zeros; if TotalSessions is missing
                // but play time exists, the average shows zeros instead of dividing by zero.
                if(PlayerPrefs.HasKey("TotalPlayTime"))
                {
                    totalPlaytimeLabel.text = ConvertSecondsToTimeFormat(PlayerPrefs.GetFloat("TotalPlayTime"));
                    // Here the play time is read as a float, so the average keeps fractions until
                    // formatting drops them: 100 s over 3 sessions gives 33.3, shown as
                    // 00h:00m:33s.
                    averageSessionLabel.text = PlayerPrefs.GetInt("TotalSessions") > 0 ? ConvertSecondsToTimeFormat(PlayerPrefs.GetFloat("TotalPlayTime") / PlayerPrefs.GetInt("TotalSessions")) : "00:00:00";
                }
                else
                {
                    totalPlaytimeLabel.text = "00:00:00";
                    averageSessionLabel.text = "00:00:00";
                }
            }
        }
        
        private void GetAndAssignSteamStats()
        {
            // Only the current difficulty's score and multiplier are read; the shared totals below
            // are read on every call.
            if(GameManager.Instance.difficulty == Difficulty.basic)
            {
                // Each GetStat writes straight into a SteamAllStats field through out; its success
                // flag is only logged, and the labels read the fields whatever it returns.
                bool highestBasicScoreSuccess = Steamworks.SteamUserStats.GetStat("HighestBasicScore", out SteamAllStats.Instance.HighestBasicScore);
                Debugger.Instance.AddLog("Get HighestBasicScore - " + highestBasicScoreSuccess);
                
                bool highestBasicMultiplierSuccess = Steamworks.SteamUserStats.GetStat("HighestBasicMultiplier", out SteamAllStats.Instance.HighestBasicMultiplier);
                Debugger.Instance.AddLog("Get HighestBasicMultiplier - " + highestBasicMultiplierSuccess);
            }
            else if(GameManager.Instance.difficulty == Difficulty.super)
            {
                bool highestSuperScoreSuccess = Steamworks.SteamUserStats.GetStat("HighestSuperScore", out SteamAllStats.Instance.HighestSuperScore);
                Debugger.Instance.AddLog("Get HighestSuperScore - " + highestSuperScoreSuccess);
                
                bool highestSuperMultiplierSuccess = Steamworks.SteamUserStats.GetStat("HighestSuperMultiplier", out SteamAllStats.Instance.HighestSuperMultiplier);
                Debugger.Instance.AddLog("Get HighestSuperMultiplier - " + highestSuperMultiplierSuccess);
                
            }
            // These three totals back the sessions, cubes and play time labels for every
            // difficulty.
            bool totalSessionsSuccess = Steamworks.SteamUserStats.GetStat("TotalSessions", out SteamAllStats.Instance.TotalSessions);
            Debugger.Instance.AddLog("Get TotalSessions - " + totalSessionsSuccess);
            
            bool totalPlayTimeSuccess = Steamworks.SteamUserStats.GetStat("TotalPlayTime", out SteamAllStats.Instance.TotalPlayTime);
            Debugger.Instance.AddLog("Get TotalPlayTime - " + totalPlayTimeSuccess);
            
            bool totalCubesSuccess = Steamworks.SteamUserStats.GetStat("CubesCollected", out SteamAllStats.Instance.CubesCollected);
            Debugger.Instance.AddLog("Get CubesCollected - " + totalCubesSuccess);
        }
        
        /// <summary>
        /// Hours come from TotalHours truncated, so they run past 24 and widen past two digits:
        /// 3725 s gives 01h:02m:05s, and 360000 s gives 100h:00m:00s.
        /// </summary>
        private string ConvertSecondsToTimeFormat(float s)
        {
            // Fractions of a second are dropped from the text, since Seconds is the whole-second
            // component.
            TimeSpan timeSpan = TimeSpan.FromSeconds(s);
            string formattedTime = string.Format("{0:D2}h:{1:D2}m:{2:D2}s", (int)timeSpan.TotalHours, timeSpan.Minutes, timeSpan.Seconds);
            return formattedTime;
        }
    #endregion
}
