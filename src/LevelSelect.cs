/*
 * Drives the level picker: a horizontal panel of level buttons that the arrows slide 650 units per
 * step while scaling the centred button up. Unlocked progress comes from
 * Preferences.Instance.Level, and LevelStatus turns it into lock or level sprites. PlayLevel only
 * starts a level at or below that progress, passing it through GameManager before loading build
 * index 5 asynchronously. Start draws the unlock-all state and the buttons, shows an interstitial
 * and logs analytics; a completed purchase raises the level to 10 and redraws the buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GooglePlayGames;
using GameAnalyticsSDK;
using System.Collections;
using System.Collections.Generic;



public class LevelSelect : MonoBehaviour
{

    [HideInInspector]
    public int currentLevel;
    [HideInInspector]
    public float translateValue;
    [Header("Level Buttons")]
    public List<Image> LevelButtons = new List<Image>();
    public GameObject Panel;
    public GameObject Load_Screen;

    /// <summary>
    /// When false, every button shows its level sprite whatever the progress.
    /// </summary>
    public bool Locked;
    AsyncOperation async;
    public Image FillBar;
    public Sprite LockImage;
    public Animator ButtonsAnimator;
    public GameObject Unlockallbutton;
    public GameObject UnlockAllDilog;
    /// <summary>
    /// Lets Update enable the button animator; it stays false while the unlock-all dialog is opened
    /// here.
    /// </summary>
    private bool isstartAnim;

    void OnEnable()
    {
        // Listens for completed purchases only while enabled.
        Purchaser.onPurchasedComplete += InappPurchased;
    }

    void OnDisable()
    {
        Purchaser.onPurchasedComplete -= InappPurchased;
    }
    // Use this for initialization
    void Start()
    {
        AdmobBigBannerAd.Instance.hideBigBanner();
        currentLevel = 1;
        FillBar.fillAmount = 0f;
        CheckUnlockAllButtonShow();
        LevelStatus();



        if (Preferences.Instance.RemoveAds == 0)
        {
            ConsoliAds.Instance.ShowInterstitial(1);
        }


        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "LevelSelection");
    }

    void CheckUnlockAllButtonShow()
    {
        // Progress below level 10 offers the unlock-all purchase; the dialog pops up only when
        // GameManager's SceneName is LevelSelection.
        if (Preferences.Instance.Level < 10)
        {
            Unlockallbutton.SetActive(true);

            if (GameManager.Instance.SceneName == DailougeON.LevelSelection)
            {

                UnlockAllDilog.SetActive(true);
            }
            else
            {
                isstartAnim = true;
            }
        }
        else
        {
            UnlockAllDilog.SetActive(false);
            Unlockallbutton.SetActive(false);
            isstartAnim = true;

        }
    }


    // Update is called once per frame
    void Update()
    {

        // The Android back key returns to build index 1.
        if (Application.platform == RuntimePlatform.Android && ControlFreak2.CF2Input.GetKey(KeyCode.Escape))
        {
            Application.LoadLevel(1);
        }


        if (!ButtonsAnimator.enabled && isstartAnim)
        {
            ButtonsAnimator.enabled = true;
        }
    }



    /// <summary>
    /// Zero-based button i is level i + 1 and is locked when i is at or above the unlocked level;
    /// with Level 3, buttons 0–2 show level art and buttons 3 onward show the lock sprite.
    /// </summary>
    void LevelStatus()
    {
        for (int i = 0; i < LevelButtons.Count; i++)
        {
            // Checking Locked Levels
            if (i >= Preferences.Instance.Level && Locked)
            {
                LevelButtons[i].sprite = LockImage;

                // The tenth button swaps visibility: its own Image shows while it is locked, and
                // its first two children show once it is unlocked.
                if (i == 9)
                {
                    LevelButtons[i].enabled = true;
                    LevelButtons[i].transform.GetChild(1).gameObject.SetActive(false);
                    LevelButtons[i].transform.GetChild(0).gameObject.SetActive(false);
                }

                LevelButtons[i].SetNativeSize();
            }
            else
            {
                // Restores the sprite LevelImageSet saved in Awake, which ran before this Start
                // could replace it.
                LevelButtons[i].sprite = LevelButtons[i].GetComponent<LevelImageSet>().LevelImage;

                if (i == 9)
                {
                    LevelButtons[i].enabled = false;
                    LevelButtons[i].transform.GetChild(1).gameObject.SetActive(true);
                    LevelButtons[i].transform.GetChild(0).gameObject.SetActive(true);
                }
            }
            LevelButtons[i].SetNativeSize();

        }
    }


    public void PlayLevel()
    {
        // Taps on levels beyond the unlocked one do nothing.
        if (currentLevel <= Preferences.Instance.Level)
        {

            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "LevelSelection");
            GameManager.Instance.CurrentLevel = currentLevel;

            GameManager.Instance.SessionStatus = 1;

            StartCoroutine(LevelStart());


        }
    }


    IEnumerator LevelStart()
    {
        async = Application.LoadLevelAsync(5);

        yield return async;
    }

    public void BackBtn()
    {
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "LevelSelection");
        // Loads the scene one build index below the current one.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
    }

    public void GameQuit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Moving left from level 2 to 1 adds 650 to translateValue, grows child 0 to full size and
    /// shrinks child 1 to 0.75.
    /// </summary>
    public void LeftBtnUp()
    {
        if (currentLevel != 1)
        {
            currentLevel--;
            translateValue += 650;
            iTween.MoveTo(Panel, iTween.Hash("x", (translateValue), "time", 0.5f, "easetype", iTween.EaseType.linear));
            iTween.ScaleTo(Panel.transform.GetChild(currentLevel - 1).gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            iTween.ScaleTo(Panel.transform.GetChild(currentLevel).gameObject, iTween.Hash("x", 0.75, "y", 0.75f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        }
    }
    /// <summary>
    /// Moving right from level 1 to 2 subtracts 650, grows child 1 to full size and shrinks child 0
    /// to 0.75; level 10 is the last stop.
    /// </summary>
    public void RightBtnUp()
    {
        if (currentLevel != 10)
        {
            currentLevel++;
            translateValue -= 650;
            iTween.MoveTo(Panel, iTween.Hash("x", (translateValue), "time", 0.5f, "easetype", iTween.EaseType.linear));
            iTween.ScaleTo(Panel.transform.GetChild(currentLevel - 1).gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            iTween.ScaleTo(Panel.transform.GetChild(currentLevel - 2).gameObject, iTween.Hash("x", 0.75, "y", 0.75f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        }
    }

    public void UnlockAllLevels()
    {
        // Requests Purchaser product index 5; InappPurchased runs when Purchaser raises
        // onPurchasedComplete.
        Purchaser.Instance.BuyInapp(5);
    }

    public void InappPurchased()
    {
        // Level 10 makes LevelStatus unlock the first ten buttons.
        Preferences.Instance.Level = 10;
        LevelStatus();
    }




}
