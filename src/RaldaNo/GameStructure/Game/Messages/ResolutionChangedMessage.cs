/*
 * Carries a screen resolution change as readonly old and new Vector2 values that are fixed at
 * construction.
 */
namespace RaldaNo.GameStructure.Game.Messages
{
    using UnityEngine;
    using RaldaNo.Messaging;

    public class ResolutionChangedMessage:BaseMessage
    {
        public readonly Vector2 OldResolution;
        public readonly Vector2 NewResolution;

        public ResolutionChangedMessage(Vector2 oldResolution, Vector2 newResolution)
        {
            this.OldResolution = oldResolution;
            this.NewResolution = newResolution;
        }//--------------------------------------------------------------------------------------

        public override string ToString()
        {
            // Each Vector2 is rendered by its own ToString, so the exact number format follows
            // Unity's Vector2 formatting.
            return string.Format("ResolutionChangedMessage Old: {0}, New: {1}", OldResolution, NewResolution);
        }
    }
}
