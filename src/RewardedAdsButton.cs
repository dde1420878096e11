/*
 * Shows a rewarded ad from one button. The button is hidden by scaling it to zero until the
 * placement is ready, either at Start or later when OnUnityAdsReady fires for that placement. A
 * click shows the ad. The finish result is passed to subscribers: Finished raises OnAdsSuccess and
 * Skipped raises OnAdsHalfSuccess. The button is then hidden again and the listener removed, so
 * after one finished showing it no longer reacts to ad events.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class RewardedAdsButton : MonoBehaviour, IUnityAdsListener
{
    Button myButton;
    bool CanUse = false;
    string gameId = "YOUR_GAME_ID";
    public string myPlacementId = "rewardedVideo";

    public delegate void AdsDelegate(RewardedAdsButton sender);

    /// <summary>
    /// Subscribers receive this button as sender. No event is raised for a failed ad.
    /// </summary>
    public event AdsDelegate OnAdsSuccess;
    public event AdsDelegate OnAdsHalfSuccess;

    void Start()
    {
         //脚本组件绑定
        myButton = GetComponent<Button>();
        //广告是否已就绪
        CanUse = Advertisement.IsReady(myPlacementId);
        if (CanUse)
        {
            myButton.transform.localScale = Vector3.one;
        }
        else
        {
            myButton.transform.localScale = Vector3.zero;
        }

        //开关是否为空
        if (myButton)
        {
            //监视到有点击动作，同时调用绑定的函数ShowRewardedVideo
            myButton.onClick.AddListener(ShowRewardedVideo);

        }
        //监听绑定
        Advertisement.AddListener(this);
        Advertisement.Initialize(gameId, false);
    }

    void OnDestroy()
    {
        Advertisement.RemoveListener(this);
    }

    void ShowRewardedVideo()
    {
        Advertisement.Show(myPlacementId);
    }

    //退出时的广告视频观看情况
    public void OnUnityAdsDidFinish(string placementId, ShowResult showResult)
    {
        // The placement ID is not checked here, so a finish on any placement triggers these events
        // while this listener is registered.
        if (showResult == ShowResult.Finished)
        {
            if (OnAdsSuccess != null)
            {
                OnAdsSuccess(this);
            }
        }
        else if (showResult == ShowResult.Skipped)
        {
            if (OnAdsHalfSuccess != null)
            {
                OnAdsHalfSuccess(this);
            }
        }
        else if (showResult == ShowResult.Failed)
        {

        }

        //完成后图标和脚本都去除避免再次触发
        try
        {
            // Hides the button by scale rather than deactivating it, so the GameObject stays
            // active.
            transform.localScale = Vector3.zero;
            myButton.transform.localScale = Vector3.zero;
            Advertisement.RemoveListener(this);
        }
        catch
        {

        }
    }

    //监听是否广告是否可点击
    public void OnUnityAdsReady(string placementId)
    {
        // Ready notices for other placements are ignored.
        if (placementId == myPlacementId)
        {
            CanUse = true;
            myButton.transform.localScale = Vector3.one;
        }
    }
    public void OnUnityAdsDidError(string message)
    {
    }

    public void OnUnityAdsDidStart(string placementId)
    {
    }
}
