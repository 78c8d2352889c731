/*
 * Typed preferences over the engine's PlayerPrefs; a bool is stored as 1 or 0.
 */
namespace RaldaNo.Preferences
{
    using UnityEngine;

    public class PreferencesFactory
    {
        public static bool HasKey(string key)
        {
            return PlayerPrefs.HasKey(key);
        }//--------------------------------------------------------------------------------------

        public static void SetBool(string key, bool value)
        {
            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }//--------------------------------------------------------------------------------------
    }
}
