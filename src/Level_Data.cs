using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One gameplay level: where the player spawns, the object that holds its enemies, its objective count,
/// its instruction and, when time-based, its time in seconds.
/// </summary>
[System.Serializable]
public class Level_Data
{
    public Transform SpawnPoint;
    public GameObject LevelObject;
    public int Objective;
    public bool isTimeBased;
    public float LevelTime;
    public string Instruction;
}

/// <summary>
/// The gameplay dialogs and texts that LevelManager shows.
/// </summary>
[System.Serializable]
public class Game_Dialogues
{
    public GameObject Instruction_Panel;
    public Text InstructionText;
    public Text Timer_txt;
    public GameObject LevelComplete;
    public GameObject FinalComplete;
    public GameObject LevelFailed;
    public GameObject LoadingScreen;
}

/// <summary>
/// The gameplay sounds: background and countdown objects, and the source and clips of the result jingles.
/// </summary>
[System.Serializable]
public class SFX_Objects
{
    public GameObject Background_SFX;
    public GameObject CoundDownSFX;
    public AudioSource FXAudioSource;
    public AudioClip LevelCompleteSFX;
    public AudioClip LevelFailedSFX;
}
