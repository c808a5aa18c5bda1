/*
 * Runs the main menu. On start it clears any leftover pause, hides the big banner, decides whether
 * to offer unlock-all, and shows ads unless they were removed. A combined UnlockAll flag in
 * PlayerPrefs is set once progress reaches level 10 and the UnlockAllGun and UnlockAllChractor
 * keys both read 1; until then the offer and its dialog stay visible and isstartAnim stays false.
 * Update starts both animators only when the static IsMainMenuShow is true as well. The button
 * handlers log GameAnalytics events, then load a scene, quit or open a link.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GameAnalyticsSDK;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{

    /// <summary>
    /// Static gate for the menu animations; it persists across scene loads, and this class only
    /// reads it.
    /// </summary>
    public static bool IsMainMenuShow = false;

    [Header("UI Panels")]

    public GameObject ExitDialog;

    public Animator ButtonsAnimator;
    public Animator TitleAnimator;

    public GameObject Unlockallbutton;

    public GameObject UnlockAllDilog;
    private bool isstartAnim;
    // Use this for initialization
    void Start()
    {

        // timeScale and the audio listener pause are global and survive scene changes, so they are
        // reset on entering the menu.
        Time.timeScale = 1f;
        AudioListener.pause = false;
        LevelManager.isfromStart = true;

        AdmobBigBannerAd.Instance.hideBigBanner();

        CheckUnlockAllButtonShow();

        if (Preferences.Instance.RemoveAds == 0)
        {
            ConsoliAds.Instance.ShowInterstitial(0);

            ConsoliAds.Instance.ShowBanner(0);

            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Undefined, "MainMenu", "ShowInterstitial", 0);
        }

        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "MainMenu");
    }

    void CheckUnlockAllButtonShow()
    {

        // GetInt with no default returns 0 for an unset key, so on a fresh install the combined
        // flag starts unset.
        if (PlayerPrefs.GetInt("UnlockAll") != 1 &&
            Preferences.Instance.Level >= 10 &&
            PlayerPrefs.GetInt("UnlockAllGun", 0) == 1 &&
            PlayerPrefs.GetInt("UnlockAllChractor", 0) == 1)
        {
            PlayerPrefs.SetInt("UnlockAll", 1);
        }

        if (PlayerPrefs.GetInt("UnlockAll") != 1)
        {
            Unlockallbutton.SetActive(true);
            UnlockAllDilog.SetActive(true);
        }
        else
        {
            Unlockallbutton.SetActive(false);
            UnlockAllDilog.SetActive(false);

            isstartAnim = true;
        }

    }

    void Update()
    {

        // The Android back key opens the exit dialog, which is re-activated every frame while the
        // key is held.
        if (Application.platform == RuntimePlatform.Android && ControlFreak2.CF2Input.GetKey(KeyCode.Escape))
        {
            ExitDialog.SetActive(true);
        }
        if (IsMainMenuShow &&
            !ButtonsAnimator.enabled && isstartAnim)
        {
            ButtonsAnimator.enabled = true;
            TitleAnimator.enabled = true;
        }

    }


    public void PlayBtn()
    {
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "MainMenu");
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Undefined, "MainMenu", "PlayBtnClick");
        // Build index 2 follows the menu.
        SceneManager.LoadScene(2);
    }

    public void Exit()
    {
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "MainMenu");
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Undefined, "MainMenu", "ExitBtnClick");
        Application.Quit();
    }

    public void MoreFunBtn()
    {
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Undefined, "MainMenu", "MoreFunBtnClick");
        Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
    }

    /// <summary>
    /// Only logs the tap.
    /// </summary>
    public void RemoveAdsUp()
    {
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Undefined, "MainMenu", "RemoveAdsBtnClick");
    }

    public void RestorePurchases()
    {
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Undefined, "MainMenu", "RestorePurchaseBtnClick");
    }

    public void PrivacyBtnUp()
    {
        Application.OpenURL("https://www.priravo.com/privacy-policy.html");
    }
}
