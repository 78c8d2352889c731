/*
 * Extends the singleton base so that its object survives scene loads.
 */
namespace RaldaNo.GameObjects.Components
{
    using UnityEngine;

    public class SingletonPersistant<T> : Singleton<T> where T : Component
    {
        /// <summary>
        /// Sends dont destroy on load message for object, makes it persistat bettwen scnenes
        /// </summary>
        override protected void GameSetup()
        {
            // This applies to the whole GameObject, so its sibling components and children persist
            // along with it.
            DontDestroyOnLoad(gameObject);

            base.GameSetup();
        }//--------------------------------------------------------------------------------------
    }
}
