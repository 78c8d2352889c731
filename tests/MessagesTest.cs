/*
 * Checks the message bus: listeners are keyed by message type, removing one stops delivery, and
 * each message type describes its values in ToString.
 */
using System.Collections.Generic;
using RaldaNo.GameStructure;
using RaldaNo.GameStructure.Game.Messages;
using RaldaNo.Messaging;
using UnityEngine;
using Xunit;

public class MessagesTest : GameTest
{
    [Fact]
    public void AMessageReachesTheListenersOfItsTypeUntilTheyAreRemoved()
    {
        List<BaseMessage> resolutions = new List<BaseMessage>();
        List<BaseMessage> orientations = new List<BaseMessage>();
        MessageListenerDelegate onResolution = m => { resolutions.Add(m); return true; };
        MessageListenerDelegate onOrientation = m => { orientations.Add(m); return true; };
        GameManager.SafeAddListener<ResolutionChangedMessage>(onResolution);
        GameManager.SafeAddListener<DeviceOrientationChangedMessage>(onOrientation);
        // One instance is sent twice, so Assert.Same can show that the listener got that very
        // object.
        ResolutionChangedMessage message = new ResolutionChangedMessage(new Vector2(640, 960), new Vector2(960, 640));

        Messenger.Send(message);
        GameManager.SafeRemoveListener<ResolutionChangedMessage>(onResolution);
        // This send comes after removal and must not reach the resolution listener; the
        // orientation listener never matches the type.
        Messenger.Send(message);
        GameManager.SafeRemoveListener<DeviceOrientationChangedMessage>(onOrientation);

        Assert.Same(message, Assert.Single(resolutions));
        Assert.Empty(orientations);
    }

    [Fact]
    public void ResolutionOrientationAndUnlockMessagesDescribeTheirValues()
    {
        // The test expects vectors printed with one decimal place.
        Assert.Equal("ResolutionChangedMessage Old: (640.0, 960.0), New: (960.0, 640.0)", new ResolutionChangedMessage(new Vector2(640, 960), new Vector2(960, 640)).ToString());
        Assert.Equal("DeviceOrientationChangedMessage Old: Portrait, New: LandscapeLeft", new DeviceOrientationChangedMessage(DeviceOrientation.Portrait, DeviceOrientation.LandscapeLeft).ToString());
        Assert.Equal("Is Unlocked True", new GameUnlockedMessage(true).ToString());
    }
}
