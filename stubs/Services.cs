/*
 * Stand-ins for the services around the game (not the services): the engine's ad network
 * (Advertisement.Show reports the video finished), its sign-in and leaderboards (signed in unless
 * the host makes it refuse; scores and leaderboard views are recorded), and the store that
 * PaymentManager asks, which answers every purchase unpaid.
 */
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Finished,
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static void Show(string placementId, ShowOptions options)
        {
            Host.Record("Ads Show(\"" + placementId + "\")");
            if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public class LocalUser
    {
        /// <summary>Set by the host to make sign-in fail.</summary>
        public static bool refuses;

        public void Authenticate(Action<bool> callback)
        {
            Host.Record("Social Authenticate " + (refuses ? "refused" : "signed in"));
            callback(!refuses);
        }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform { }
}

namespace UnityEngine
{
    public static class Social
    {
        public static readonly SocialPlatforms.LocalUser localUser = new SocialPlatforms.LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Host.Record("Social ReportScore(" + score + ", \"" + board + "\")");
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            Host.Record("Social ShowLeaderboardUI()");
        }
    }
}

namespace AppStore
{
    using UnityEngine;

    public class Store
    {
        /// <summary>The store the game reaches.</summary>
        public static Store Current = new Store();

        /// <summary>Asks for a purchase; this store answers unpaid.</summary>
        public virtual void Purchase(string productId, Action<bool> onResult)
        {
            Host.Record("Store Purchase(\"" + productId + "\") unpaid");
            onResult(false);
        }
    }
}
