/*
 * Decides when to show a rate-us prompt by counting starts of this component in PlayerPrefs and
 * comparing the count with a threshold picked by the player's last answer. The count resets to 0
 * whenever GameManager.IsGameStart is still false, and again after each prompt. Dialog buttons
 * route through eventHandler, which stores the answer and may open the store rating link or a
 * feedback email.
 */
using GameAnalyticsSDK;
using UnityEngine;


public class RatingDialog : MonoBehaviour
{

    /// <summary>
    /// PlayerPrefs key for the last answer, one of the three RATING_RESPONSE values.
    /// </summary>
    public const string PREF_RATING_RESPONSE = "RATING_RESPONSE";
    public const string PREF_NO_OF_TIMES_PLAYED = "NO_OF_TIMES_PLAYED";
    public const int RATING_RESPONSE_RATEUS = 1;
    public const int RATING_RESPONSE_LATER = 2;
    public const int RATING_RESPONSE_NO = 3;
    public GameObject RateUsDilog;
    // Use this for initialization
    void Start()
    {
        //Hide rateUsDilaog
        HideDilaog();
        //check for 1st time
        if (!GameManager.Instance.IsGameStart)
        {
            GameManager.Instance.IsGameStart = true;
            PlayerPrefs.SetInt(PREF_NO_OF_TIMES_PLAYED, 0);
        }
        // The start that resets the count also counts, so right after a reset the count reads 1.
        int no_of_times_played = PlayerPrefs.GetInt(PREF_NO_OF_TIMES_PLAYED, 0) + 1;
        PlayerPrefs.SetInt(PREF_NO_OF_TIMES_PLAYED, no_of_times_played);

        // Thresholds are 10 after rating, 3 after later or no stored answer (the default), and 6
        // after no; with no answer stored, the third start prompts and the sixth prompts again
        // because the count restarts at 0.
        if (PlayerPrefs.GetInt(PREF_RATING_RESPONSE, RATING_RESPONSE_LATER) == RATING_RESPONSE_RATEUS && no_of_times_played == 10)
        {
            //showdilog
            showDilaog();
            PlayerPrefs.SetInt(PREF_NO_OF_TIMES_PLAYED, 0);
        }
        else if (PlayerPrefs.GetInt(PREF_RATING_RESPONSE, RATING_RESPONSE_LATER) == RATING_RESPONSE_LATER && no_of_times_played == 3)
        {
            //showdilog
            showDilaog();
            PlayerPrefs.SetInt(PREF_NO_OF_TIMES_PLAYED, 0);
        }
        else if (PlayerPrefs.GetInt(PREF_RATING_RESPONSE, RATING_RESPONSE_LATER) == RATING_RESPONSE_NO && no_of_times_played == 6)
        {
            //showdilog
            showDilaog();
            PlayerPrefs.SetInt(PREF_NO_OF_TIMES_PLAYED, 0);
        }

    }

    void showDilaog()
    {
        RateUsDilog.SetActive(true);
    }

    void HideDilaog()
    {
        RateUsDilog.SetActive(false);
    }

    /// <summary>
    /// Expects the tag no, yes or later from the dialog buttons; any other tag does nothing and
    /// leaves the dialog open.
    /// </summary>
    public void eventHandler(string btnTag)
    {
        switch (btnTag)
        {
            case "no":
                //send feedback
                GameAnalytics.NewProgressionEvent(GAProgressionStatus.Undefined, "MainMenu", "RateUsBtnClick", "NoBtnClick");
                PlayerPrefs.SetInt(PREF_RATING_RESPONSE, RATING_RESPONSE_NO);
                HideDilaog();
                SendMail();
                break;
            case "yes":
                GameAnalytics.NewProgressionEvent(GAProgressionStatus.Undefined, "MainMenu", "RateUsBtnClick", "YesBtnClick");
                PlayerPrefs.SetInt(PREF_RATING_RESPONSE, RATING_RESPONSE_RATEUS);
                //redirect to rate us url
                Application.OpenURL(ConsoliAds.Instance.RateUsURL());
                HideDilaog();
                break;
            case "later":
                GameAnalytics.NewProgressionEvent(GAProgressionStatus.Undefined, "MainMenu", "RateUsBtnClick", "LaterBtnClick");
                PlayerPrefs.SetInt(PREF_RATING_RESPONSE, RATING_RESPONSE_LATER);
                HideDilaog();
                break;
        }
    }

    public void SendMail()
    {
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Undefined, "SendMail");
        string email = ConsoliAds.Instance.supportEmail;
        // The subject joins product name, bundle version and platform with '|' before escaping.
        string subject = MyEscapeURL("Feedback :" + ConsoliAds.Instance.productName + "|" + ConsoliAds.Instance.bundleVersion + "|" + ConsoliAds.Instance.platform);
        string body = MyEscapeURL("");
        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }

    private string MyEscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }

}
