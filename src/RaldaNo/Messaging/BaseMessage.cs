/*
 * Base of every message sent through the Messenger; its type selects the listeners.
 */
namespace RaldaNo.Messaging
{
    public class BaseMessage
    {
    }
}
