/*
 * Carries whether the game is unlocked as a single readonly flag that is set at construction.
 */
namespace RaldaNo.GameStructure.Game.Messages
{
    using UnityEngine;
    using RaldaNo.Messaging;

    public class GameUnlockedMessage:BaseMessage
    {
        public readonly bool IsUnlocked;

        public GameUnlockedMessage(bool isUnlocked)
        {
            this.IsUnlocked = isUnlocked;

        }//--------------------------------------------------------------------------------------

        public override string ToString()
        {
            // Formats as "Is Unlocked True" or "Is Unlocked False".
            return string.Format("Is Unlocked {0}", IsUnlocked);
        }
    }
}
