/*
 * Stand-in for the Unity engine's player loop (not the engine): the scene's objects, messages by
 * name, frames, coroutines, Invoke, deferred Destroy, cloning as the engine serializes, and the
 * host's part (input, contacts, quitting) for the start and the tests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public string method;
            public double due;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Routine> invokes = new List<Routine>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool loading;
        static int frameCount;
        internal static double time;

        /// <summary>Calls made to the Android side, the ad network, Facebook, sign-in and the store.</summary>
        public static readonly List<string> Calls = new List<string>();

        public static IEnumerable<GameObject> Objects { get { return objects.Where(o => o.activeInHierarchy); } }

        public static void Record(string call)
        {
            Calls.Add(call);
            Console.WriteLine(call);
        }

        /// <summary>Builds a scene: objects made by build wake once it has returned.</summary>
        public static void Load(Action build)
        {
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (GameObject root in objects.Where(o => o.transform.parent == null).ToArray()) Activate(root);
        }

        /// <summary>Turns an object built inside Load into an asset that Instantiate copies.</summary>
        public static GameObject Prefab(GameObject root)
        {
            foreach (Transform t in Tree(root.transform))
            {
                t.gameObject.isAsset = true;
                objects.Remove(t.gameObject);
                components.RemoveAll(c => c.go == t.gameObject);
            }
            return root;
        }

        public static void Frame(float seconds)
        {
            frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            for (bool again = true; again;)
            {
                again = false;
                foreach (Component c in components.ToArray())
                {
                    if (!Ready(c) || c.started) continue;
                    c.started = again = true;
                    Send(c, "Start");
                }
            }
            // FixedUpdate runs once each frame, with that frame's deltaTime; Unity runs it on a
            // fixed timestep, so zero or several times in a frame.
            foreach (string message in new[] { "FixedUpdate", "Update" })
            {
                foreach (Component c in components.ToArray())
                {
                    if (Ready(c) && c.started) Send(c, message);
                }
            }
            foreach (Routine r in routines.ToArray())
            {
                if (routines.Contains(r) && r.frame < frameCount && time >= r.due - 1e-6) Step(r);
            }
            foreach (Routine r in invokes.ToArray())
            {
                if (time < r.due - 1e-6) continue;
                invokes.Remove(r);
                Send(r.owner, r.method);
            }
            Layout();
            Flush();
        }

        /// <summary>Carries out the destroys asked for so far, as the end of a frame does.</summary>
        public static void Flush()
        {
            while (doomed.Count > 0)
            {
                Object[] batch = doomed.ToArray();
                doomed.Clear();
                foreach (Object o in batch)
                {
                    if (o.destroyed) continue;
                    if (o is GameObject go)
                    {
                        DestroyTree(go);
                    }
                    else if (o is Component c)
                    {
                        End(c);
                        c.go.components.Remove(c);
                    }
                }
            }
        }

        public static void Pause(bool paused)
        {
            foreach (Component c in components.ToArray()) if (c.awoken) Send(c, "OnApplicationPause", paused);
        }

        public static void Quit()
        {
            foreach (Component c in components.ToArray()) if (c.awoken) Send(c, "OnApplicationQuit");
        }

        /// <summary>Empties the scene and resets the device, so that the next scene starts from nothing.</summary>
        public static void Clear()
        {
            foreach (GameObject root in objects.Where(o => o.transform.parent == null).ToArray()) DestroyTree(root);
            objects.Clear();
            components.Clear();
            routines.Clear();
            invokes.Clear();
            doomed.Clear();
            Calls.Clear();
            time = 0;
            Time.timeScale = 1;
            Device.Reset();
        }

        public static bool Click(Button button)
        {
            if (button == null || !button.gameObject.activeInHierarchy || !button.enabled || !button.interactable) return false;
            button.onClick.Invoke();
            return true;
        }

        /// <summary>Sends OnPointerDown, OnPointerUp or OnPointerExit to the object's handlers.</summary>
        public static void Pointer(GameObject target, string message)
        {
            foreach (Component c in target.components.ToArray()) Send(c, message, new EventSystems.PointerEventData());
        }

        public static void Drag(ScrollRect scrollRect, float dx)
        {
            RectTransform content = scrollRect.content;
            float range = content.sizeDelta.x - ((RectTransform)scrollRect.transform).sizeDelta.x;
            float x = Mathf.Max(-range, Mathf.Min(0, content.anchoredPosition.x + dx));
            content.anchoredPosition = new Vector2(x, content.anchoredPosition.y);
            // Content is clamped to its range; Unity's default elastic ScrollRect lets it
            // overshoot and spring back.
            scrollRect.onValueChanged.Invoke(new Vector2(range > 0 ? -x / range : 0, 0));
        }

        /// <summary>Delivers OnCollision* or OnTrigger* to self, with other as the object touched.</summary>
        public static void Contact(GameObject self, string message, GameObject other, Vector2 point)
        {
            object arg = message.StartsWith("OnTrigger")
                ? other.GetComponent<Collider2D>()
                : new Collision2D { gameObject = other, contacts = new[] { new ContactPoint2D { point = point } } };
            foreach (Component c in self.components.ToArray()) Send(c, message, arg);
        }

        internal static void Activate(GameObject go)
        {
            if (loading || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                if (c.destroyed) continue;
                if (!c.awoken)
                {
                    c.awoken = true;
                    Send(c, "Awake");
                }
                if (!c.enabledCalled && (!(c is Behaviour b) || b.enabled))
                {
                    c.enabledCalled = true;
                    Send(c, "OnEnable");
                }
            }
            foreach (Transform child in go.transform.children.ToArray()) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Transform t in Tree(go.transform))
            {
                foreach (Component c in t.gameObject.components.ToArray())
                {
                    if (!c.enabledCalled) continue;
                    c.enabledCalled = false;
                    Send(c, "OnDisable");
                }
            }
        }

        internal static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !doomed.Contains(obj)) doomed.Add(obj);
        }

        static void DestroyTree(GameObject go)
        {
            Deactivate(go);
            foreach (Transform t in Tree(go.transform).ToArray())
            {
                foreach (Component c in t.gameObject.components.ToArray()) End(c);
                t.gameObject.destroyed = true;
                objects.Remove(t.gameObject);
            }
            go.transform.SetParent(null, false);
        }

        static void End(Component c)
        {
            if (c.enabledCalled) Send(c, "OnDisable");
            if (c.awoken) Send(c, "OnDestroy");
            c.destroyed = true;
            components.Remove(c);
            routines.RemoveAll(r => r.owner == c);
            invokes.RemoveAll(r => r.owner == c);
        }

        static IEnumerable<Transform> Tree(Transform root)
        {
            yield return root;
            foreach (Transform child in root.children.ToArray())
            {
                foreach (Transform t in Tree(child)) yield return t;
            }
        }

        static bool Ready(Component c)
        {
            return !c.destroyed && c.awoken && c.go.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Routine r = new Routine { owner = owner, routine = routine };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            bool more = false;
            try { more = r.routine.MoveNext(); }
            catch (Exception e) { Console.Error.WriteLine(e); }
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            r.frame = frameCount;
            // Only WaitForSeconds delays a routine here; any other yielded value resumes it on the
            // next frame, where Unity would wait for a nested coroutine or for the end of the
            // frame.
            r.due = time + (r.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        /// <summary>
        /// Places the active children of each HorizontalLayoutGroup left to right from x 0 with the
        /// group's spacing, then widens the group to fit. Unity's group also applies padding and
        /// alignment and does not resize its own RectTransform.
        /// </summary>
        internal static void Layout()
        {
            foreach (HorizontalLayoutGroup group in components.OfType<HorizontalLayoutGroup>().ToArray())
            {
                float x = 0;
                foreach (Transform child in group.transform.children)
                {
                    if (!(child is RectTransform rect) || !child.gameObject.activeSelf) continue;
                    rect.localPosition = new Vector3(x, 0, 0);
                    x += rect.sizeDelta.x + group.spacing;
                }
                if (group.transform is RectTransform own) own.sizeDelta = new Vector2(x, own.sizeDelta.y);
            }
        }

        /// <summary>Calls the method of that name, public or private, looked up the class chain.</summary>
        internal static void Send(Object target, string name, object arg = null)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; method == null && t != null && t != typeof(Object); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod);
                }
                methods[(type, name)] = method;
            }
            // A name that no method matches is skipped silently; Unity's SendMessage logs an error
            // by default when no receiver is found.
            if (method == null) return;
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        internal static T Clone<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
            {
                if (pair.Key is Component c) CopyFields(c, pair.Value, c.GetType(), map);
            }
            copy.transform.SetParent(parent, false);
            Activate(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.activeSelf };
            map[source] = go;
            if (source.transform is RectTransform) go.AddComponent(typeof(RectTransform));
            map[source.transform] = go.transform;
            foreach (Component c in source.components.Skip(1))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
            }
            return go;
        }

        static void CopyFields(object source, object target, Type type, Dictionary<Object, Object> map)
        {
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsSerialized(f)) f.SetValue(target, Copy(f.GetValue(source), map));
                }
            }
        }

        // The engine's own types keep all their state; a script keeps its public and
        // [SerializeField] fields of the types the engine serializes.
        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) return false;
            if (f.DeclaringType.Assembly == typeof(Object).Assembly) return true;
            return (f.IsPublic || f.IsDefined(typeof(SerializeField))) && IsSerializable(f.FieldType);
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsArray) return IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            return t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System");
        }

        static object Copy(object value, Dictionary<Object, Object> map)
        {
            // A null field of a serializable class stays null in the copy; Unity's serializer
            // gives such a field a new empty instance on Instantiate.
            if (value == null || value is string || value.GetType().IsValueType) return value;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                Array a = (Array)array.Clone();
                for (int i = 0; i < a.Length; i++) a.SetValue(Copy(array.GetValue(i), map), i);
                return a;
            }
            if (value is IList list)
            {
                IList l = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) l.Add(Copy(item, map));
                return l;
            }
            object copy = Activator.CreateInstance(value.GetType(), true);
            CopyFields(value, copy, value.GetType(), map);
            return copy;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
