/*
 * Turns Unity's reported dpi into a scale factor and a physical screen size in inches, falling
 * back to DefaultDpi when the platform reports zero.
 */
namespace RaldaNo.Display.Placement
{
    public static class DisplayMetrics
    {
        public static float DefaultDpi = 160;

        public static bool IsSystemDpiAvailable()
        {
            return !UnityEngine.Mathf.Approximately(UnityEngine.Screen.dpi, 0f);
        }

        public static float GetDpi()
        {
            return IsSystemDpiAvailable() ? UnityEngine.Screen.dpi : DefaultDpi;
        }

        public static float GetScale()
        {
            // At 320 dpi this gives 2; without a system dpi it gives 1.
            return GetDpi() / DefaultDpi;
        }

        public static float GetPhysicalHeight()
        {
            return UnityEngine.Screen.height / GetDpi();
        }

        public static float GetPhysicalWidth()
        {
            return (UnityEngine.Screen.width / GetDpi());
        }
    }
}
