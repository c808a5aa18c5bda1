/*
 * Runs one gameplay level. It picks the level from the session carried over from the menu or from
 * the inspector debug values, swaps in the right player, places it at the spawn point, enables
 * only that level's object and shows its instruction with time frozen. On timed levels a
 * one-second repeating timer counts LevelTime down and records a loss at zero, while LevelsScript
 * zeroes Objectives and calls OnLevelCheck for a win. OnLevelCheck plays the result sound, and two
 * seconds later OnLevelStatus shows the dialogue, saves progress, shows ads and freezes time.
 * Retry, next level and main menu all load through LevelStart after an eight-second loading bar.
 */
using GameAnalyticsSDK;
using Stores;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using VacuumShaders.TerrainToMesh.Examples;

/// <summary>
/// LevelsScript writes currentLevelMaxEnemies and Objectives directly and calls SetKillCount and
/// OnLevelCheck, so these public members are part of how a level finishes.
/// </summary>
public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// Cached by the Instance getter after its first scene search.
    /// </summary>
    private static LevelManager instance;
    public bool usingBusSelection;

    [Header("Main Player", order = 1)]
    public GameObject PlayerMain;

    [Header("Game Dialogues")]
    public Game_Dialogues Game_Elements;

    [Header("SFX Objects")]
    public SFX_Objects SFX_Elements;

    /// <summary>
    /// Levels is indexed by Current - 1, so level 1 is Levels[0], and its length is the number of
    /// the last level.
    /// </summary>
    [Header("Game Levels")]
    public Level_Data[] Levels;
    /// <summary>
    /// Read by SetEnemyGroup, which instantiates the first n entries in order.
    /// </summary>
    public GameObject[] EnemiesPrefab;

    public Transform[] CutSceneCamPos;
    public GameObject CutsceneCamera;
    public Camera FPSCamera;
    /// <summary>
    /// Running kill total, shown against currentLevelMaxEnemies by SetKillCount.
    /// </summary>
    public int Killedcount;

    public CanvasGroup[] canvases;
    /// <summary>
    /// One-based level number copied from GameManager in Awake; every Levels lookup subtracts one.
    /// </summary>
    private int Current;
    private bool isTimerEnabled;
    private GameObject player;
    /// <summary>
    /// Seconds left, loaded from the level data by ActivateLevel and decremented once a second by
    /// GameTimer.
    /// </summary>
    public float LevelTime;
    /// <summary>
    /// While above zero the level is unfinished; LevelsScript sets it to zero when the last enemy
    /// group is cleared, which stops the timer and makes OnLevelCheck take the win path.
    /// </summary>
    public int Objectives;

    public GameObject MainPlayer;
    public GameObject DiverPlayer;
    public GameObject FpsCotrols;
    public GameObject crossHire;

    public bl_MiniMap minimap;
    public Text killcountText;

    /// <summary>
    /// Sum of enemiesInGroup over all groups, written by LevelsScript.Start.
    /// </summary>
    public int currentLevelMaxEnemies;

    [Header("Debug Values")]
    [Range(1, 10)]
    public int StartLevel = 1;
    [Range(1, 5)]
    public int VehicalNo = 1;

    private string ins;
    private string ins1;
    private int count;
    public AudioSource typing;
    private bool hideins = false;
    /// <summary>
    /// Set while the pause menu is up so RetryLevel and MainMenu record the abandoned level as a
    /// failed progression.
    /// </summary>
    private bool ispause;

    public Image FillBar;
    private AudioSource[] allAudioSource;

    /// <summary>
    /// Static, so it keeps its value across scene reloads; once the first Start clears it, the
    /// SceneName advance in Start does not run again while the app stays open.
    /// </summary>
    public static bool isfromStart = true;

    // Singelton Instance
    public static LevelManager Instance
    {
        // Unity's overloaded null check treats a destroyed manager from an unloaded scene as null,
        // so after a reload the getter finds the new scene's manager.
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<LevelManager>();
            }
            return instance;
        }

    }

    // Use this for initialization
    private void Awake()
    {
        // Any large banner still showing from the previous scene is hidden when the level loads.
        AdmobBigBannerAd.Instance.hideBigBanner();
        // Carry on data transfer from start scene
        if (GameManager.Instance.SessionStatus != 1)
        {
            // Without a session carried over from the menu, the inspector debug values choose the
            // level and vehicle. VehicalNo and vehcileNumber are both one-based.
            GameManager.Instance.CurrentLevel = StartLevel;
            BusSelection.vehcileNumber = VehicalNo;
        }
        Current = GameManager.Instance.CurrentLevel;

        // Level 1 keeps the players as the scene sets them up; later levels swap the diver for the
        // main first-person player, turn on its controls and crosshair, and point the minimap at
        // its FPSPlayer child.
        if (GameManager.Instance.CurrentLevel > 1)
        {
            DiverPlayer.SetActive(false);
            MainPlayer.SetActive(true);
            FpsCotrols.SetActive(true);
            minimap.m_Target = MainPlayer.GetComponentInChildren<FPSPlayer>().gameObject;
            crossHire.SetActive(true);
        }
    }

    private void Start()
    {
        // Clearing GameStatus removes a "Loose" left from an earlier attempt, which would
        // otherwise stop GameTimer from counting and make OnLevelStatus report a failure.
        GameManager.Instance.GameStatus = null;
        GameManager.Instance.gameover = false;
        GameManager.Instance.isLevelWinOrLose = false;

        if (Levels[Current - 1].isTimeBased)
        {
            isTimerEnabled = true;
        }
        else
        {
            isTimerEnabled = false;
        }

        if (isfromStart)
        {
            isfromStart = false;

            // Advances the menu dialogue state: None and GunSelection go to LevelSelection,
            // LevelSelection goes to CharactorSelection, CharactorSelection goes to GunSelection,
            // and any other value stays as it is.
            switch (GameManager.Instance.SceneName)
            {
                case DailougeON.None:
                    GameManager.Instance.SceneName = DailougeON.LevelSelection;
                    break;

                case DailougeON.LevelSelection:
                    GameManager.Instance.SceneName = DailougeON.CharactorSelection;
                    break;

                case DailougeON.GunSelection:
                    GameManager.Instance.SceneName = DailougeON.LevelSelection;
                    break;

                case DailougeON.CharactorSelection:
                    GameManager.Instance.SceneName = DailougeON.GunSelection;
                    break;
            }
        }

        // Each step reads Current, and ActivateLevel loads LevelTime and Objectives before
        // GameTimer is scheduled; ShowInstruction then holds time at zero until HideInstruction.
        SpawnPlayer();
        ActivateLevel();
        ShowInstruction();
        if (isTimerEnabled)
        {
            // Calls GameTimer once a second until CancelInvoke in OnLevelStatus stops it.
            InvokeRepeating("GameTimer", 0, 1f);
        }

        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "GamePlay", "Level" + Current);
    }

    public void SetKillCount(int increment)
    {
        // Adds the increment and redraws the counter; with 3 kills and currentLevelMaxEnemies 10
        // the text reads "3/10", and a zero increment only refreshes the text.
        Killedcount += increment;
        killcountText.text = Killedcount + "/" + currentLevelMaxEnemies;
    }

    // Update is called once per frame
    private void Update()
    {
        if (Application.platform == RuntimePlatform.Android && ControlFreak2.CF2Input.GetKey(KeyCode.Escape))
        {
        }
    }

    private void SpawnPlayer()
    {
        if (usingBusSelection)
        {
            for (int i = 0; i < PlayerMain.transform.childCount; i++)
            {
            }
            Debug.Log(BusSelection.vehcileNumber);
            // Moves and turns PlayerMain to match the spawn point of Levels[Current - 1].
            PlayerMain.transform.position = Levels[Current - 1].SpawnPoint.position;
            PlayerMain.transform.rotation = Levels[Current - 1].SpawnPoint.rotation;
        }
        else
        {
            PlayerMain.transform.position = Levels[Current - 1].SpawnPoint.position;
            PlayerMain.transform.rotation = Levels[Current - 1].SpawnPoint.rotation;
        }
    }

    private void ActivateLevel()
    {
        // Disable All levels at the start
        for (int i = 0; i < Levels.Length; i++)
        {
            Levels[i].LevelObject.SetActive(false);
        }

        // Activate Current Level and level Objectives
        Levels[Current - 1].LevelObject.SetActive(true);
        // The objective count and time limit are copied out of Levels so GameTimer and
        // LevelsScript can change them without altering the level data.
        Objectives = Levels[Current - 1].Objective;
        LevelTime = Levels[Current - 1].LevelTime;
    }

    public void ShowInstruction()
    {
        Game_Elements.InstructionText.text = Levels[Current - 1].Instruction;
        Game_Elements.Instruction_Panel.SetActive(true);
        // A time scale of 0 stops gameplay and scaled timers while the instruction panel is up.
        Time.timeScale = 0;
    }

    IEnumerator waitforText()
    {
        yield return new WaitForSeconds(0.1f);
        ins1 = ins1 + ins[count];
        typing.Play();
        Game_Elements.InstructionText.text = ins1;
        count++;
        if (count < ins.Length && !hideins)
        {
            StartCoroutine(waitforText());
        }
    }

    public void HideInstruction()
    {
        hideins = true;
        // Restores the audio listener and the time scale that ShowInstruction or PauseGame
        // stopped, then hides the panel.
        AudioListener.pause = false;
        Time.timeScale = 1;
        Game_Elements.Instruction_Panel.SetActive(false);
    }

    private void GameTimer()
    {
        // The clock runs only while the level is live: not lost and objectives left; once
        // Objectives reaches zero the clock holds its value.
        if (LevelTime >= 0 && GameManager.Instance.GameStatus != "Loose" && Objectives > 0)
        {
            LevelTime--;
        }
        // LevelTime 75 shows "01:15"; the casts drop any fraction.
        int minutes = ((int)LevelTime) / 60;
        int seconds = ((int)LevelTime % 60);
        Game_Elements.Timer_txt.text = string.Format("{0:00}:{1:00}", minutes, seconds);
        // The last 15 seconds turn the text red and switch on the countdown sound.
        if (LevelTime <= 15 && LevelTime > 0)
        {
            Game_Elements.Timer_txt.color = Color.red;
            SFX_Elements.CoundDownSFX.SetActive(true);
        }
        else if (LevelTime == 0 && GameManager.Instance.GameStatus != "Loose" && Objectives > 0)
        {
            // On the tick that reaches zero with objectives still open, the loss is recorded;
            // "Loose" then keeps both this branch and the decrement from running again.
            GameManager.Instance.GameStatus = "Loose";
            SFX_Elements.CoundDownSFX.SetActive(false);
            OnLevelCheck();
        }
    }

    public void OnLevelCheck()
    {
        // The win is tested first, so finished objectives count as a win even if GameStatus
        // already reads "Loose".
        if (Objectives <= 0)
        {
            SFX_Elements.Background_SFX.SetActive(false);
            StopAllSounds();
            // StopAllSounds leaves only the FX source enabled, so this clip can still play.
            SFX_Elements.FXAudioSource.PlayOneShot(SFX_Elements.LevelCompleteSFX);
            // A loss result still waiting gives way to the win.
            StopAllCoroutines();
            StartCoroutine(OnLevelStatus());
        }
        else if (GameManager.Instance.GameStatus == "Loose")
        {
            SFX_Elements.Background_SFX.SetActive(false);
            StopAllSounds();
            SFX_Elements.FXAudioSource.PlayOneShot(SFX_Elements.LevelFailedSFX);
            StartCoroutine(OnLevelStatus());
        }
    }

    private IEnumerator OnLevelStatus()
    {
        // Scaled wait, so pausing during these two seconds also delays the result dialogue.
        yield return new WaitForSeconds(2);
        // Stops the repeating GameTimer.
        CancelInvoke();
        SFX_Elements.CoundDownSFX.SetActive(false);
        // The outcome is tested again after the delay: a loss needs "Loose" and objectives left,
        // and anything else counts as a win.
        if (GameManager.Instance.GameStatus == "Loose" && Objectives > 0)
        {
            Game_Elements.LevelFailed.SetActive(true);
            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail, "GamePlay", "Level" + Current);
            ShowAds(3);
        }
        else
        {
            // Progress is saved before the dialogue appears; on the last level, where Current
            // equals Levels.Length, the final-complete dialogue replaces the normal one.
            UpdateLevel();
            if (Current == Levels.Length)
            {
                Game_Elements.FinalComplete.SetActive(true);
            }
            else
            {
                Game_Elements.LevelComplete.SetActive(true);
            }
            ShowAds(4);
            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "GamePlay", "Level" + Current);
        }

        if (Preferences.Instance.RemoveAds != 1)
        {
            AdmobBigBannerAd.Instance.showBigBanner(BigBannerPosition.Left);
        }
        // Freezes the game behind the result dialogue; LevelStart and the rewarded-video callback
        // set the scale back to 1.
        Time.timeScale = 0;
    }

    // Unlocks the next level and awards coins when the highest unlocked level is completed
    private void UpdateLevel()
    {
        // With Preferences.Level at 3 and ten levels, finishing level 3 raises it to 4 and adds
        // 100 coins; replaying level 2 or finishing level 10 changes nothing.
        if ((Current == Preferences.Instance.Level) && (Current < Levels.Length))
        {
            Preferences.Instance.Level++;
            Preferences.Instance.Coins += 100;
        }
    }

    private void ShowAds(int sequence)
    {
        // The sequence number is logged as an analytics event even when ads are removed; callers
        // pass 2 for pause, 3 for failure, 4 for completion and 7 for loading.
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Undefined, "GamePlay", "Interstitial", sequence);
        if (Preferences.Instance.RemoveAds == 0)
        {
            ConsoliAds.Instance.ShowInterstitial(sequence);
        }
    }

    public void PauseGame()
    {
        ispause = true;
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Undefined, "GamePlay", "PauseBtnClick", GameManager.Instance.CurrentLevel);
        ShowAds(2);
        // ResumeGame restores both the time scale and the audio listener and hides the banner.
        Time.timeScale = 0;
        AudioListener.pause = true;
        if (Preferences.Instance.RemoveAds != 1)
        {
            AdmobBigBannerAd.Instance.showBigBanner(BigBannerPosition.Left);
        }
    }

    public void ResumeGame()
    {
        ispause = false;
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Undefined, "GamePlay", "ResumeBtnClick", GameManager.Instance.CurrentLevel);
        Time.timeScale = 1;
        AudioListener.pause = false;
        AdmobBigBannerAd.Instance.hideBigBanner();
    }
    public void RetryLevel()
    {
        if (ispause)
            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail, "GamePlay", "Level" + Current);
        Game_Elements.LoadingScreen.SetActive(true);
        // Application.loadedLevel is the current scene's build index, so this reloads the same
        // level with GameManager's level unchanged.
        StartCoroutine(LevelStart(Application.loadedLevel));
    }

    public void NextLevel()
    {
        // Does nothing on the last level.
        if (Current != Levels.Length)
        {
            GameManager.Instance.CurrentLevel += 1;
            // SessionStatus 1 makes Awake in the reloaded scene keep the incremented CurrentLevel
            // instead of falling back to StartLevel.
            GameManager.Instance.SessionStatus = 1;
            Game_Elements.LoadingScreen.SetActive(true);
            StartCoroutine(LevelStart(Application.loadedLevel));
        }
    }
    public void MainMenu()
    {
        if (ispause)
            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail, "GamePlay", "Level" + Current);
        Game_Elements.LoadingScreen.SetActive(true);
        // Loads the scene at build index 1.
        StartCoroutine(LevelStart(1));
    }

    IEnumerator FillBarProccess()
    {
        yield return new WaitForSeconds(0.05f);
        // Adds 0.005 every 0.05 s, about 0.1 per second, so a bar starting empty is near 0.8 when
        // LevelStart loads the scene after eight seconds.
        FillBar.fillAmount = FillBar.fillAmount + .005f;
        if (FillBar.fillAmount <= 1)
        {
            StartCoroutine(FillBarProccess());
        }

    }

    IEnumerator LevelStart(int no)
    {
        // Time must run again first, because the fill bar and the eight-second wait both use
        // scaled time and would stall while OnLevelStatus or PauseGame holds the scale at 0.
        Time.timeScale = 1;
        StartCoroutine(FillBarProccess());
        ShowAds(7);
        yield return new WaitForSeconds(8f);
        Application.LoadLevel(no);
    }

    private void StopAllSounds()
    {
        // FindObjectsOfType returns sources on active objects only; each one is disabled, and then
        // the FX source is enabled again.
        allAudioSource = FindObjectsOfType<AudioSource>();
        for (int i = 0; i < allAudioSource.Length; i++)
        {
            allAudioSource[i].enabled = false;
        }
        SFX_Elements.FXAudioSource.enabled = true;
    }

    #region "Check For reward video"

    //On Enable subscribe to the event that notifies that video rewarded an user.

    //Remember to unsubscribe too, to prevent resource leakage.
    void OnEnable()
    {
        // Subscribing here and removing the handler in OnDisable keeps the reward callback
        // attached only while this component is enabled.
        ConsoliAds.onRewardedVideoAdCompletedEvent += onRewardedVideoCompleted;
    }

    void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= onRewardedVideoCompleted;
    }

    /// <summary>
    /// Tries placements 2, 3 and 4 in that order and shows the first one reported as available.
    /// </summary>
    public void ShowRewardedVideo()
    {
        //Check for Rewarded Video Ad avaialbe.First preference would be given to provider Priority 1 Ad then priority 1 and the +2
        if (ConsoliAds.Instance.IsRewardedVideoAvailable(2))
        {
            //Show the Rewarded video
            ConsoliAds.Instance.ShowRewardedVideo(2);
        }
        else if (ConsoliAds.Instance.IsRewardedVideoAvailable(3))
        {
            //Show the Rewarded video
            ConsoliAds.Instance.ShowRewardedVideo(3);
        }
        else if (ConsoliAds.Instance.IsRewardedVideoAvailable(4))
        {
            //Show the Rewarded video
            ConsoliAds.Instance.ShowRewardedVideo(4);
        }
        else
        {
            Debug.Log("No Add Avalable");
        }
    }

    void onRewardedVideoCompleted()
    {
        // A finished rewarded video acts as a level skip: time resumes, progress unlocks as for a
        // win, then NextLevel loads the following level, which does nothing on the last level.
        Time.timeScale = 1;
        UpdateLevel();
        NextLevel();
    }

    #endregion
}
