/*
 * Keeps one persistent ad controller that preloads a rewarded video and a full-screen video
 * through the ad SDK, shows them on request and reports the outcome to a callback supplied by the
 * caller. Each load takes one of five slot ids in rotation, driven by a counter saved in
 * PlayerPrefs. A loading flag blocks a second request while one is pending. Loader listeners store
 * the returned ad and clear that flag. Interaction listeners run the stored callback, drop the
 * used ad and start the next load, so a fresh ad is normally queued after each show. Show calls
 * made while no ad is loaded complete at once instead.
 */
using System.Collections.Generic;
using ByteDance.Union;
using UnityEngine;
using UnityEngine.Events;

public class AdManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; later copies destroy themselves in Awake, so only this
    /// one survives scene loads.
    /// </summary>
    public static AdManager instance;

    #region ------------穿山甲------------
    /// <summary>
    /// Read only through the AdNative property below, which creates it on first use.
    /// </summary>
    AdNative adNative;
    /// <summary>
    /// Non-null means a rewarded ad is loaded and waiting to be shown; listeners set it back to
    /// null after close, error or verify so the next load can run.
    /// </summary>
    RewardVideoAd rewardAd;
    /// <summary>
    /// Same role as rewardAd for the full-screen ad.
    /// </summary>
    FullScreenVideoAd fullScreenVideoAd;

    /// <summary>
    /// Set by the Show methods and invoked by the interaction listeners; OnRewardClosed receives
    /// whether the reward was verified.
    /// </summary>
    UnityAction<bool> OnRewardClosed;
    UnityAction OnFullScreenClosed;

    /// <summary>
    /// True from the moment a load request is sent until a loader listener reports success or
    /// error; while true, further load calls do nothing.
    /// </summary>
    bool isRewardAdLoading;
    bool isFullscreenAdLoading;

    #endregion

    void Awake()
    {
        // An instance already exists, so this duplicate removes itself before it can replace the
        // static reference.
        if (instance)
        {
            DestroyImmediate(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
        instance = this;
    }

    #region ------------穿山甲------------

    /// <summary>
    /// Creates the native ad object lazily and asks the SDK for permissions on every read, so each
    /// access of this property repeats that request.
    /// </summary>
    AdNative AdNative
    {
        get
        {
            if (adNative == null)
            {
                adNative = SDK.CreateAdNative();
            }
            SDK.RequestPermissionIfNecessary();

            return adNative;
        }
    }
    #endregion
    private void Start()
    {
        // Both ad types are preloaded here so they can be ready before the first show call.
        name = "AdManager";
        Initialize();
    }

    public void Initialize()
    {
        LoadExpressFullScreenVideoAd();
        LoadExpressRewardAd();
    }

    /// <summary>
    /// Reports true without checking anything.
    /// </summary>
    public bool CanShowAds()
    {
        return true;
    }


    public void LoadExpressRewardAd()
    {
        // A loaded ad is still waiting to be shown, so no new one is fetched.
        if (rewardAd != null)
        {
            Debug.LogError("广告已经加载");
            return;
        }

        // GetInt returns 0 when the key is absent, so the first load uses the first id; for
        // example, a count of 7 gives index 2 and stores 8, cycling through all five ids.
        int count = PlayerPrefs.GetInt("rewardvideo_show_count");
        int index = count % 5;
        string adid = "YOUR_REWARD_CODE_ID_1";
        List<string> rewardList = new List<string>()
        {
            "YOUR_REWARD_CODE_ID_1","YOUR_REWARD_CODE_ID_2","YOUR_REWARD_CODE_ID_3","YOUR_REWARD_CODE_ID_4","YOUR_REWARD_CODE_ID_5",};

        // The counter only advances when a request actually starts, so calls made while one is
        // pending do not skip an id.
        if (!isRewardAdLoading)
        {
            isRewardAdLoading = true;
            adid = rewardList[index];

            Debug.LogError("Advertisements---激励视频广告id"+ adid);
            PlayerPrefs.SetInt("rewardvideo_show_count", count + 1);

            // Portrait slot at 1080x1920 with a reward amount of 3, passed to the SDK along with a
            // fixed user id.
            AdSlot slot = new AdSlot.Builder()
                .SetCodeId(adid)
                .SetSupportDeepLink(true)
                .SetImageAcceptedSize(1080, 1920)
                .SetRewardName("金币") // 奖励的名称
                .SetRewardAmount(3)  // 奖励的数量
                .SetUserID("user1") // 用户id,必传参数
                .SetMediaExtra("media_extra") // 附加参数，可选
                .SetOrientation(AdOrientation.Vertical) //必填参数，期望视频的播放方向
                .Build();
            if (AdNative == null)
            {
                Debug.LogError("--------------------thisAdNative");
            }
            Debug.LogError("--------------------AdNative"); 
            // The listener holds this manager so its callbacks can set rewardAd and clear
            // isRewardAdLoading.
            AdNative.LoadRewardVideoAd(slot, new RewardVideoAdListener(this));
        }
    }


    public void LoadExpressFullScreenVideoAd()
    {
        // Returns without logging when a full-screen ad is already loaded.
        if (fullScreenVideoAd != null) return;
        int count = PlayerPrefs.GetInt("fullscreen_show_count");
        int index = count % 5;
        string adid = "YOUR_FULLSCREEN_CODE_ID_1";
        List<string> fullscreenList = new List<string>()
        {
            "YOUR_FULLSCREEN_CODE_ID_1","YOUR_FULLSCREEN_CODE_ID_2","YOUR_FULLSCREEN_CODE_ID_3","YOUR_FULLSCREEN_CODE_ID_4","YOUR_FULLSCREEN_CODE_ID_5",};
        // The id is picked before the pending check, but the counter is saved only when a request
        // is sent.
        adid = fullscreenList[index];
        Debug.LogError("Advertisements---全屏视频广告id" + adid);
        if (!isFullscreenAdLoading)
        {
            isFullscreenAdLoading = true;
            PlayerPrefs.SetInt("fullscreen_show_count", count + 1);
            AdSlot slot = new AdSlot.Builder()
                .SetCodeId(adid)
                .SetSupportDeepLink(true)
                .SetUserID("user1")
                .SetImageAcceptedSize(1080, 1920)
                .SetOrientation(AdOrientation.Vertical) //必填参数，期望视频的播放方向
                .Build();
            AdNative.LoadFullScreenVideoAd(slot, new FullScreenVideoAdListener(this));
        }
    }

    public void ShowExpressRewardAd(UnityAction<bool> completeMethod)
    {
        if (rewardAd != null)
        {
            // Stored before showing so the interaction listener created next can report back
            // through it.
            OnRewardClosed = completeMethod;
            rewardAd.SetRewardAdInteractionListener(new RewardAdInteractionListener(this));
            rewardAd.ShowRewardVideoAd();
            return;
        }
        // With no ad loaded, the callback receives true immediately, the same value a verified
        // reward gives.
        completeMethod(true);
    }


    public void ShowExpressFullScreenVideoAd(UnityAction completeMethod)
    {
        if (fullScreenVideoAd != null)
        {
            OnFullScreenClosed = completeMethod;
            fullScreenVideoAd.SetFullScreenVideoAdInteractionListener(new FullScreenAdInteractionListener(this));
            fullScreenVideoAd.ShowFullScreenVideoAd();
            return;
        }
        // A null callback is skipped.
        if(completeMethod != null)
        {
            completeMethod();
        }
    }

    #region ------------穿山甲------------

    /// <summary>
    /// Handles load results for rewarded ads; on success the ad becomes the one ShowExpressRewardAd
    /// plays.
    /// </summary>
    private class RewardVideoAdListener : IRewardVideoAdListener
    {
        AdManager adManager;

        public RewardVideoAdListener(AdManager adManager)
        {
            this.adManager = adManager;
        }

        public void OnError(int code, string message)
        {
            adManager.isRewardAdLoading = false;
            Debug.LogError("OnRewardError: " + message);
        }

        public void OnExpressRewardVideoAdLoad(ExpressRewardVideoAd ad)
        {
            Debug.LogError("11111111111111111OnExpressRewardVideoAdLoad");
        }

        public void OnRewardVideoAdLoad(RewardVideoAd ad)
        {
            Debug.LogError("OnRewardVideoAdLoad");

            adManager.rewardAd = null;
            adManager.rewardAd = ad;
            adManager.isRewardAdLoading = false;
        }

        /// <summary>
        /// Marks the stored ad as downloaded once the SDK reports its video cached; nothing happens
        /// if no ad is stored.
        /// </summary>
        public void OnRewardVideoCached()
        {
            Debug.LogError("OnRewardVideoCached");
            if (adManager.rewardAd != null)
            {
                adManager.rewardAd.IsDownloaded = true;
            }
        }
    }

    /// <summary>
    /// Same load handling as RewardVideoAdListener, with less logging and no cache marking.
    /// </summary>
    private class ExpressRewardVideoAdListener : IRewardVideoAdListener
    {
        AdManager adManager;

        public ExpressRewardVideoAdListener(AdManager adManager)
        {
            this.adManager = adManager;
        }

        public void OnError(int code, string message)
        {
            adManager.isRewardAdLoading = false;
        }

        public void OnExpressRewardVideoAdLoad(ExpressRewardVideoAd ad)
        {

        }

        public void OnRewardVideoAdLoad(RewardVideoAd ad)
        {
            Debug.Log("OnRewardVideoAdLoad");

            adManager.rewardAd = null;
            adManager.rewardAd = ad;
            adManager.isRewardAdLoading = false;
        }

        public void OnRewardVideoCached()
        {

        }
    }

    /// <summary>
    /// Created for each rewarded show; turns playback events into a call to the stored callback and
    /// a reload of the next rewarded ad.
    /// </summary>
    class RewardAdInteractionListener : IRewardAdInteractionListener
    {
        AdManager adManager;
        bool isRewardVerify;

        public RewardAdInteractionListener(AdManager adManager)
        {
            this.adManager = adManager;
        }

        public void OnAdShow()
        {

        }

        public void OnAdVideoBarClick()
        {


        }

        /// <summary>
        /// If OnRewardVerify already ran, a new load is pending, so this reload call stops at the
        /// isRewardAdLoading guard and the counter does not advance twice.
        /// </summary>
        public void OnAdClose()
        {
            adManager.rewardAd = null;
            adManager.LoadExpressRewardAd();
            Debug.Log("rewardVideoAd close");
            Debug.LogError("Advertisements---激励视频广告rewardVideoAd close");
        }

        public void OnVideoComplete()
        {
        }

        public void OnVideoError()
        {
            // Reports failure to the caller before freeing the slot and requesting a replacement.
            adManager.OnRewardClosed(false);
            adManager.rewardAd = null;
            adManager.LoadExpressRewardAd();
            Debug.LogError("Advertisements---激励视频广告rewardVideoAd error");
        }

        public void OnRewardVerify(bool rewardVerify, int rewardAmount, string rewardName)
        {
            // Passes the SDK's verify result straight to the caller; the amount and name arguments
            // are not used.
            adManager.OnRewardClosed(rewardVerify);

            adManager.rewardAd = null;
            adManager.LoadExpressRewardAd();
            Debug.LogError("Advertisements---激励视频广告OnRewardVerify");
            isRewardVerify = rewardVerify;
        }
    }

    /// <summary>
    /// Handles load results for full-screen ads; on success the ad becomes the one
    /// ShowExpressFullScreenVideoAd plays.
    /// </summary>
    private class FullScreenVideoAdListener : IFullScreenVideoAdListener
    {
        AdManager adManager;

        public FullScreenVideoAdListener(AdManager adManager)
        {
            this.adManager = adManager;
        }

        public void OnError(int code, string message)
        {
            adManager.isFullscreenAdLoading = false;
            Debug.LogError("OnFullScreenError: " + message);
        }

        public void OnExpressFullScreenVideoAdLoad(ExpressFullScreenVideoAd ad)
        {

        }

        public void OnFullScreenVideoAdLoad(FullScreenVideoAd ad)
        {
            Debug.Log("OnFullScreenAdLoad");
            adManager.fullScreenVideoAd = ad;
            adManager.isFullscreenAdLoading = false;
        }

        /// <summary>
        /// Marks the stored full-screen ad as downloaded when its video is cached, if one is
        /// stored.
        /// </summary>
        public void OnFullScreenVideoCached()
        {
            Debug.Log("OnFullScreenVideoCached");
            if (adManager.fullScreenVideoAd != null)
            {
                adManager.fullScreenVideoAd.IsDownloaded = true;
            }
        }
    }

    /// <summary>
    /// Same load handling as FullScreenVideoAdListener, with no cache marking.
    /// </summary>
    public class ExpressFullScreenVideoAdListener : IFullScreenVideoAdListener
    {
        AdManager adManager;

        public ExpressFullScreenVideoAdListener(AdManager adManager)
        {
            this.adManager = adManager;
        }

        public void OnError(int code, string message)
        {
            adManager.isFullscreenAdLoading = false;
        }

        public void OnExpressFullScreenVideoAdLoad(ExpressFullScreenVideoAd ad)
        {

        }

        public void OnFullScreenVideoAdLoad(FullScreenVideoAd ad)
        {
            Debug.Log("OnFullScreenAdLoad");
            adManager.fullScreenVideoAd = ad;
            adManager.isFullscreenAdLoading = false;
        }

        public void OnFullScreenVideoCached()
        {

        }
    }

    /// <summary>
    /// Created for each full-screen show; forwards close to the stored callback and queues the next
    /// ad.
    /// </summary>
    class FullScreenAdInteractionListener : IFullScreenVideoAdInteractionListener
    {
        AdManager adManager;

        public FullScreenAdInteractionListener(AdManager adManager)
        {
            this.adManager = adManager;
        }

        public void OnAdShow()
        {
            
        }

        public void OnAdVideoBarClick()
        {

        }

        public void OnAdClose()
        {
            // The caller's callback runs before the ad is dropped and the next one requested.
            if (adManager.OnFullScreenClosed != null)
            {
                adManager.OnFullScreenClosed();
            }
            adManager.fullScreenVideoAd = null;
            adManager.LoadExpressFullScreenVideoAd();


        }

        public void OnVideoComplete()
        {

        }

        public void OnVideoError()
        {
            // On playback error the slot is freed and refilled.
            adManager.fullScreenVideoAd = null;
            adManager.LoadExpressFullScreenVideoAd();
            Debug.LogError("Advertisements---全屏视频广告OnVideoError");
        }

        public void OnSkippedVideo()
        {

        }
    }

    /// <summary>
    /// Only logs each download state change.
    /// </summary>
    class AppDownloadListener : IAppDownloadListener
    {
        AdManager adManager;

        public AppDownloadListener(AdManager adManager)
        {
            this.adManager = adManager;
        }

        public void OnIdle()
        {

        }

        public void OnDownloadActive(long totalBytes, long currBytes, string fileName, string appName)
        {
            Debug.Log("下载中，点击下载区域暂停");
        }

        public void OnDownloadPaused(long totalBytes, long currBytes, string fileName, string appName)
        {
            Debug.Log("下载暂停，点击下载区域继续");
        }

        public void OnDownloadFailed(long totalBytes, long currBytes, string fileName, string appName)
        {
            Debug.LogError("下载失败，点击下载区域重新下载");
        }

        public void OnDownloadFinished(long totalBytes, string fileName, string appName)
        {
            Debug.Log("下载完成，点击下载区域重新下载");
        }

        public void OnInstalled(string fileName, string appName)
        {
            Debug.Log("安装完成，点击下载区域打开");
        }
    }

    #endregion
}
