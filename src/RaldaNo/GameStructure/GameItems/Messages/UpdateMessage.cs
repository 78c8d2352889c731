/*
 * Carries no data; its type alone signals an update to listeners.
 */
namespace RaldaNo.GameStructure.GameItems.Messages
{
    using RaldaNo.Messaging;

    public class UpdateMessage : BaseMessage
    {
    }
}
