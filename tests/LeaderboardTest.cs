/*
 * Checks leaderboard access through sign-in: the board shows when signed in, a refused sign-in is
 * retried, and a score waits until sign-in succeeds.
 */
using RaldaNo.GameCenter.Components;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

public class LeaderboardTest : GameTest
{
    [Fact]
    public void TheLeaderboardButtonShowsTheLeaderboardWhenSignedIn()
    {
        Start();

        Assert.True(Click("LeaderboardBtn"));

        Assert.Contains("Social ShowLeaderboardUI()", Host.Calls);
    }

    [Fact]
    public void WithoutSignInTheButtonRetriesSignInAndAScoreWaitsForIt()
    {
        LocalUser.refuses = true;
        Start();
        // Clearing drops whatever startup recorded, so only the calls below are compared.
        Host.Calls.Clear();

        Click("LeaderboardBtn");
        GameCenterManager.SubmitScoreToLeaderboard("board", 5);
        // The click and the score each attempt a sign-in, and both are refused.
        Assert.Equal(new[] { "Social Authenticate refused", "Social Authenticate refused" }, Host.Calls);

        LocalUser.refuses = false;
        GameCenterManager.SubmitScoreToLeaderboard("board", 5);
        GameCenterManager.SubmitScoreToLeaderboard("board", 6);
        // Skips the two refused entries and expects one sign-in, then both scores in the order
        // sent.
        Assert.Equal(new[] { "Social Authenticate signed in", "Social ReportScore(5, \"board\")", "Social ReportScore(6, \"board\")" }, Host.Calls.GetRange(2, 3));
    }

    [Fact]
    public void WithoutTheManagerNothingIsShownOrReported()
    {
        GameCenterManager.ShowLeaderboard();
        GameCenterManager.SubmitScoreToLeaderboard("board", 5);

        Assert.Empty(Host.Calls);
    }
}
