// Stand-in for the Unity engine: the player loop (frames of 0.02 s, Start, Update, coroutines),
// object lifetimes, Instantiate, scene loading, and the hooks the host program (the example)
// uses to register scenes and prefabs, step frames and quit. Written for this project only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Host
    {
        internal const float Step = 0.02f;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        internal static string activeScene, nextScene;
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(Object target, float at)> doomed = new List<(Object, float)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
        static bool running;

        public static IReadOnlyList<GameObject> Roots => roots;

        public static void AddScene(string name, Action build) => scenes[name] = build;

        /// <summary>What Resources.Load(path) returns.</summary>
        public static void AddResource(string path, Object prefab) => prefabs[path] = prefab;

        /// <summary>Takes a root object built outside the running scene out of it: an asset to Instantiate.</summary>
        public static T Prefab<T>(T root) where T : Object
        {
            GameObject go = Owner(root);
            roots.Remove(go);
            go.asset = true;
            return root;
        }

        /// <summary>One frame: fixed step, Start, Update, coroutines, then destroys and a scene load.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            Time.deltaTime = Step * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += Step;
            // Only coroutines waiting on WaitForFixedUpdate run in this step. No script's
            // FixedUpdate or LateUpdate method is ever called, unlike Unity, which calls
            // FixedUpdate on each fixed step and LateUpdate after every Update.
            if (Time.timeScale > 0)
                Resume(true);
            // What a Start creates starts in the same frame, before any Update.
            List<MonoBehaviour> fresh;
            while ((fresh = behaviours.Where(b => !b.started && b && b.isActiveAndEnabled).ToList()).Count > 0)
            {
                foreach (MonoBehaviour b in fresh)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in behaviours.ToArray().Where(b => b.started && b && b.isActiveAndEnabled))
                Call(b, "Update");
            Resume(false);
            foreach (var d in doomed.Where(d => d.at <= Time.time).ToList())
            {
                doomed.Remove(d);
                Kill(d.target);
            }
            if (nextScene != null)
                Load();
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Step); i++)
                Frame();
        }

        public static void Quit()
        {
            // Only OnApplicationQuit is sent here. Scripts get no OnDisable or OnDestroy and
            // nothing is destroyed, unlike Unity, which tears the scene down after this message
            // when the player quits.
            foreach (MonoBehaviour b in behaviours.ToArray().Where(b => b && b.isActiveAndEnabled))
                Call(b, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        /// <summary>Back to a program that has just started: nothing loaded, time at 0.</summary>
        public static void Reset()
        {
            foreach (GameObject root in roots.ToArray())
                Kill(root);
            behaviours.Clear();
            routines.Clear();
            doomed.Clear();
            assets.Clear();
            activeScene = nextScene = null;
            running = false;
            Time.timeScale = 1;
            Time.time = Time.realtimeSinceStartup = Time.deltaTime = 0;
            Time.frameCount = 0;
            PlayerPrefs.Reload();
        }

        static void Load()
        {
            string name = nextScene;
            nextScene = null;
            foreach (GameObject root in roots.Where(r => !r.keep).ToArray())
                Kill(root);
            activeScene = name;
            running = false;
            scenes[name]();
            running = true;
            GameObject[] born = roots.Where(r => !r.live).ToArray();
            foreach (GameObject g in Tree(born))
                g.live = true;
            foreach (GameObject root in born.Where(r => r.activeSelf))
                Propagate(root, true);
        }

        internal static GameObject Owner(Object o) => o as GameObject ?? ((Component)o).gameObject;

        internal static IEnumerable<GameObject> Tree(IEnumerable<GameObject> tops)
        {
            foreach (GameObject top in tops.ToArray())
            {
                yield return top;
                foreach (GameObject g in Tree(top.transform.children.Select(c => c.gameObject)))
                    yield return g;
            }
        }

        internal static void Born(GameObject go)
        {
            roots.Add(go);
            go.live = running;
        }

        internal static void Unlink(Transform t)
        {
            if (t.parentTransform != null) t.parentTransform.children.Remove(t);
            else roots.Remove(t.gameObject);
        }

        internal static void Link(Transform t)
        {
            if (t.parentTransform != null) t.parentTransform.children.Add(t);
            else if (!t.gameObject.asset) roots.Add(t.gameObject);
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (go.live && was != go.activeInHierarchy)
                Propagate(go, !was);
        }

        static void Propagate(GameObject go, bool on)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (on) Wake(b); else Sleep(b);
            }
            foreach (Transform child in go.transform.children.ToArray().Where(c => c.gameObject.activeSelf))
                Propagate(child.gameObject, on);
        }

        /// <summary>Awake once, then OnEnable, when a script comes alive on an active object.</summary>
        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                behaviours.Add(b);
                Call(b, "Awake");
            }
            if (b && b.enabled && !b.enabledCalled && b.gameObject.activeInHierarchy)
            {
                b.enabledCalled = true;
                Call(b, "OnEnable");
            }
        }

        /// <summary>OnDisable, and the script's coroutines stop.</summary>
        internal static void Sleep(MonoBehaviour b)
        {
            StopCoroutines(b);
            if (!b.enabledCalled)
                return;
            b.enabledCalled = false;
            Call(b, "OnDisable");
        }

        internal static void StopCoroutines(MonoBehaviour b) => routines.RemoveAll(r => r.owner == (object)b);

        internal static void Destroy(Object target, float delay)
        {
            if (target)
                doomed.Add((target, Time.time + delay));
        }

        /// <summary>
        /// Destroyed scripts get OnDisable through Sleep but never OnDestroy, unlike Unity, which
        /// calls OnDestroy on each script that had woken. A Transform is removed like any other
        /// component here, whereas Unity refuses to destroy it and logs an error.
        /// </summary>
        static void Kill(Object target)
        {
            if (!target)
                return;
            if (target is Component component)
            {
                if (component is MonoBehaviour b && b.gameObject.activeInHierarchy) Sleep(b);
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                return;
            }
            var go = (GameObject)target;
            if (go.live && go.activeInHierarchy)
                Propagate(go, false);
            Unlink(go.transform);
            foreach (GameObject g in Tree(new[] { go }))
            {
                g.destroyed = true;
                foreach (Component c in g.components)
                    c.destroyed = true;
            }
            behaviours.RemoveAll(b => b.destroyed);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            // The routine starts even when the owner's object is inactive and runs to its first
            // yield; Resume then drops it on its next pass. Unity instead refuses to start a
            // coroutine on an inactive object and logs an error.
            var c = new Coroutine { owner = owner, routine = routine };
            if (Advance(c))
                routines.Add(c);
            return c;
        }

        static bool Advance(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext())
                    return false;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
            c.frame = Time.frameCount;
            if (c.routine.Current is WaitForSeconds w) c.until = Time.time + w.seconds;
            if (c.routine.Current is WaitForSecondsRealtime r) c.until = Time.realtimeSinceStartup + r.seconds;
            return true;
        }

        static void Resume(bool fixedStep)
        {
            foreach (Coroutine c in routines.ToArray())
            {
                if (!routines.Contains(c))
                    continue;
                if (!c.owner || !c.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(c);
                    continue;
                }
                object wait = c.routine.Current;
                // A yielded Coroutine, IEnumerator or any other unknown value counts as a
                // one-frame wait. The caller resumes on the next frame, unlike Unity, which makes
                // it wait until the inner routine ends.
                bool due = wait is WaitForFixedUpdate == fixedStep && (wait switch
                {
                    WaitForSeconds _ => Time.time >= c.until,
                    WaitForSecondsRealtime _ => Time.realtimeSinceStartup >= c.until,
                    _ => c.frame < Time.frameCount,
                });
                if (due && !Advance(c))
                    routines.Remove(c);
            }
        }

        /// <summary>Calls a script's message method (any visibility, inherited too); an exception is logged, as the engine does.</summary>
        internal static void Call(MonoBehaviour b, string name, params object[] args)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, name, args.Length), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                methods[(type, name, args.Length)] = method;
            }
            try
            {
                method?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        /// <summary>
        /// Copies the whole hierarchy with its components; serialized references that lead inside the
        /// original, and the targets of UnityEvent listeners, are pointed at the copy.
        /// </summary>
        internal static T Clone<T>(T original, Vector3? position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(Owner(original), map);
            foreach (var pair in map.Where(p => p.Key is Component).ToList())
                CopyFields(pair.Key, pair.Value, map);
            copy.name += "(Clone)";
            if (position.HasValue)
            {
                copy.transform.localPosition = position.Value;
                copy.transform.localRotation = rotation;
            }
            roots.Add(copy);
            foreach (GameObject g in Tree(new[] { copy }))
                g.live = running;
            if (running && copy.activeSelf)
                Propagate(copy, true);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            // The copied Transform gets its public localPosition, localScale and offsetMax through
            // CopyFields, but localRotation is not a serialized field. Each copy, root and
            // children alike, therefore starts at the identity rotation, unlike Unity, which
            // copies every local rotation. Only a given position and rotation reset the root.
            var go = new GameObject(source.name, source.transform is RectTransform) { tag = source.tag };
            if (!source.activeSelf) go.SetActive(false);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType());
                copy.owner = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.parentTransform = go.transform;
                go.transform.children.Add(childCopy.transform);
            }
            return go;
        }

        static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in SerializedFields(source.GetType()))
                f.SetValue(target, CopyValue(f.GetValue(source), map));
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out object mapped) ? mapped : o;
                case Events.UnityEvent e: return e.Copy(d => Remap(d, map));
                case string _: return value;
                case Array a:
                    Array array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) array.SetValue(CopyValue(a.GetValue(i), map), i);
                    return array;
                case IList list:
                    var newList = (IList)Activator.CreateInstance(list.GetType());
                    foreach (object item in list) newList.Add(CopyValue(item, map));
                    return newList;
            }
            if (value.GetType().IsValueType)
                return value;
            object copy = Activator.CreateInstance(value.GetType(), true);
            CopyFields(value, copy, map);
            return copy;
        }

        static Delegate Remap(Delegate listener, Dictionary<object, object> map)
        {
            Delegate result = null;
            foreach (Delegate part in listener.GetInvocationList())
            {
                object target = part.Target;
                if (target is Object o && map.TryGetValue(o, out object mapped))
                    target = mapped;
                else if (target != null && target.GetType().IsDefined(typeof(CompilerGeneratedAttribute)))
                {
                    // A lambda's captured objects are pointed at the copy too.
                    target = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, null);
                    foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                        if (f.GetValue(target) is Object captured && map.TryGetValue(captured, out object capturedCopy))
                            f.SetValue(target, capturedCopy);
                }
                result = Delegate.Combine(result, target == null ? part : Delegate.CreateDelegate(part.GetType(), target, part.Method));
            }
            return result;
        }

        /// <summary>Unity's serialization rule: public or [SerializeField] fields of serializable types.</summary>
        internal static FieldInfo[] SerializedFields(Type type)
        {
            if (!fields.TryGetValue(type, out FieldInfo[] found))
            {
                var list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                    list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType)));
                fields[type] = found = list.ToArray();
            }
            return found;
        }

        static bool Serializable(Type t)
        {
            if (typeof(Delegate).IsAssignableFrom(t))
                return false;
            if (t.IsArray)
                return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return Serializable(t.GetGenericArguments()[0]);
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsSerializable;
        }
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        internal static float realtimeSinceStartup { get; set; }
        internal static int frameCount { get; set; }
    }
}
