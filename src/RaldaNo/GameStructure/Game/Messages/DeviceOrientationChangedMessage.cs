/*
 * Carries a device orientation change as an immutable pair of the previous and new
 * DeviceOrientation values for the messaging system.
 */
namespace RaldaNo.GameStructure.Game.Messages
{
    using UnityEngine;
    using RaldaNo.Messaging;

    public class DeviceOrientationChangedMessage:BaseMessage
    {
        public readonly DeviceOrientation OldDeviceOrientation;
        public readonly DeviceOrientation NewDeviceOrientation;

        public DeviceOrientationChangedMessage(DeviceOrientation oldDeviceOrientation, DeviceOrientation newDeviceOrientation)
        {
            this.OldDeviceOrientation = oldDeviceOrientation;
            this.NewDeviceOrientation = newDeviceOrientation;
        }

        public override string ToString()
        {
            // Produces a log line such as "DeviceOrientationChangedMessage Old: Portrait, New:
            // LandscapeLeft".
            return string.Format("DeviceOrientationChangedMessage Old: {0}, New: {1}", OldDeviceOrientation, NewDeviceOrientation);
        }
    }
}
