/*
 * Keeps one persistent component that owns a GameCenter instance and exposes static calls that
 * show leaderboards and post scores through it; both calls do nothing while IsActive is false.
 */
namespace RaldaNo.GameCenter.Components
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Events;
    using RaldaNo.GameObjects.Components;
    using RaldaNo.GameObjects.Constants;

    [AddComponentMenu("RaldaNo/GameCenter/GameCenterManager")]
    public class GameCenterManager : SingletonPersistant<GameCenterManager>
    {
        /// <summary>
        /// Leaderboard IDs for Google Play
        /// </summary>
        public List<string> GooglePlayLeaderboardIds = new List<string>();
        /// <summary>
        /// Leaderboard IDs for Apple App store
        /// </summary>
        public List<string> AppStoreLeaderboardIds = new List<string>();

        /// <summary>
        /// Shared by both static calls; it records whether sign-in has succeeded.
        /// </summary>
        GameCenter GC;

        /// <summary>
        /// Setup the game
        /// </summary>
        override protected void GameSetup()
        {
            // Constructing it here starts platform sign-in as soon as the manager is set up,
            // before any leaderboard request.
            GC = new GameCenter();

            base.GameSetup();

        }//--------------------------------------------------------------------------------------

        public static void ShowLeaderboard()
        {
            if (GameCenterManager.IsActive == false) return;
            GameCenterManager.Instance.GC.ShowLeaderBoard();
        }//--------------------------------------------------------------------------------------

        public static void SubmitScoreToLeaderboard(string leaderboardId, int score)
        {
            if (GameCenterManager.IsActive == false) return;
            // The score is passed through unchanged, and leaderboardId must match an ID known to
            // the social platform.
            GameCenterManager.Instance.GC.PostScoreToLeaderBoard(leaderboardId, score);
        }//--------------------------------------------------------------------------------------
    }
}
