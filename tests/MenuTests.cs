/*
 * Drives the tap-to-play, main menu, exit dialog, rating prompt and store scripts through scenes
 * built with the SceneTest helpers. Each test checks which scene a script loads, what it prints
 * for ads, analytics and opened URLs, and what it writes to PlayerPrefs or Preferences. Tests set
 * every pref they depend on first, because values persist across tests and across repeated loads
 * within one test. Menu and Rating build a fresh instance on each call, so a test can replay
 * startup with changed prefs or count starts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    /// <summary>
    /// Builds a MainMenu in a new test scene and runs its first frame, so its startup has already
    /// run when the caller gets it. The exit dialog and both unlock-all objects start inactive, so
    /// any of them found active was switched on by the menu.
    /// </summary>
    static MainMenu Menu()
    {
        MainMenu menu = null;
        Load(() =>
        {
            menu = Add<MainMenu>();
            menu.ExitDialog = Go("ExitDialog", false);
            menu.ButtonsAnimator = Add<Animator>();
            menu.TitleAnimator = Add<Animator>();
            menu.Unlockallbutton = Go("", false);
            menu.UnlockAllDilog = Go("", false);
        });
        return menu;
    }

    static RatingDialog Rating()
    {
        RatingDialog rating = null;
        // Each call is one more start of the rating dialog, and the rating tests count these
        // calls.
        Load(() => (rating = Add<RatingDialog>()).RateUsDilog = Go());
        return rating;
    }

    [Fact]
    public void TapToPlayOpensTheMainMenu()
    {
        TaptoPlayScript tap = null;
        Load(() => tap = Add<TaptoPlayScript>());
        // Scene 1 is MainMenu in SceneTest's list; the load only shows after the next frame.
        tap.LoadMenuScene();
        Engine.Frame();
        Assert.Equal(1, ActiveScene);
    }

    [Fact]
    public void MainMenuShowsAdsAndOfferAndLeadsOn()
    {
        // With UnlockAll at 0, the menu shows both the unlock-all button and its dialog on
        // startup.
        PlayerPrefs.SetInt("UnlockAll", 0);
        MainMenu menu = null;
        // Printed captures the console, where ad, analytics and URL calls are written as text, so
        // the calls are checked by substring.
        string start = Printed(() => menu = Menu());
        Assert.Contains("ConsoliAds interstitial 0", start);
        Assert.Contains("ConsoliAds banner 0", start);
        Assert.Contains("GameAnalytics Start MainMenu", start);
        Assert.True(menu.Unlockallbutton.activeSelf && menu.UnlockAllDilog.activeSelf);
        // Escape opens the exit dialog rather than quitting at once; quitting is checked
        // separately through Exit.
        Engine.Press(KeyCode.Escape);
        Assert.True(menu.ExitDialog.activeSelf);
        Assert.Contains("OpenURL market://search?q=pub:", Printed(menu.MoreFunBtn));
        Assert.Contains("OpenURL https://www.priravo.com/privacy-policy.html", Printed(menu.PrivacyBtnUp));
        menu.Exit();
        Assert.True(Engine.quit);
        // Scene 2 is LevelSelection.
        menu.PlayBtn();
        Engine.Frame();
        Assert.Equal(2, ActiveScene);
    }

    [Fact]
    public void UnlockAllFlagNeedsLevelsGunsAndCharacters()
    {
        // UnlockAll turns 1 only when Level is 10 and both UnlockAllGun and UnlockAllChractor are
        // 1. First Level is 9, then the characters are missing, and after both of those starts the
        // flag must still be 0.
        PlayerPrefs.SetInt("UnlockAll", 0);
        PlayerPrefs.SetInt("UnlockAllGun", 1);
        PlayerPrefs.SetInt("UnlockAllChractor", 1);
        Preferences.Instance.Level = 9;
        Menu();
        Preferences.Instance.Level = 10;
        PlayerPrefs.SetInt("UnlockAllChractor", 0);
        Menu();
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockAll"));
        PlayerPrefs.SetInt("UnlockAllChractor", 1);
        // With all three conditions met, the menu sets the flag and hides both unlock-all objects.
        MainMenu menu = Menu();
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockAll"));
        Assert.False(menu.Unlockallbutton.activeSelf || menu.UnlockAllDilog.activeSelf);
    }

    [Fact]
    public void RemovedAdsShowNoInterstitialOrBanner()
    {
        Preferences.Instance.RemoveAds = 1;
        // RemoveAds at 1 must keep every ad call out of the captured output.
        Assert.DoesNotContain("ConsoliAds", Printed(() => Menu()));
    }

    [Fact]
    public void ExitDialogOpensThePromotedAppItShows()
    {
        ExitDialog exit = null;
        Load(() =>
        {
            // Added inactive and switched on only after the scene loads, so the dialog picks the
            // ad it shows when it is enabled.
            exit = Add<ExitDialog>(false);
            exit._adsImage = Img();
            exit.adsArray = Enumerable.Range(0, 3).Select(i => new Ads { _image = new Sprite { name = "" + i }, _url = "app" + i }).ToArray();
        });
        exit.gameObject.SetActive(true);
        // The expected URL is built from the sprite name actually shown, so the test holds
        // whichever of the three ads is picked: sprite "1" must open "app1".
        Assert.Contains("OpenURL app" + exit._adsImage.sprite.name, Printed(exit.OnAdsButtonClick));
    }

    [Fact]
    public void RatingPromptOnThirdStartAndItsAnswers()
    {
        GameManager.Instance.IsGameStart = false;
        // A LATER answer means the prompt first appears on the third start of this test.
        PlayerPrefs.SetInt(RatingDialog.PREF_RATING_RESPONSE, RatingDialog.RATING_RESPONSE_LATER);
        Assert.False(Rating().RateUsDilog.activeSelf);
        Assert.False(Rating().RateUsDilog.activeSelf);
        RatingDialog rating = Rating();
        Assert.True(rating.RateUsDilog.activeSelf);
        // "no" opens a feedback mail, hides the prompt and records NO, which delays later prompts.
        Assert.Contains("OpenURL mailto:support@example.com?subject=Feedback%20%3AMobile%20Shooter%7C", Printed(() => rating.eventHandler("no")));
        Assert.False(rating.RateUsDilog.activeSelf);
        Assert.Equal(RatingDialog.RATING_RESPONSE_NO, PlayerPrefs.GetInt(RatingDialog.PREF_RATING_RESPONSE));
        // "yes" opens the store page and records RATEUS.
        Assert.Contains("OpenURL market://details?id=", Printed(() => rating.eventHandler("yes")));
        Assert.Equal(RatingDialog.RATING_RESPONSE_RATEUS, PlayerPrefs.GetInt(RatingDialog.PREF_RATING_RESPONSE));
    }

    [Theory]
    [InlineData(RatingDialog.RATING_RESPONSE_NO, 6)]
    [InlineData(RatingDialog.RATING_RESPONSE_RATEUS, 10)]
    public void RatingPromptWaitsLongerAfterNoOrRateUs(int response, int start)
    {
        GameManager.Instance.IsGameStart = false;
        PlayerPrefs.SetInt(RatingDialog.PREF_RATING_RESPONSE, response);
        // First finds the first start, from 1 to 12, on which the prompt shows; it throws if none
        // does. The delay is six starts after NO and ten after RATEUS.
        int shownAt = Enumerable.Range(1, 12).First(i => Rating().RateUsDilog.activeSelf);
        Assert.Equal(start, shownAt);
    }

    [Fact]
    public void StoreSellsAnItemForCoinsOrSaysTooFew()
    {
        Preferences.Instance.Coins = 400;
        StoreManager store = null;
        Load(() =>
        {
            store = Add<StoreManager>();
            Button button = Add<Button>();
            // The store finds the item's labels and icon as children named Name, Price and Icon.
            Go("Name", true, button).AddComponent<Text>();
            Go("Price", true, button).AddComponent<Text>();
            Go("Icon", true, button).AddComponent<Image>();
            // A price of 500 against 400 coins tests the refusal; 700 coins later leaves 200.
            store.VirtualItems = new[] { new VirtualItem { ItemID = 1, Name = "Pack", Price = 500, ItemButton = button } };
            store.CurrencyItems = new CurrencyItem[0];
            store.MessageDialogue = new[] { Go("", false), Go("", false) };
            store.Coins = Txt();
        });
        Button item = store.VirtualItems[0].ItemButton;
        Assert.Equal("500", item.transform.Find("Price").GetComponent<Text>().text);
        // The purchase is refused: coins stay at 400 and MessageDialogue[1], the too-few-coins
        // message, opens.
        item.onClick.Invoke();
        Assert.Equal(400, Preferences.Instance.Coins);
        Assert.True(store.MessageDialogue[1].activeSelf);
        Assert.False(store.MessageDialogue[0].activeSelf);
        // 700 - 500 = 200, MessageDialogue[0] confirms the sale, and the coin text shows "200".
        Preferences.Instance.Coins = 700;
        item.onClick.Invoke();
        Assert.Equal(200, Preferences.Instance.Coins);
        Assert.True(store.MessageDialogue[0].activeSelf);
        Assert.Equal("200", store.Coins.text);
    }
}
