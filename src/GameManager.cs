/// <summary>
/// State carried across scenes for the whole run: the chosen level and character, the session and result
/// flags, and which screen opens its unlock-all dialog by itself next.
/// </summary>
public class GameManager
{
    public static readonly GameManager Instance = new GameManager();

    public int selectedChractor = 1;
    public int CurrentLevel = 1;
    public int SessionStatus;
    public DailougeON SceneName = DailougeON.None;
    public bool IsGameStart;
    public string GameStatus;
    public bool gameover;
    public bool isLevelWinOrLose;
}

public enum DailougeON { None, LevelSelection, CharactorSelection, GunSelection }
