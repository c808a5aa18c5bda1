/*
 * Takes the player back out of the tank. PlayerTransform hides the tank and starts a fade; one
 * second later the level's dummy tank from conan reappears, the player canvas and crosshair
 * return, and the tank UI, dialogue and fade are hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class tankButtonsScript : MonoBehaviour
{
    public GameObject palyerCanvas;
    public GameObject TankUI;
    public GameObject Playertank;

    private GameObject DummyTank;
    public GameObject fadeout;

    public GameObject crossHair;
    public LevelObjectives levelObjectives;
    public GameObject Dialogue;

    private void OnEnable()
    {
        // Read again on each enable from conan at the current level minus one.
        DummyTank = levelObjectives.conan[GameManager.Instance.CurrentLevel - 1];
        Debug.Log("Dummy tank get value.");
    }

    public void PlayerTransform()
    {
        Playertank.SetActive(false);
        fadeout.SetActive(true);
        StartCoroutine(PlayerActiveDelay());
    }

    IEnumerator PlayerActiveDelay()
    {
      
        yield return new WaitForSeconds(1f);
        levelObjectives.conan[GameManager.Instance.CurrentLevel - 1].SetActive(true);
        palyerCanvas.SetActive(true);
        crossHair.SetActive(true);
        TankUI.SetActive(false);
        Playertank.SetActive(false);
        Dialogue.SetActive(false);
        fadeout.SetActive(false);
    }
}
