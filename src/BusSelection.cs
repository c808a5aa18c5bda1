/*
 * Runs a selection screen that serves an item list, or a character list when isCharactorSelection
 * is set, where the player cycles through a ring of items, buys them with coins and moves on to
 * the next scene. Ownership is kept in PlayerPrefs under itemName followed by a one-based item
 * number. The static vehcileNumber is kept equal to activeObjectIdx + 1, so the camera, lock UI,
 * specs and purchase code all point at the same item. Start marks item 1 owned and checks the
 * unlock-all state before drawing the lock UI, and each purchase re-runs both. Choosing an item
 * waits out an optional ad and a progress bar, then starts an asynchronous scene load that Update
 * watches.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class BusSelection : MonoBehaviour
{
    public GameObject[] buses;
    public GameObject[] specs;
    public int[] prices;
    public GameObject lockImage;
    public GameObject buyButton;
    public GameObject select;
    public Text totalEarning, price;
    /// <summary>
    /// One-based number of the shown item, static so it outlives this screen; Start resets it to 1
    /// and the arrow handlers keep it at activeObjectIdx + 1.
    /// </summary>
    public static int vehcileNumber;
    /// <summary>
    /// Zero-based index into buses that the camera follows; it wraps at both ends.
    /// </summary>
    public int activeObjectIdx = 0;
    public Vector3 cameraOffset;
    public GameObject Loading;
    public Animator ButtonsAnimator;
    public GameObject Unlockallbutton;
    public GameObject UnlockAllDilog;
    /// <summary>
    /// Pending scene load started by LevelStart; it stays null until then, which Update checks
    /// before reading progress.
    /// </summary>
    AsyncOperation async;
    public bool isCharactorSelection;
    public string itemName;
    /// <summary>
    /// Lets Update enable the button animator; it stays false while the unlock-all dialog is opened
    /// on this screen.
    /// </summary>
    private bool isstartAnim;
    public Image fillbar;

    /// <summary>
    /// Writes the persistent UnlockAll flag for this itemName once every item key reads 1, then
    /// shows or hides the unlock-all button and dialog from that flag.
    /// </summary>
    void CheckUnlockAllButtonShow() {

        bool allOwned = false;
        if (PlayerPrefs.GetInt("UnlockAll" + itemName, 0) != 1)
        {
            // Keys are one-based, so the loop runs 1..Length inclusive; the first unowned item
            // stops it and leaves allOwned false.
            for (int i = 1; i <= buses.Length; i++)
            {

                if (PlayerPrefs.GetInt(itemName + i, 0) == 1)
                {
                    allOwned = true;
                }
                else
                {
                    allOwned = false;
                    break;
                }

            }

            if (allOwned)
            {

                PlayerPrefs.SetInt("UnlockAll" + itemName, 1);

            }
        }

        if (PlayerPrefs.GetInt("UnlockAll" + itemName, 0) != 1)
        {
            Unlockallbutton.SetActive(true);

            // The dialog pops up only when GameManager's SceneName names this kind of screen;
            // otherwise only the button shows and the animation may start.
            if ((GameManager.Instance.SceneName == DailougeON.GunSelection && !isCharactorSelection)
                || (GameManager.Instance.SceneName == DailougeON.CharactorSelection && isCharactorSelection))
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
            Unlockallbutton.SetActive(false);
            UnlockAllDilog.SetActive(false);

            isstartAnim = true;

        }
    }

    void Update()
    {
        // Eases the camera toward a point 15 units back along its own forward axis from the item,
        // plus cameraOffset; at 60 fps it closes about 5 × 0.0167 ≈ 8% of the gap each frame,
        // while the rotation snaps to the item's.
        Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, buses[activeObjectIdx].transform.position + -Camera.main.transform.forward * 15f + cameraOffset, Time.deltaTime * 5);
        Camera.main.transform.rotation = buses[activeObjectIdx].transform.rotation;

        if (!ButtonsAnimator.enabled &&
            isstartAnim)
        {
            ButtonsAnimator.enabled = true;
        }

        // Unity reports 0.9 once loading is done and only activation remains, so the bar is shown
        // full at that point.
        if (async != null && async.progress >= 0.9f)
        {
            fillbar.fillAmount = 1f;
        }


    }

    void Start()
    {
        vehcileNumber = 1;
        // Item 1 is always owned, and its key is written before the unlock-all check reads the
        // keys.
        PlayerPrefs.SetInt(itemName + "1", 1);

        CheckUnlockAllButtonShow();

        SetLock();

        ShowAds(5);

        fillbar.fillAmount = 0f;

        if (Preferences.Instance.RemoveAds != 1 &&
            isCharactorSelection)
        {
            AdmobBigBannerAd.Instance.showBigBanner(BigBannerPosition.Left);
        }
    }


    void SetLock()
    {
        // Keys hold 1 for owned and 0 for locked, and 0 is also the default for an unset key; any
        // other value leaves the buttons and price untouched but still refreshes the coin text.
        if (PlayerPrefs.GetInt(itemName + vehcileNumber) == 1)
        {
            lockImage.SetActive(false);
            buyButton.SetActive(false);
            select.SetActive(true);
            price.text = "Owned";

        }
        else if (PlayerPrefs.GetInt(itemName + vehcileNumber) == 0)
        {
            // prices is zero-based, so item 3 reads prices[2].
            price.text = prices[vehcileNumber - 1].ToString();
            lockImage.SetActive(true);
            buyButton.SetActive(true);
            select.SetActive(false);
        }
        totalEarning.text = Preferences.Instance.Coins.ToString();

    }

    void SetSpecsAndGUn()
    {

        // Hides every spec panel, then shows only the current one, so specs needs at least as many
        // entries as buses.
        for (int i = 0; i < buses.Length; i++)
        {

            specs[i].SetActive(false);

        }

        specs[vehcileNumber - 1].SetActive(true);


    }

    public void BackButton()
    {
        if (!isCharactorSelection)
        {
            // Build index 5 from the item screen, 2 from the character screen.
            SceneManager.LoadScene(5);
        }
        else
            SceneManager.LoadScene(2);
    }

    public void BuyButton()
    {
        // Needs enough coins and an unowned item; for example, 500 coins and a price of 300 leave
        // 200 coins, and the item's key is set to 1.
        if (Preferences.Instance.Coins >= prices[vehcileNumber - 1] && PlayerPrefs.GetInt(itemName + vehcileNumber) == 0)
        {
            buyButton.SetActive(false);
            Preferences.Instance.Coins -= prices[vehcileNumber - 1];
            PlayerPrefs.SetInt(itemName + vehcileNumber, 1);
            SetLock();
            // Re-checked after each purchase, so buying the last locked item sets the unlock-all
            // flag and hides its button.
            CheckUnlockAllButtonShow();
        }
        else
        {
            Debug.Log("yOU DON HAVE ENOUGH  CASH");
        }

    }

    public void SelectVehicle()
    {
        if (isCharactorSelection)
        {
            // The character screen records the choice in GameManager; the item screen leaves it in
            // the static vehcileNumber.
            GameManager.Instance.selectedChractor = vehcileNumber;
        }

        if (!isCharactorSelection)
        {
            Loading.SetActive(true);
        }

        StartCoroutine(ADwait());

    }

    /// <summary>
    /// Shows the interstitial for the given sequence number unless ads were removed.
    /// </summary>
    void ShowAds(int sequence)
    {
        if (Preferences.Instance.RemoveAds == 0)
        {
            ConsoliAds.Instance.ShowInterstitial(sequence);
        }
    }

    /// <summary>
    /// Raises the bar by 0.01 every 0.05 s by starting a fresh copy of itself, so an empty bar
    /// takes about 100 steps, roughly 5 s, to fill.
    /// </summary>
    IEnumerator FillBarProccess()
    {
        yield return new WaitForSeconds(0.05f);
        fillbar.fillAmount = fillbar.fillAmount + 0.01f;

        if (fillbar.fillAmount <= 1f)
        {

            StartCoroutine(FillBarProccess());
        }


    }

    /// <summary>
    /// The item screen starts the bar, shows ad sequence 6 and waits 4 s before the extra 0.1 s;
    /// the character screen loads after only the 0.1 s.
    /// </summary>
    IEnumerator ADwait()
    {
        if (!isCharactorSelection)
        {
            StartCoroutine(FillBarProccess());
            ShowAds(6);
            yield return new WaitForSeconds(4);
        }
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(LevelStart());
    }
    IEnumerator LevelStart()
    {

        if (isCharactorSelection)
        {
            // Build index 3 after a character choice, 4 after an item choice.
            async = Application.LoadLevelAsync(3);
        }
        else
        {
            async = Application.LoadLevelAsync(4);
        }

        yield return async;
    }


    public void LeftFun()
    {

        // Stepping left from index 0 wraps to the last item; with four items, 0 becomes 3 and
        // vehcileNumber becomes 4.
        activeObjectIdx--;
        if (activeObjectIdx == -1)
        {

            activeObjectIdx = buses.Length - 1;

        }
        vehcileNumber = activeObjectIdx + 1;

        SetLock();
        SetSpecsAndGUn();
    }


    public void RightFun()
    {

        // Stepping right past the last index wraps to 0, so vehcileNumber becomes 1.
        activeObjectIdx++;
        if (activeObjectIdx == buses.Length)
        {
            activeObjectIdx = 0;

        }
        vehcileNumber = activeObjectIdx + 1;

        SetLock();
        SetSpecsAndGUn();
    }

    void OnEnable()
    {
        // Subscribed only while enabled, so the static purchase event stops calling this screen
        // once it is disabled or destroyed.
        Purchaser.onPurchasedComplete += InappPurchased;
    }

    void OnDisable()
    {
        Purchaser.onPurchasedComplete -= InappPurchased;
    }

    public void UnlockAllGuns()
    {
        if (!isCharactorSelection)
        {
            // Purchaser product index 6 for the item screen, 7 for the character screen.
            Purchaser.Instance.BuyInapp(6);
        }
        else
        {
            Purchaser.Instance.BuyInapp(7);
        }
    }

    /// <summary>
    /// Marks every item owned; the UnlockAll flag itself is written by CheckUnlockAllButtonShow the
    /// next time it runs.
    /// </summary>
    public void InappPurchased()
    {
        for (int i = 1; i <= buses.Length; i++)
        {
            PlayerPrefs.SetInt(itemName + i, 1);
        }
        SetSpecsAndGUn();
        Unlockallbutton.SetActive(false);
        UnlockAllDilog.SetActive(false);
    }



}
