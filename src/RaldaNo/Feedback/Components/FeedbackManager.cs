/*
 * Holds the feedback recipient, subject and body on one persistent component and, on request,
 * localises the text and asks the current Android activity to compose the e-mail.
 */
namespace RaldaNo.Feedback.Components
{
    using UnityEngine;
    using UnityEngine.Events;
    using RaldaNo.GameObjects.Components;
    using RaldaNo.Localisation.Components;

    [AddComponentMenu("RaldaNo/Feedback/FeedbackManager")]
    public class FeedbackManager : SingletonPersistant<FeedbackManager>
    {
        public string to;
        public string subject;
        public string body;


        /// <summary>
        /// Setup the game
        /// </summary>
        override protected void GameSetup()
        {
            base.GameSetup();

        }//--------------------------------------------------------------------------------------


        public static void ShowFeedbackView()
        {
            if (FeedbackManager.IsActive == false) return;
            // Both JNI wrappers sit in using blocks, so their Java references are released once
            // the call returns.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    string subject = I18nManager.__(FeedbackManager.Instance.subject);
                    // The body gets the product name, version, identifier and Unity version as
                    // extra arguments; the stored fields keep their keys for the next time.
                    string body = I18nManager.__(FeedbackManager.Instance.body, Application.productName, Application.version, Application.identifier, Application.unityVersion);
                    // _SendEmail takes the subject, the body, then the recipient, in that order.
                    jo.Call("_SendEmail", subject, body, FeedbackManager.Instance.to);
                }
            }
        }//--------------------------------------------------------------------------------------
    }
}
