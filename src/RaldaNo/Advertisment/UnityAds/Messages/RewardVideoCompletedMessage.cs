/*
 * Carries the placement of a video ad that has ended and how it ended.
 */
namespace RaldaNo.Advertisment.UnityAds.Messages
{
    using RaldaNo.Messaging;

    public class RewardVideoCompletedMessage : BaseMessage
    {
        public readonly string m_placement;
        public readonly REWARD_VIDEO_STATE m_State;

        public RewardVideoCompletedMessage(string placement, REWARD_VIDEO_STATE state)
        {
            this.m_placement = placement;
            this.m_State = state;
        }//--------------------------------------------------------------------------------------
    }
}
