// Stand-in for the Unity engine's player loop: what the engine does each frame, Invoke, coroutines
// and scene loading. Host is not Unity API: it is the call a host program (the example or a test)
// makes in place of the engine, to advance time one frame and to set the build list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal int resumeFrame;
        internal float resumeTime;
    }

    public static class Host
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static float fixedTimeLeft;
        static int frame;
        internal static string[] buildList = new string[0];
        internal static int? pendingLoad;
        internal static AsyncOperation pendingOperation;
        internal static Scene activeScene;

        /// <summary>Texts the game printed through Debug.Log and GUI.Label, newest last.</summary>
        public static readonly List<string> Log = new List<string>();

        /// <summary>Clears the scene, time, input and the stand-ins' state; reads PlayerPrefs anew.</summary>
        public static void Reset()
        {
            objects.Clear(); coroutines.Clear(); invokes.Clear(); Log.Clear();
            fixedTimeLeft = 0; frame = 0; pendingLoad = null; pendingOperation = null;
            buildList = new string[0];
            activeScene = new Scene("", 0);
            SceneManager.ClearHandlers();
            Time.Reset();
            Input.EndFrame();
            PlayerPrefs.Reload();
            Application.Reset();
            QualitySettings.SetQualityLevel(0);
            AudioListener.volume = 1;
            Screen.width = 1080;
            Screen.height = 1920;
            OnePF.OpenIAB.Reset();
            GoogleMobileAds.Api.RewardBasedVideoAd.Reset();
        }

        /// <summary>The scenes in build order; LoadScene takes their names or indices.</summary>
        public static void SetBuildList(params string[] names) { buildList = names; }

        /// <summary>Takes an object and its children out of the scene, as a prefab asset.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (Transform t in go.transform.children) Prefab(t.gameObject);
            objects.Remove(go);
            return go;
        }

        /// <summary>Advances one frame of deltaTime seconds, running the scripts as Unity does.</summary>
        public static void Frame(float deltaTime = 1f / 60f)
        {
            frame++;
            Time.unscaledDeltaTime = deltaTime;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            AwakenPending();
            RunStarts();
            fixedTimeLeft += Time.deltaTime;
            float frameDelta = Time.deltaTime;
            // No cap is put on the fixed steps per frame; Unity limits the time they cover to
            // Time.maximumDeltaTime, so one long frame can run many more FixedUpdate calls here
            // than in Unity.
            while (fixedTimeLeft >= Time.fixedDeltaTime)
            {
                fixedTimeLeft -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
            }
            Time.deltaTime = frameDelta;
            Broadcast("Update");
            foreach (var call in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(call);
                if (!call.owner.gameObject.destroyed) Send(call.owner, call.method);
            }
            foreach (Coroutine c in coroutines.ToList())
                if (coroutines.Contains(c) && c.resumeFrame <= frame && c.resumeTime <= Time.time) Step(c);
            Broadcast("LateUpdate");
            // OnGUI runs once per frame here; Unity calls it at least twice per frame, once for
            // each GUI event such as layout and repaint.
            Broadcast("OnGUI");
            if (pendingLoad.HasValue) LoadNow();
            Input.EndFrame();
        }

        /// <summary>Runs frames for the given seconds of unscaled time.</summary>
        public static void Run(float seconds, float deltaTime = 1f / 60f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += deltaTime) Frame(deltaTime);
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            return objects.Where(g => !g.destroyed && g.activeInHierarchy).ToList();
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            foreach (GameObject go in LiveObjects())
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                    if (mb.started && mb.enabled) yield return mb;
        }

        static void Broadcast(string method)
        {
            foreach (MonoBehaviour mb in Running().ToList())
                if (!mb.gameObject.destroyed && mb.gameObject.activeInHierarchy && mb.enabled) Send(mb, method);
        }

        static void AwakenPending()
        {
            foreach (GameObject go in objects.ToList())
            {
                go.loaded = true;
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().Where(m => !m.awoken).ToList()) Awaken(mb);
            }
        }

        static void RunStarts()
        {
            for (int round = 0; round < 10; round++)
            {
                var starting = LiveObjects().SelectMany(g => g.components.OfType<MonoBehaviour>())
                    .Where(m => m.awoken && m.enabled && !m.started).ToList();
                if (starting.Count == 0) return;
                foreach (MonoBehaviour mb in starting)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }
        }

        // Awake once, then OnEnable while the behaviour is enabled and its object active.
        internal static void Awaken(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        // Calls a message method by name, with or without its one argument; an IEnumerator result
        // runs as a coroutine.
        internal static void Send(MonoBehaviour mb, string method, object value = null)
        {
            MethodInfo m = FindMethod(mb.GetType(), method);
            if (m == null) return;
            object[] args = m.GetParameters().Length == 1 ? new[] { value } : null;
            try
            {
                if (m.Invoke(mb, args) is IEnumerator routine) StartCoroutine(mb, routine, method);
            }
            catch (TargetInvocationException e)
            {
                // A script's exception propagates out of Frame here; Unity logs it and goes on
                // with the other scripts and the rest of the frame.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float delay)
        {
            invokes.Add((mb, method, Time.time + delay));
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            if (!c.routine.MoveNext()) { coroutines.Remove(c); return; }
            c.resumeFrame = frame + 1;
            // Any other yielded value, including a nested Coroutine, WaitForFixedUpdate or
            // WaitForEndOfFrame, resumes on the next frame after Update; Unity waits for a nested
            // coroutine to finish and resumes the other two at their own points in the loop.
            c.resumeTime = c.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds - 1e-5f : 0;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            coroutines.RemoveAll(c => c.owner == owner && (match == null || match(c)));
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute))
                && (f.IsPublic || f.IsDefined(typeof(SerializeField)));
        }

        // As Unity's serializer does, serialized strings, arrays, lists and serializable classes
        // start empty rather than null.
        internal static void InitSerialized(object o)
        {
            for (Type t = o.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type type = f.FieldType;
                    if (!IsSerialized(f) || f.GetValue(o) != null) continue;
                    if (type == typeof(string)) f.SetValue(o, "");
                    else if (type.IsArray) f.SetValue(o, Array.CreateInstance(type.GetElementType(), 0));
                    else if (type.IsClass && !typeof(Object).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null
                        && (type.IsDefined(typeof(SerializableAttribute), false) || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
                        f.SetValue(o, Activator.CreateInstance(type));
                }
        }

        internal static void RequestLoad(int index, AsyncOperation operation)
        {
            if (index < 0 || index >= buildList.Length)
            {
                Debug.LogError("Scene " + index + " couldn't be loaded because it has not been added to the build settings");
                return;
            }
            pendingLoad = index;
            pendingOperation = operation;
        }

        // Unloads the current scene's objects but those kept with DontDestroyOnLoad, then lets the
        // host build the new scene and wakes its objects.
        static void LoadNow()
        {
            int index = pendingLoad.Value;
            AsyncOperation operation = pendingOperation;
            pendingLoad = null;
            pendingOperation = null;
            foreach (GameObject go in objects.Where(g => !g.transform.root.gameObject.keptOnLoad).ToList())
            {
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>())
                    if (mb.awoken && mb.enabled && go.activeInHierarchy && !go.destroyed) Send(mb, "OnDisable");
                go.destroyed = true;
                objects.Remove(go);
            }
            coroutines.RemoveAll(c => c.owner.gameObject.destroyed);
            invokes.RemoveAll(i => i.owner.gameObject.destroyed);
            activeScene = new Scene(buildList[index], index);
            // sceneLoaded fires here before the new scene's Awake and OnEnable; in Unity it comes
            // after OnEnable and before Start.
            SceneManager.RaiseLoaded(activeScene);
            AwakenPending();
            if (operation != null) operation.isDone = true;
        }
    }
}
