/*
 * Wires the required Button on the same object to open the feedback e-mail when clicked.
 */
namespace RaldaNo.Feedback.Components
{
    using UnityEngine;
    using UnityEngine.UI;

    [RequireComponent(typeof(Button))]
    [AddComponentMenu("RaldaNo/Feedback/ShowFeedbackViewOnButtonClick")]
    public class ShowFeedbackViewOnButtonClick : MonoBehaviour
    {
        void Start()
        {
            // RequireComponent guarantees that the Button exists here.
            GetComponent<Button>().onClick.AddListener(OnClick);
        }

        public void OnClick()
        {
            FeedbackManager.ShowFeedbackView();
        }
    }
}
