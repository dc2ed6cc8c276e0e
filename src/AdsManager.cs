using UnityEngine.Advertisements;
using UnityEngine;

/// <summary>
/// Shows the AdMob interstitial that UIManager.Start creates, the rewarded video and the more-games window.
/// </summary>
public class AdsManager : MonoBehaviour {
    private static AdsManager _instance;
    public static AdsManager Instance {
        get { return _instance; }
    }

    void Awake() {
        _instance = this;
    }

    public void ShowInterstitial()
    {
        AdmobPlugin.ShowInterstitial();
    }

    public void ShowRewardedVideoAds()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            Advertisement.Show("rewardedVideo", new ShowOptions());
        }
    }

    public void ShowMoreGames()
    {
        UIManager.Instance.moreGamesWindow.SetActive(true);
    }
}
