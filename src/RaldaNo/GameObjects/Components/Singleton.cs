/*
 * Base of the framework's managers: the component becomes the static Instance when it wakes and
 * sets itself up; its state is saved when the application pauses or quits.
 */
namespace RaldaNo.GameObjects.Components
{
    using UnityEngine;

    public class Singleton<T> : MonoBehaviour where T : Component
    {
        public static T Instance { get; private set; }

        /// <summary>
        /// False until an instance wakes, and again once it is destroyed
        /// </summary>
        public static bool IsActive
        {
            get { return Instance != null; }
        }

        void Awake()
        {
            Instance = this as T;
            GameSetup();
        }//--------------------------------------------------------------------------------------

        void OnDestroy()
        {
            if (Instance == this) Instance = null;
        }//--------------------------------------------------------------------------------------

        /// <summary>
        /// Setup the game
        /// </summary>
        protected virtual void GameSetup()
        {
        }//--------------------------------------------------------------------------------------

        public virtual void SaveState()
        {
        }//--------------------------------------------------------------------------------------

        public virtual void LoadState()
        {
        }//--------------------------------------------------------------------------------------

        void OnApplicationPause(bool paused)
        {
            if (paused) SaveState();
        }//--------------------------------------------------------------------------------------

        void OnApplicationQuit()
        {
            SaveState();
        }//--------------------------------------------------------------------------------------
    }
}
