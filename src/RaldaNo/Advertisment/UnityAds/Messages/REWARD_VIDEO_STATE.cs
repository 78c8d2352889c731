/*
 * How a video ad ended.
 */
namespace RaldaNo.Advertisment.UnityAds.Messages
{
    public enum REWARD_VIDEO_STATE
    {
        COMPLETED,
    }
}
