/*
 * Clicks the feedback button and expects a recorded email request whose body puts the app's
 * product, version, identifier and engine lines below a separator.
 */
using UnityEngine;
using Xunit;

public class FeedbackTest : GameTest
{
    [Fact]
    public void TheFeedbackButtonAsksAndroidForAnEmailCarryingTheAppDetails()
    {
        Start();

        Assert.True(Click("FeedbackBtn"));

        string body = "\n\n----\nProduct: Gear Crusher\nVersion: 1.0\nIdentifier: com.example.gearcrusher\nEngine: stand-in";
        Assert.Contains("Android _SendEmail(\"Feedback\", \"" + body + "\", \"feedback@example.com\")", Host.Calls);
    }
}
