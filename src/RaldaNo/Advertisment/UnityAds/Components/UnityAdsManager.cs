/*
 * Keeps one persistent component that shows plain (not rewarded) video ads through Unity Ads and
 * sends a RewardVideoCompletedMessage when one has been watched; ShowVideo does nothing while
 * IsActive is false.
 */
namespace RaldaNo.Advertisment.UnityAds.Components
{
    using UnityEngine;
    using UnityEngine.Advertisements;
    using RaldaNo.Advertisment.UnityAds.Messages;
    using RaldaNo.GameObjects.Components;
    using RaldaNo.Messaging;

    [AddComponentMenu("RaldaNo/Advertisment/UnityAdsManager")]
    public class UnityAdsManager : SingletonPersistant<UnityAdsManager>
    {
        public const string VideoPlacement = "video";

        public static void ShowVideo()
        {
            if (UnityAdsManager.IsActive == false) return;
            ShowOptions options = new ShowOptions();
            options.resultCallback = result =>
            {
                if (result == ShowResult.Finished)
                {
                    Messenger.Send(new RewardVideoCompletedMessage(VideoPlacement, REWARD_VIDEO_STATE.COMPLETED));
                }
            };
            Advertisement.Show(VideoPlacement, options);
        }//--------------------------------------------------------------------------------------
    }
}
