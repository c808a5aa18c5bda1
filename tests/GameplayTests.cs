/*
 * Checks gameplay by building a scene of the game's level scripts and driving it through frames:
 * where a level starts, how kills pay coins and unlock levels, how the level timer runs out, and
 * how pause, retry, next level, menu and the rewarded video reload the scene. Gameplay first sets
 * the level to play and the session status on GameManager, then builds a LevelManager with its
 * panels, sounds and one level object per level inside a scene load. Level gives each level two
 * enemy groups of 1 and 2 enemies, three kills in all, which matches the Objective of 3 that
 * Gameplay sets. Playing looks up the LevelsScript of the level being played from CurrentLevel,
 * and KillAll kills its three enemies. Time moves only through Engine.Run and Engine.Frame, and
 * tests that read Preferences set its values first.
 */
using System;
using System.Linq;
using EZCameraShake;
using UnityEngine;
using Xunit;

public class GameplayTests : SceneTest
{
    /// <summary>A gameplay scene of that many levels, each with enemy groups of 1 and 2, playing level current.</summary>
    static LevelManager Gameplay(int current, int levels = 2, float time = 0, Action<LevelManager> more = null)
    {
        // The last test shows that a SessionStatus of 0 makes the manager take its StartLevel
        // instead of this CurrentLevel.
        GameManager.Instance.CurrentLevel = current;
        GameManager.Instance.SessionStatus = 1;
        LevelManager manager = null;
        Load(() =>
        {
            manager = Add<LevelManager>();
            manager.PlayerMain = Go("Player");
            manager.DiverPlayer = Go();
            manager.MainPlayer = Go("", false);
            Add<FPSPlayer>(true, manager.MainPlayer.transform);
            manager.FpsCotrols = Go("", false);
            manager.crossHire = Go("", false);
            manager.minimap = Add<bl_MiniMap>();
            manager.killcountText = Txt();
            manager.typing = Add<AudioSource>();
            manager.FillBar = Img();
            manager.Game_Elements = new Game_Dialogues { Instruction_Panel = Go("", false), InstructionText = Txt(), Timer_txt = Txt(), LevelComplete = Go("", false), FinalComplete = Go("", false), LevelFailed = Go("", false), LoadingScreen = Go("", false) };
            manager.SFX_Elements = new SFX_Objects { Background_SFX = Go(), CoundDownSFX = Go("", false), FXAudioSource = Add<AudioSource>() };
            manager.EnemiesPrefab = new[] { Go("Enemy", false), Go("Enemy", false) };
            // size is the full extent, so this box reaches 1 unit above and below its centre and
            // 500 units out along x and z.
            Go().AddComponent<BoxCollider>().size = new Vector3(1000, 2, 1000);
            // Level i has its spawn point at x = 10 * i; with current 2 the player starts at x 20,
            // as the first test checks.
            manager.Levels = Enumerable.Range(1, levels).Select(i => new Level_Data { SpawnPoint = Go("", true, null, new Vector3(10 * i, 1, 0)).transform, LevelObject = Level(), Objective = 3, isTimeBased = time > 0, LevelTime = time, Instruction = "Level " + i }).ToArray();
            more?.Invoke(manager);
        });
        return manager;
    }

    static GameObject Level()
    {
        GameObject level = Go("Level", false);
        // Group 1 holds 1 enemy and group 2 holds 2, so three kills clear a level, matching
        // Objective 3.
        level.AddComponent<LevelsScript>().enemiesGroups = new[] { 1, 2 }.Select(n =>
        {
            GameObject group = Go(n.ToString(), false, level.transform);
            group.AddComponent<SetEnemyGroup>();
            return new EnemyGroups { enemyGroup = group, enemiesInGroup = n };
        }).ToArray();
        return level;
    }

    /// <summary>
    /// CurrentLevel counts from 1, so level 1 is Levels[0].
    /// </summary>
    static LevelsScript Playing(LevelManager manager) { return manager.Levels[GameManager.Instance.CurrentLevel - 1].LevelObject.GetComponent<LevelsScript>(); }

    static void KillAll(LevelManager manager)
    {
        // The first test shows that HideInstruction sets Time.timeScale back from 0 to 1, so the
        // timed waits after the kills can run.
        manager.HideInstruction();
        for (int i = 0; i < 3; i++)
        {
            Playing(manager).OnEnemyDie();
        }
    }

    [Fact]
    public void LevelStartsAtItsSpawnPointFrozenUntilTheInstructionCloses()
    {
        LevelManager manager = Gameplay(2, 3);
        Assert.Equal(20f, manager.PlayerMain.transform.position.x);
        // Only the played level's object is active; the others stay hidden.
        Assert.Equal(new[] { false, true, false }, manager.Levels.Select(l => l.LevelObject.activeSelf));
        Assert.True(manager.MainPlayer.activeSelf && !manager.DiverPlayer.activeSelf);
        Assert.Equal(manager.MainPlayer.GetComponentInChildren<FPSPlayer>().gameObject, manager.minimap.m_Target);
        Assert.Equal("Level 2", manager.Game_Elements.InstructionText.text);
        // While the instruction panel is up, time is stopped.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("0/3", manager.killcountText.text);
        manager.HideInstruction();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(manager.Game_Elements.Instruction_Panel.activeSelf);
    }

    [Fact]
    public void WinningTheHighestLevelUnlocksTheNextWithCoins()
    {
        Preferences.Instance.Level = 1;
        Preferences.Instance.Coins = 0;
        LevelManager manager = Gameplay(1);
        KillAll(manager);
        Assert.False(manager.Game_Elements.LevelComplete.activeSelf);
        // The complete panel is not shown at the last kill but is within 2.1 seconds of it.
        Engine.Run(2.1f);
        Assert.True(manager.Game_Elements.LevelComplete.activeSelf);
        Assert.Equal(2, Preferences.Instance.Level);
        // Three kills at 150 each make 450, plus 100 when a new level is unlocked: 550.
        Assert.Equal(3 * 150 + 100, Preferences.Instance.Coins);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void ReplayOrLastLevelUnlocksNothingAndTheLastShowsTheFinalScreen()
    {
        Preferences.Instance.Level = 2;
        Preferences.Instance.Coins = 0;
        LevelManager manager = Gameplay(1);
        KillAll(manager);
        Engine.Run(2.1f);
        manager = Gameplay(2);
        KillAll(manager);
        Engine.Run(2.1f);
        Assert.Equal(2, Preferences.Instance.Level);
        // Two levels of three kills at 150 make 900; the 100 is never added, since Level was
        // already 2 and level 2 is the last.
        Assert.Equal(6 * 150, Preferences.Instance.Coins);
        Assert.True(manager.Game_Elements.FinalComplete.activeSelf);
        Assert.False(manager.Game_Elements.LevelComplete.activeSelf);
    }

    [Fact]
    public void TimerRunsDownAndLosesAtZero()
    {
        LevelManager manager = Gameplay(1, 1, 17);
        manager.HideInstruction();
        Engine.Run(1.1f);
        // From 17 seconds, 1.1 seconds of play must show 00:15, already in red.
        Assert.Equal("00:15", manager.Game_Elements.Timer_txt.text);
        Assert.Equal(Color.red.ToString(), manager.Game_Elements.Timer_txt.color.ToString());
        Engine.Run(15f);
        Assert.Equal("Loose", GameManager.Instance.GameStatus);
        // The status is Loose once the time runs out, but the failed panel comes only after a
        // further wait, as the complete panel does.
        Assert.False(manager.Game_Elements.LevelFailed.activeSelf);
        Engine.Run(2.1f);
        Assert.True(manager.Game_Elements.LevelFailed.activeSelf);
        Assert.Equal("00:00", manager.Game_Elements.Timer_txt.text);
    }

    [Fact]
    public void AWinJustAfterTheTimeRunsOutTakesPrecedenceAndRetryStillLoads()
    {
        // Each level gets 1 second, so the time runs out within the first Engine.Run.
        LevelManager manager = Gameplay(1, 2, 1);
        manager.HideInstruction();
        Engine.Run(1.1f);
        Assert.Equal("Loose", GameManager.Instance.GameStatus);
        KillAll(manager);
        Engine.Run(2.1f);
        // Killing all three after the loss still wins: the complete panel shows and the failed one
        // does not.
        Assert.True(manager.Game_Elements.LevelComplete.activeSelf && !manager.Game_Elements.LevelFailed.activeSelf);
        manager.RetryLevel();
        Engine.Run(8.1f);
        // The old manager is destroyed by the reload and so compares equal to null, by Unity's
        // rule for destroyed objects.
        Assert.True(manager == null);
    }

    [Fact]
    public void EnemyGroupsComeOneAfterAnotherAndEachKillPays()
    {
        Preferences.Instance.Coins = 0;
        LevelsScript level = Playing(Gameplay(1));
        GameObject first = level.enemiesGroups[0].enemyGroup, second = level.enemiesGroups[1].enemyGroup;
        // Only the first group is active at the start.
        Assert.True(first.activeSelf && !second.activeSelf);
        Engine.Frame();
        // The first enemy is in place after one frame.
        Assert.Equal(new Vector3(5, 1, 5).ToString(), first.transform.GetChild(0).position.ToString());
        level.OnEnemyDie();
        // Each kill pays 150 coins and updates the count against Objective 3.
        Assert.Equal(150, Preferences.Instance.Coins);
        Assert.Equal("1/3", LevelManager.Instance.killcountText.text);
        // The single enemy of group 1 dying brings on group 2, which holds its 2 enemies after a
        // frame.
        Assert.True(second.activeSelf);
        Engine.Frame();
        Assert.Equal(2, second.transform.childCount);
        level.OnEnemyDie();
        // currentEnemyGroup counts from 0, so after one of group 2's two enemies dies it stays at
        // 1, the second group.
        Assert.Equal(1, level.currentEnemyGroup);
    }

    [Fact]
    public void PauseResumeRetryNextLevelAndMainMenu()
    {
        LevelManager manager = Gameplay(1);
        manager.HideInstruction();
        manager.PauseGame();
        // Pausing stops both time and audio; resuming restores both.
        Assert.True(Time.timeScale == 0 && AudioListener.pause);
        manager.ResumeGame();
        Assert.True(Time.timeScale == 1 && !AudioListener.pause);
        manager.RetryLevel();
        // The loading screen shows at once, and the reload is done within 8.1 seconds.
        Assert.True(manager.Game_Elements.LoadingScreen.activeSelf);
        Engine.Run(8.1f);
        Assert.True(manager == null);
        // After the reload the manager is the new scene's instance.
        manager = LevelManager.Instance;
        manager.NextLevel();
        Engine.Run(8.1f);
        Assert.Equal(2, GameManager.Instance.CurrentLevel);
        Assert.True(LevelManager.Instance.Levels[1].LevelObject.activeSelf);
        LevelManager.Instance.MainMenu();
        Engine.Run(8.1f);
        // MainMenu must leave build index 1 as the active scene.
        Assert.Equal(1, ActiveScene);
    }

    [Fact]
    public void SceneNameAdvancesOncePerVisitFromTheMainMenu()
    {
        GameManager.Instance.SceneName = DailougeON.None;
        DailougeON[] turns = { DailougeON.LevelSelection, DailougeON.CharactorSelection, DailougeON.GunSelection, DailougeON.LevelSelection };
        foreach (DailougeON turn in turns)
        {
            // Each pass sets isfromStart and loads twice, yet SceneName moves only one step per
            // pass, going from GunSelection back to LevelSelection.
            LevelManager.isfromStart = true;
            Gameplay(1);
            Gameplay(1);
            Assert.Equal(turn, GameManager.Instance.SceneName);
        }
    }

    [Fact]
    public void RewardedVideoAdvancesTheLevelAndCancelClosesTheDialog()
    {
        WatchVideoScript video = null;
        // more adds a WatchVideoScript with a dialog to the scene.
        LevelManager manager = Gameplay(1, 2, 0, m => (video = Add<WatchVideoScript>()).VideoDilog = Go());
        video.OnCancel();
        Assert.False(video.VideoDilog.activeSelf);
        // Cancel hides the dialog and sets time to scale 1, though the instruction panel had it at
        // 0.
        Assert.Equal(1f, Time.timeScale);
        video.ShowRewardedVideo();
        // The rewarded video shows the loading screen and after the load plays level 2.
        Assert.True(manager.Game_Elements.LoadingScreen.activeSelf);
        Engine.Run(8.1f);
        Assert.Equal(2, GameManager.Instance.CurrentLevel);
    }

    [Fact]
    public void StartingGameplayDirectlyTakesTheDebugLevelAndVehicle()
    {
        Gameplay(1, 3, 0, m =>
        {
            // A SessionStatus of 0 set inside the load makes the manager use its own StartLevel
            // and VehicalNo, 3 and 3, instead of CurrentLevel 1.
            GameManager.Instance.SessionStatus = 0;
            m.StartLevel = 3;
            m.VehicalNo = 3;
        });
        Assert.Equal(3, GameManager.Instance.CurrentLevel);
        Assert.Equal(3, BusSelection.vehcileNumber);
    }
}
