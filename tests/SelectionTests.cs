/*
 * Exercises level selection and the shared gun/character selection script: locking, the level
 * carousel, purchases, coin spending and which scene each button loads. Levels and Selection reset
 * the prefs they read and rebuild the screen, so one test can reload it with other settings.
 * Purchase tests switch UnityPurchasing.approvePurchases on to let an unlock-all purchase succeed,
 * and the SceneTest constructor switches it off again before each test. Expected scene indices
 * follow SceneTest's list: 1 MainMenu, 2 LevelSelection, 3 GunSelection, 4 Gameplay, 5
 * CharacterSelection, and 9 is the test scene.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class SelectionTests : SceneTest
{
    /// <summary>
    /// Preferences.Level is the highest unlocked level and is read when the screen starts.
    /// </summary>
    static LevelSelect Levels(int unlocked)
    {
        Preferences.Instance.Level = unlocked;
        LevelSelect select = null;
        Load(() =>
        {
            select = Add<LevelSelect>();
            select.Panel = Go();
            // Ten level images under Panel, one per level, each with a LevelImageSet.
            for (int i = 0; i < 10; i++)
            {
                select.LevelButtons.Add(Img(select.Panel.transform));
                select.LevelButtons[i].gameObject.AddComponent<LevelImageSet>();
            }
            // The last level button gets two children, which the screen switches depending on
            // whether level 10 is unlocked.
            Go("", true, select.LevelButtons[9]);
            Go("", true, select.LevelButtons[9]);
            select.Locked = true;
            select.FillBar = Img();
            select.LockImage = new Sprite { name = "lock" };
            select.ButtonsAnimator = Add<Animator>();
            select.Unlockallbutton = Go();
            select.UnlockAllDilog = Go("", false);
        }, 2);
        return select;
    }

    static BusSelection Selection(bool character)
    {
        // One script serves both screens; itemName selects the pref keys, such as "Gun2" or
        // "UnlockAllChractor".
        string item = character ? "Chractor" : "Gun";
        // The unlock-all flag and all three ownership prefs are cleared, so nothing is bought at
        // the start.
        PlayerPrefs.SetInt("UnlockAll" + item, 0);
        for (int i = 1; i <= 3; i++)
        {
            PlayerPrefs.SetInt(item + i, 0);
        }
        BusSelection select = null;
        Load(() =>
        {
            Add<Camera>().gameObject.tag = "MainCamera";
            select = Add<BusSelection>();
            select.isCharactorSelection = character;
            select.itemName = item;
            select.buses = new[] { Go(), Go(), Go() };
            select.specs = new[] { Go(), Go(), Go() };
            // Item 1 costs nothing and shows as "Owned"; items 2 and 3 cost 300 and 600.
            select.prices = new[] { 0, 300, 600 };
            select.lockImage = Go();
            select.buyButton = Go();
            select.select = Go();
            select.totalEarning = Txt();
            select.price = Txt();
            select.Loading = Go("", false);
            select.ButtonsAnimator = Add<Animator>();
            select.Unlockallbutton = Go();
            select.UnlockAllDilog = Go("", false);
            select.fillbar = Img();
        });
        return select;
    }

    /// <summary>
    /// A level counts as locked when its image shows the LockImage sprite named "lock".
    /// </summary>
    static bool Locked(Image button) { return button.sprite.name == "lock"; }

    [Fact]
    public void LevelSelectStartLocksLevelsFromTheHighestUnlocked()
    {
        // With three levels unlocked, buttons 0 to 2 are open and buttons 3 to 9 are locked; the
        // carousel starts on level 1 with an empty fill bar.
        LevelSelect select = Levels(3);
        Assert.Equal(1, select.currentLevel);
        Assert.Equal(0f, select.FillBar.fillAmount);
        Assert.False(Locked(select.LevelButtons[2]));
        Assert.True(Locked(select.LevelButtons[3]) && Locked(select.LevelButtons[9]));
        Assert.False(select.LevelButtons[9].transform.GetChild(0).gameObject.activeSelf);
        // With all ten unlocked, the last button loses the lock sprite but stays disabled, and its
        // second child is shown.
        select = Levels(10);
        Assert.False(Locked(select.LevelButtons[9]) || select.LevelButtons[9].enabled);
        Assert.True(select.LevelButtons[9].transform.GetChild(1).gameObject.activeSelf);
    }

    [Fact]
    public void PlayStartsOnlyAnUnlockedLevel()
    {
        LevelSelect select = Levels(2);
        GameManager.Instance.SessionStatus = 0;
        // Two steps right reach level 3, which is locked, so Play must leave the scene unchanged.
        select.RightBtnUp();
        select.RightBtnUp();
        select.PlayLevel();
        Engine.Frame();
        Engine.Frame();
        Assert.Equal(2, ActiveScene);
        // Level 2 is unlocked, so Play sets CurrentLevel to 2 and SessionStatus to 1, and moves on
        // to CharacterSelection.
        select.LeftBtnUp();
        select.PlayLevel();
        Engine.Frame();
        Engine.Frame();
        Assert.Equal(5, ActiveScene);
        Assert.Equal(2, GameManager.Instance.CurrentLevel);
        Assert.Equal(1, GameManager.Instance.SessionStatus);
    }

    [Fact]
    public void CarouselStopsAtTheFirstAndTenthLevel()
    {
        LevelSelect select = Levels(1);
        // Moving left from level 1 is ignored.
        select.LeftBtnUp();
        Assert.Equal(1, select.currentLevel);
        // Twelve steps right stop at level 10; the 0.6 s wait lets the panel finish moving.
        for (int i = 0; i < 12; i++)
        {
            select.RightBtnUp();
        }
        Engine.Run(0.6f);
        Assert.Equal(10, select.currentLevel);
        // The panel started at the origin, so -5850 is its offset after nine moves. The centred
        // button has scale 1 and its neighbour 0.75.
        Assert.Equal(-5850f, select.Panel.transform.position.x);
        Assert.Equal(1f, select.Panel.transform.GetChild(9).localScale.x);
        Assert.Equal(0.75f, select.Panel.transform.GetChild(8).localScale.x);
    }

    [Fact]
    public void LevelSelectGoesBackOrQuits()
    {
        LevelSelect select = Levels(1);
        select.GameQuit();
        Assert.True(Engine.quit);
        // Escape on this screen goes back to MainMenu.
        Engine.Press(KeyCode.Escape);
        Assert.Equal(1, ActiveScene);
        select = Levels(1);
        select.BackBtn();
        Engine.Frame();
        Assert.Equal(1, ActiveScene);
    }

    [Fact]
    public void UnlockAllLevelsNeedsThePurchase()
    {
        LevelSelect select = Levels(1);
        Engine.Frame();
        // The first call is refused because the purchase is not approved, so level 10 stays
        // locked.
        select.UnlockAllLevels();
        Assert.True(Locked(select.LevelButtons[9]));
        UnityPurchasing.approvePurchases = true;
        // An approved purchase sets Level to 10 and unlocks the last button at once.
        select.UnlockAllLevels();
        Assert.Equal(10, Preferences.Instance.Level);
        Assert.False(Locked(select.LevelButtons[9]));
    }

    [Fact]
    public void CharacterSelectionBrowsesBuysAndSelects()
    {
        Preferences.Instance.Coins = 1000;
        BusSelection select = Selection(true);
        Assert.Equal("Owned", select.price.text);
        // vehcileNumber is static and one-based; moving left from item 1 wraps to item 3.
        select.LeftFun();
        Assert.Equal(3, BusSelection.vehcileNumber);
        Assert.Equal("600", select.price.text);
        Assert.True(select.lockImage.activeSelf && select.specs[2].activeSelf && !select.specs[0].activeSelf);
        // 1000 - 600 = 400, and both the label and the coin total update.
        select.BuyButton();
        Assert.Equal(400, Preferences.Instance.Coins);
        Assert.Equal("Owned", select.price.text);
        Assert.Equal("400", select.totalEarning.text);
        // Selecting records the character number and loads GunSelection after a short delay.
        select.SelectVehicle();
        Assert.Equal(3, GameManager.Instance.selectedChractor);
        Engine.Run(0.2f);
        Assert.Equal(3, ActiveScene);
    }

    [Fact]
    public void GunSelectionUnlocksAllAndLoadsGameplay()
    {
        BusSelection select = Selection(false);
        // An unapproved purchase leaves Gun3 at 0, and an approved one sets it and hides the
        // unlock button.
        select.UnlockAllGuns();
        Assert.Equal(0, PlayerPrefs.GetInt("Gun3"));
        UnityPurchasing.approvePurchases = true;
        select.UnlockAllGuns();
        Assert.Equal(1, PlayerPrefs.GetInt("Gun3"));
        Assert.False(select.Unlockallbutton.activeSelf);
        // Choosing a gun shows the loading screen. At 4 s the test scene is still active and the
        // fill bar is past half, and 0.2 s later Gameplay is active.
        select.SelectVehicle();
        Assert.True(select.Loading.activeSelf);
        Engine.Run(4f);
        Assert.Equal(9, ActiveScene);
        Assert.True(select.fillbar.fillAmount > 0.5f);
        Engine.Run(0.2f);
        Assert.Equal(4, ActiveScene);
        // Back goes to CharacterSelection from the gun screen and to LevelSelection from the
        // character screen.
        Selection(false).BackButton();
        Engine.Frame();
        Assert.Equal(5, ActiveScene);
        Selection(true).BackButton();
        Engine.Frame();
        Assert.Equal(2, ActiveScene);
    }

    [Fact]
    public void BuyNeedsCoinsAndAnUnownedItemAndOwningAllSetsUnlockAll()
    {
        Preferences.Instance.Coins = 800;
        BusSelection select = Selection(false);
        // Item 1 is free and already owned, so buying it spends nothing.
        select.BuyButton();
        Assert.Equal(800, Preferences.Instance.Coins);
        select.RightFun();
        select.RightFun();
        // Buys item 3: 800 - 600 = 200.
        select.BuyButton();
        // Moving right from item 3 wraps to item 1, and one more step reaches item 2.
        select.RightFun();
        Assert.Equal(1, BusSelection.vehcileNumber);
        select.RightFun();
        // Item 2 costs 300 against 200 coins, so nothing changes.
        select.BuyButton();
        Assert.Equal(200, Preferences.Instance.Coins);
        Assert.Equal(0, PlayerPrefs.GetInt("Gun2"));
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockAllGun"));
        Preferences.Instance.Coins = 300;
        // Buying item 2 with 300 coins completes the set, so UnlockAllGun turns 1 and the unlock
        // button is hidden.
        select.BuyButton();
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockAllGun"));
        Assert.False(select.Unlockallbutton.activeSelf);
    }

    [Fact]
    public void UnlockAllDialogOpensByItselfOnlyInItsTurn()
    {
        // The unlock-all dialog opens by itself only on the screen named by GameManager.SceneName.
        GameManager.Instance.SceneName = DailougeON.GunSelection;
        Assert.True(Selection(false).UnlockAllDilog.activeSelf);
        BusSelection characters = Selection(true);
        Assert.False(characters.UnlockAllDilog.activeSelf);
        // Where the dialog stays closed, the buttons' animator is running after a frame.
        Engine.Frame();
        Assert.True(characters.ButtonsAnimator.enabled);
        Assert.False(Levels(1).UnlockAllDilog.activeSelf);
        GameManager.Instance.SceneName = DailougeON.LevelSelection;
        Assert.True(Levels(1).UnlockAllDilog.activeSelf);
    }
}
