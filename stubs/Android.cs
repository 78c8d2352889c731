/*
 * Stand-in for the game's Android activity, reached through the engine's Java bridge (not the
 * activity): "com.unity3d.player.UnityPlayer"'s currentActivity records and prints each call. For
 * ShowRewardVideo it plays the ad network's part: the video completes and the activity sends
 * OnAndroidRewardVideoComplete to the object named "WICGameManager", as its UnitySendMessage would.
 */
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public void Call(string methodName, params object[] args)
        {
            Host.Record("Android " + methodName + "(" + string.Join(", ", args.Select(a => "\"" + a + "\"")) + ")");
            if (methodName == "ShowRewardVideo")
            {
                GameObject manager = GameObject.Find("WICGameManager");
                if (manager != null) manager.SendMessage("OnAndroidRewardVideoComplete");
            }
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaClass(string className) { this.className = className; }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new()
        {
            if (className != "com.unity3d.player.UnityPlayer" || fieldName != "currentActivity") throw new InvalidOperationException("No field " + className + "." + fieldName);
            return new T();
        }
    }
}
