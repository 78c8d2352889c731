/*
 * Wires the required Button on the same object to show the leaderboard, or retry sign-in, when
 * clicked.
 */
namespace RaldaNo.GameCenter.Components
{
    using UnityEngine;
    using UnityEngine.UI;

    [RequireComponent(typeof(Button))]
    [AddComponentMenu("RaldaNo/GameCenter/ShowLeaderboardOnButtonClick")]
    public class ShowLeaderboardOnButtonClick : MonoBehaviour
    {
        void Start()
        {
            // RequireComponent guarantees that this Button exists.
            GetComponent<Button>().onClick.AddListener(OnClick);
        }

        public void OnClick()
        {
            GameCenterManager.ShowLeaderboard();
        }
    }
}
