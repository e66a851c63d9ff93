// Stand-in for the ad SDK, which is not rebuilt: a rewarded video, when one is loaded, plays to its
// end at once.
using System;
using BrireLio.Interfaces;

namespace BrireLio.Interfaces
{
    public interface IRewardedVideoAds
    {
        bool IsRewardedVideoAvailable(int placement);
        void ShowRewardedVideoAd(int placement);
    }
}

namespace BrireLio.EasyMonetizer
{
    public class EasyMonetizer : IRewardedVideoAds
    {
        public static EasyMonetizer Instance = new EasyMonetizer();
        public static event Action OnRewardedVideoCompleted;
        public bool videoLoaded = true;

        public bool IsRewardedVideoAvailable(int placement) { return videoLoaded; }

        public void ShowRewardedVideoAd(int placement)
        {
            if (videoLoaded) OnRewardedVideoCompleted?.Invoke();
        }
    }
}
