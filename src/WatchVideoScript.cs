using UnityEngine;

public class WatchVideoScript : MonoBehaviour {

    public GameObject VideoDilog;

    public void OnCancel()
    {
        // Closing the dialog restores normal time.
        Time.timeScale = 1f;
        VideoDilog.SetActive(false);
    }

    /// <summary>
    /// Only provider 2 is tried here. If it has no video, nothing happens and the dialog stays
    /// open.
    /// </summary>
    public void ShowRewardedVideo()
    {
        //Check for Rewarded Video Ad avaialbe.
        if (ConsoliAds.Instance.IsRewardedVideoAvailable(2))
        {
            //Show the Rewarded video
            ConsoliAds.Instance.ShowRewardedVideo(2);
        }
    }

    void OnEnable()
    {
        //Subscribe to the event that notifies that video rewarded an user.
        ConsoliAds.onRewardedVideoAdCompletedEvent += onRewardedVideoCompleted;
    }
    //Remember to unsubscribe too, to prevent resource leakage.
    void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= onRewardedVideoCompleted;
    }

    void onRewardedVideoCompleted()
    {
    }

}
