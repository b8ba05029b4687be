// Stand-in for the ByteDance.Union ad SDK (a plain stand-in, no ad network): a slot keeps what its
// builder is given, and an ad loads at once.
namespace ByteDance.Union
{
    public enum AdOrientation
    {
        Vertical, Horizontal
    }

    public static class SDK
    {
        public static AdNative CreateAdNative() => new AdNative();

        public static void RequestPermissionIfNecessary()
        {
        }
    }

    public class AdNative
    {
        public void LoadRewardVideoAd(AdSlot adSlot, IRewardVideoAdListener listener)
        {
            // The real SDK fetches the ad named by the slot's code id over the network. This stub
            // makes no request and never reports OnError.
            listener.OnRewardVideoAdLoad(new RewardVideoAd { slot = adSlot });
            listener.OnRewardVideoCached();
        }

        public void LoadFullScreenVideoAd(AdSlot adSlot, IFullScreenVideoAdListener listener)
        {
            // The slot is ignored, unlike the real SDK, which requests the ad it names.
            listener.OnFullScreenVideoAdLoad(new FullScreenVideoAd());
            listener.OnFullScreenVideoCached();
        }
    }

    public class AdSlot
    {
        public string CodeId, RewardName, UserID, MediaExtra;
        public int RewardAmount, Width, Height;
        public bool SupportDeepLink;
        public AdOrientation Orientation;

        public class Builder
        {
            readonly AdSlot slot = new AdSlot();

            public Builder SetCodeId(string codeId) { slot.CodeId = codeId; return this; }
            public Builder SetSupportDeepLink(bool support) { slot.SupportDeepLink = support; return this; }
            public Builder SetImageAcceptedSize(int width, int height) { slot.Width = width; slot.Height = height; return this; }
            public Builder SetRewardName(string name) { slot.RewardName = name; return this; }
            public Builder SetRewardAmount(int amount) { slot.RewardAmount = amount; return this; }
            public Builder SetUserID(string id) { slot.UserID = id; return this; }
            public Builder SetMediaExtra(string extra) { slot.MediaExtra = extra; return this; }
            public Builder SetOrientation(AdOrientation orientation) { slot.Orientation = orientation; return this; }

            public AdSlot Build() => slot;
        }
    }

    // A shown ad plays through at once.
    public class RewardVideoAd
    {
        internal AdSlot slot;
        IRewardAdInteractionListener listener;
        public bool IsDownloaded;

        public void SetRewardAdInteractionListener(IRewardAdInteractionListener listener) => this.listener = listener;

        public void ShowRewardVideoAd()
        {
            listener.OnAdShow();
            listener.OnVideoComplete();
            // Verification is always true with the slot's own amount and name. The real SDK passes
            // on the ad network's verdict, which can be false.
            listener.OnRewardVerify(true, slot.RewardAmount, slot.RewardName);
            listener.OnAdClose();
        }
    }

    public class FullScreenVideoAd
    {
        IFullScreenVideoAdInteractionListener listener;
        public bool IsDownloaded;

        public void SetFullScreenVideoAdInteractionListener(IFullScreenVideoAdInteractionListener listener) => this.listener = listener;

        public void ShowFullScreenVideoAd()
        {
            listener.OnAdShow();
            listener.OnVideoComplete();
            // No video error or skip is ever reported here.
            listener.OnAdClose();
        }
    }

    public class ExpressRewardVideoAd
    {
    }

    public class ExpressFullScreenVideoAd
    {
    }

    public interface IRewardVideoAdListener
    {
        void OnError(int code, string message);
        void OnExpressRewardVideoAdLoad(ExpressRewardVideoAd ad);
        void OnRewardVideoAdLoad(RewardVideoAd ad);
        void OnRewardVideoCached();
    }

    public interface IFullScreenVideoAdListener
    {
        void OnError(int code, string message);
        void OnExpressFullScreenVideoAdLoad(ExpressFullScreenVideoAd ad);
        void OnFullScreenVideoAdLoad(FullScreenVideoAd ad);
        void OnFullScreenVideoCached();
    }

    public interface IRewardAdInteractionListener
    {
        void OnAdShow();
        void OnAdVideoBarClick();
        void OnAdClose();
        void OnVideoComplete();
        void OnVideoError();
        void OnRewardVerify(bool rewardVerify, int rewardAmount, string rewardName);
    }

    public interface IFullScreenVideoAdInteractionListener
    {
        void OnAdShow();
        void OnAdVideoBarClick();
        void OnAdClose();
        void OnVideoComplete();
        void OnVideoError();
        void OnSkippedVideo();
    }

    public interface IAppDownloadListener
    {
        void OnIdle();
        void OnDownloadActive(long totalBytes, long currBytes, string fileName, string appName);
        void OnDownloadPaused(long totalBytes, long currBytes, string fileName, string appName);
        void OnDownloadFailed(long totalBytes, long currBytes, string fileName, string appName);
        void OnDownloadFinished(long totalBytes, string fileName, string appName);
        void OnInstalled(string fileName, string appName);
    }
}
