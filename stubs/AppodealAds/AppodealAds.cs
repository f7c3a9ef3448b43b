// Stand-in for the Appodeal ads plug-in, written for this project: the client that the game's
// AppodealAdsClientFactory returns. It shows no ad; a rewarded video counts as watched at once and the
// game's listener is told.
namespace AppodealAds.Unity.Common
{
    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoFinished(double amount, string name);
    }

    public interface IAppodealAdsClient
    {
        void setRewardedVideoCallbacks(IRewardedVideoAdListener listener);

        bool show(int adTypes);
    }
}

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int REWARDED_VIDEO = 128;
    }
}

namespace AppodealAds.Unity.Android
{
    using AppodealAds.Unity.Api;
    using AppodealAds.Unity.Common;

    public class AndroidAppodealClient : IAppodealAdsClient
    {
        private IRewardedVideoAdListener _rewardedVideoListener;

        public void setRewardedVideoCallbacks(IRewardedVideoAdListener listener)
        {
            _rewardedVideoListener = listener;
        }

        public bool show(int adTypes)
        {
            UnityEngine.Debug.Log("[Appodeal] show " + adTypes);
            if (adTypes == Appodeal.REWARDED_VIDEO && _rewardedVideoListener != null)
            {
                _rewardedVideoListener.onRewardedVideoFinished(1, "reward");
            }
            return true;
        }
    }
}
