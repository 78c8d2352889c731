/*
 * Entry point of the game structure for messages: registers and removes listeners on the
 * Messenger by message type.
 */
namespace RaldaNo.GameStructure
{
    using RaldaNo.Messaging;

    public class GameManager
    {
        public static void SafeAddListener<T>(MessageListenerDelegate handler) where T : BaseMessage
        {
            Messenger.AddListener(typeof(T), handler);
        }//--------------------------------------------------------------------------------------

        public static void SafeRemoveListener<T>(MessageListenerDelegate handler) where T : BaseMessage
        {
            Messenger.RemoveListener(typeof(T), handler);
        }//--------------------------------------------------------------------------------------
    }
}
