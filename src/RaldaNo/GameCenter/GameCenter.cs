/*
 * Wraps Unity's Social API: it starts authentication on construction, remembers success in a flag,
 * and posts scores either straight away or after a fresh sign-in. Authentication and score reports
 * finish asynchronously in callbacks, so the flag stays false until the platform answers.
 */
namespace RaldaNo.GameCenter
{
    using UnityEngine;
    using UnityEngine.SocialPlatforms;
    using UnityEngine.SocialPlatforms.GameCenter;
    using RaldaNo.GameObjects.Components;

    public class GameCenter
    {
        /// <summary>
        /// Set only by authentication callbacks and never cleared, so one success lasts for the
        /// lifetime of this object.
        /// </summary>
        bool loginSuccessful = false;

        public GameCenter()
        {
            SignIn();
        }//--------------------------------------------------------------------------------------

        void SignIn()
        {
            // Returns at once and the callback runs later, so a caller can still see
            // loginSuccessful as false right after construction.
            Social.localUser.Authenticate(success =>
            {
                if (success)
                {
                    loginSuccessful = true;
                }
                else
                {
                }
            });
        }//--------------------------------------------------------------------------------------


        public void ShowLeaderBoard()
        {
            if (loginSuccessful)
            {
                Social.ShowLeaderboardUI();
            }
            else
            {
                // Without a recorded login, a request here only retries sign-in.
                SignIn();
            }
        }//--------------------------------------------------------------------------------------

        public void PostScoreToLeaderBoard(string lId, int _score)
        {
            if (loginSuccessful)
            {
                Social.ReportScore(_score, lId, success =>
                {
                    if (success)
                    {
                        Debug.Log("Reported score successfully");
                    }
                    else
                    {
                        Debug.Log("Failed to report score");
                    }
                });
            }
            else
            {
                // When not yet signed in, the score is held in the closure and reported only if
                // this new sign-in succeeds; a failed sign-in reports nothing.
                Social.localUser.Authenticate(loginSuccess =>
                {
                    if (loginSuccess)
                    {
                        loginSuccessful = true;
                        Social.ReportScore(_score, lId, submitSuccess =>
                        {
                            if (submitSuccess)
                            {
                                Debug.Log("Reported score successfully");
                            }
                            else
                            {
                                Debug.Log("Failed to report score");
                            }
                        });
                    }
                    else
                    {
                    }
                });

            }

        }//--------------------------------------------------------------------------------------
    }
}
