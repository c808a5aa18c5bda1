using UnityEngine;

/// <summary>
/// Per-level arrays indexed by CurrentLevel - 1. PlayerScript and tankButtonsScript read both of
/// them.
/// </summary>
public class LevelObjectives : MonoBehaviour {

    public GameObject[] conan;
    public string [] ObjectivesText;

	// Use this for initialization
	void Start () {

    }
	
	// Update is called once per frame
	void Update () {

    }
}
