/*
 * Stand-ins for outside libraries that no registry serves (not the libraries): the Facebook SDK's
 * app events (recorded and printed), a save-game store that writes one file per identifier under
 * the persistent data path and hands the format to System.Text.Json, and iTween's ValueTo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        public static bool IsInitialized { get; internal set; }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            Host.Record("Facebook Init");
            IsInitialized = true;
            onInitComplete();
        }

        public static void ActivateApp()
        {
            Host.Record("Facebook ActivateApp");
        }

        public static void LogAppEvent(string logEvent, float? valueToSum, Dictionary<string, object> parameters)
        {
            // valueToSum is ignored here, and a null parameters dictionary throws, whereas the
            // Facebook SDK sends the sum and accepts null parameters.
            Host.Record("Facebook LogAppEvent(\"" + logEvent + "\", " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + ")");
        }
    }
}

namespace BayatGames.SaveGameFree.Serializers
{
    public interface ISaveGameSerializer
    {
        void Serialize<T>(T obj, Stream stream);

        T Deserialize<T>(Stream stream);
    }

    public class SaveGameBinarySerializer : ISaveGameSerializer
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// Writes JSON despite the name; SaveGameFree's binary serializer uses .NET's
        /// BinaryFormatter, so its files differ from these.
        /// </summary>
        public void Serialize<T>(T obj, Stream stream) { JsonSerializer.Serialize(stream, obj, options); }

        public T Deserialize<T>(Stream stream) { return JsonSerializer.Deserialize<T>(stream, options); }
    }
}

namespace BayatGames.SaveGameFree
{
    using BayatGames.SaveGameFree.Serializers;

    public static class SaveGame
    {
        static string PathOf(string identifier) { return Path.Combine(Application.persistentDataPath, identifier); }

        public static void Save<T>(string identifier, T obj, ISaveGameSerializer serializer)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            using (FileStream stream = File.Create(PathOf(identifier))) serializer.Serialize(obj, stream);
        }

        public static T Load<T>(string identifier, T defaultValue, ISaveGameSerializer serializer)
        {
            if (!File.Exists(PathOf(identifier))) return defaultValue;
            using (FileStream stream = File.OpenRead(PathOf(identifier))) return serializer.Deserialize<T>(stream);
        }
    }
}

public class iTween : MonoBehaviour
{
    float from, to, duration, elapsed;
    string onUpdate, onComplete;
    GameObject completeTarget;

    /// <summary>Each frame sends onupdate with the value between from and to; at the end, oncomplete.</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.from = Convert.ToSingle(args["from"]);
        tween.to = Convert.ToSingle(args["to"]);
        tween.duration = Convert.ToSingle(args["time"]);
        tween.onUpdate = (string)args["onupdate"];
        tween.onComplete = (string)args["oncomplete"];
        tween.completeTarget = (GameObject)args["oncompletetarget"] ?? target;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        // Progress is linear here; iTween's ValueTo eases with easeOutExpo unless an easetype is
        // given, and this stub reads no easetype.
        float t = duration > 0 ? Math.Min(1, elapsed / duration) : 1;
        if (onUpdate != null) gameObject.SendMessage(onUpdate, from + (to - from) * t);
        if (t < 1) return;
        if (onComplete != null) completeTarget.SendMessage(onComplete);
        Destroy(this);
    }
}
