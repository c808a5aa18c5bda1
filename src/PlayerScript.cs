/*
 * Puts the player into a tank. Touching a trigger tagged DummyTank places the player tank where
 * the level's dummy tank stands and starts a fade. One second later this object moves to
 * PlayerPosition, the dummy and the player canvas are hidden, and the tank and its UI are shown.
 * Half a second after that, the level's objective text is typed into the dialogue one character
 * every 0.1 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class PlayerScript : MonoBehaviour
{
    public GameObject palyerCanvas;
    public GameObject TankUI;
    public GameObject Playertank;
    public GameObject PlayerPosition;
    public GameObject FadeOut;

    public LevelObjectives levelObjectives;
    public GameObject Dialogue;

    public Text objectiveText;

    private GameObject DummyTank;
    public GameObject crossHair;

    string ins;
    string ins1;
    int count;
    private bool hideIns;

    // Use this for initialization
    void Start()
    {
        // conan and ObjectivesText are indexed by level minus one, so level 3 uses conan[2]; above
        // level 4 no dummy tank is chosen here.
        if (GameManager.Instance.CurrentLevel <= 4)
        {
            DummyTank = levelObjectives.conan[GameManager.Instance.CurrentLevel - 1];
        }
      
    }

    public void OnTriggerEnter(Collider other)
    {
        Debug.Log("Enter tank.");

        if (other.gameObject.tag == "DummyTank")
        {
            Playertank.transform.position = DummyTank.transform.position;
            Playertank.transform.rotation = DummyTank.transform.rotation;
            FadeOut.SetActive(true);
            StartCoroutine(TankActiveDelay());
        }
    }

    public void OnTriggerExit(Collider other)
    {
        
        Debug.Log("Exit tank.");

        ins1 = null;
        count = 0;
        hideIns = false;
    }

    IEnumerator TankActiveDelay()
    {
        yield return new WaitForSeconds(1f);
        gameObject.transform.position = PlayerPosition.transform.position;
        gameObject.transform.rotation = PlayerPosition.transform.rotation;
        Debug.Log("Exit tank.");

        ins1 = null;
        count = 0;
        hideIns = false;
        DummyTank.SetActive(false);
        palyerCanvas.SetActive(false);
        TankUI.SetActive(true);
        Playertank.SetActive(true);
        FadeOut.SetActive(false);
        StartCoroutine(ObjectiveDelay());

    }

    IEnumerator ObjectiveDelay()
    {
        yield return new WaitForSeconds(0.5f);
        objectiveText.text = levelObjectives.ObjectivesText[GameManager.Instance.CurrentLevel - 1];
        ins = objectiveText.text;
        Dialogue.SetActive(true);
        StartCoroutine(waitforText());
    }


    /// <summary>
    /// Appends one character per call and restarts itself until the text is done; ins1 starts null,
    /// and null plus a character gives that character, so "Go" shows "G" and then "Go".
    /// </summary>
    IEnumerator waitforText()
    {
        yield return new WaitForSeconds(0.1f);
        ins1 = ins1 + ins[count];
        objectiveText.text = ins1;
        count++;
        if (count < ins.Length && !hideIns)
        {
            StartCoroutine(waitforText());
        }
    }
}
