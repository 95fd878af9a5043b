// Stand-in for the game engine (UnityEngine): the frame loop, messages by name, invokes, coroutines, destroys, time and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class StandIn
    {
        internal class Inv { public MonoBehaviour mb; public string name; public float at, rate; }
        class Load { public int index; public AsyncOperation op; public int due; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        internal static readonly List<Inv> invokes = new List<Inv>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Load> loads = new List<Load>();
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        static bool inFrame;
        static float fixedLeft;

        public static readonly List<string> openedUrls = new List<string>();
        public static bool quitCalled;
        // Exceptions thrown by the game's messages: the engine logs them and goes on, so does the stand-in.
        public static readonly List<Exception> errors = new List<Exception>();

        public static GameObject MakePrefab(GameObject go) { go.prefabMark = true; return go; }
        public static void RegisterScene(int buildIndex, string name, Action build) { scenes[buildIndex] = (name, build); }

        public static void Frames(int count, float deltaTime = 0.02f) { for (int i = 0; i < count; i++) Frame(deltaTime); }
        public static void Run(float seconds, float deltaTime = 0.02f)
        {
            for (float t = 0f; t < seconds - 1e-4f; t += deltaTime) Frame(deltaTime);
        }
        public static bool RunUntil(Func<bool> done, float maxSeconds, float deltaTime = 0.02f)
        {
            for (float t = 0f; !done(); t += deltaTime)
            {
                if (t >= maxSeconds - 1e-4f) return false;
                Frame(deltaTime);
            }
            return true;
        }

        public static void Frame(float deltaTime = 0.02f)
        {
            inFrame = true;
            Time.frameCount++;
            Time.unscaledDeltaTime = deltaTime;
            // Real time advances by the frame's deltaTime here, not by the wall clock, so
            // realtimeSinceStartup and unscaledDeltaTime follow the fixed steps given, unlike
            // Unity.
            Time.realNow += deltaTime;
            float dt = deltaTime * Time.timeScale;
            Time.now += dt;
            // This is just this frame's scaled step, not smoothed over recent frames as Unity's
            // smoothDeltaTime is.
            Time.smoothDeltaTime = dt;
            RunDestroys();
            RunStarts();
            fixedLeft += dt;
            // There is no cap from Time.maximumDeltaTime here, so a long step runs every fixed
            // step it covers, where Unity limits the catch-up.
            while (Time.fixedDeltaTime > 0f && fixedLeft >= Time.fixedDeltaTime - 1e-5f)
            {
                fixedLeft -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (MonoBehaviour mb in Running()) Send(mb, "FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
                Resume(w => w is WaitForFixedUpdate);
            }
            Time.deltaTime = dt;
            RunStarts();
            foreach (MonoBehaviour mb in Running()) Send(mb, "Update");
            RunInvokes();
            Resume(w => !(w is WaitForFixedUpdate) && !(w is WaitForEndOfFrame));
            foreach (MonoBehaviour mb in Running())
                if (mb.GetComponent<Animator>() is Animator a && a.enabled) Send(mb, "OnAnimatorIK", 0, true);
            foreach (MonoBehaviour mb in Running()) Send(mb, "LateUpdate");
            Resume(w => w is WaitForEndOfFrame);
            RunDestroys();
            foreach (Load l in loads.ToArray())
                if (l.due <= Time.frameCount)
                {
                    loads.Remove(l);
                    DoLoad(l.index, l.op);
                }
            inFrame = false;
        }

        public static void Broadcast(string method, object arg = null)
        {
            foreach (MonoBehaviour mb in Behaviours()) if (mb.onEnabled) Send(mb, method, arg, arg != null);
        }

        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            destroys.Clear();
            invokes.Clear();
            coroutines.Clear();
            loads.Clear();
            errors.Clear();
            openedUrls.Clear();
            quitCalled = false;
            Physics.pairs.Clear();
            fixedLeft = 0f;
            Time.now = Time.realNow = 0;
            Time.deltaTime = Time.unscaledDeltaTime = Time.smoothDeltaTime = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
            Input.axes.Clear();
            Input.acceleration = Vector3.zero;
            Application.systemLanguage = SystemLanguage.English;
            QualitySettings.SetQualityLevel(3);
            PlayerPrefs.data = null;
            Application.madePath = null;
        }

        // Messages by name, at any access level (one that returns IEnumerator runs as a coroutine), on the runtime type or its bases (the most derived wins).
        internal static MethodInfo Method(Type type, string name, bool withArg)
        {
            var key = (type, name, withArg);
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1 && (found == null || (m.GetParameters().Length == 1) == withArg))
                        found = m;
            return methods[key] = found;
        }

        internal static bool Send(object target, string name, object arg = null, bool withArg = false)
        {
            MethodInfo m = Method(target.GetType(), name, withArg);
            if (m == null) return false;
            if (Call(target, m, arg) is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
            return true;
        }

        static object Call(object target, MethodInfo m, object arg)
        {
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                errors.Add(e.InnerException);
                Console.WriteLine("Exception: " + e.InnerException);
                return null;
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                if (go.live) foreach (Component c in go.components) if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            foreach (MonoBehaviour mb in Behaviours()) if (mb.started && mb.onEnabled && !mb.destroyed) yield return mb;
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (!mb.started && mb.onEnabled && !mb.destroyed)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
        }

        // Activity of a subtree before a change, to send OnEnable/OnDisable where it changed.
        internal static List<(GameObject, bool)> Snapshot(GameObject root, bool current)
        {
            var list = new List<(GameObject, bool)>();
            foreach (Transform t in root.GetComponentsInChildren<Transform>(true)) list.Add((t.gameObject, current && t.gameObject.live));
            return list;
        }

        internal static void Refresh(List<(GameObject, bool)> before)
        {
            foreach ((GameObject go, bool was) in before)
            {
                bool now = go.live;
                foreach (Component c in go.components.ToArray())
                {
                    if (!(c is MonoBehaviour mb)) continue;
                    if (now && !was) Wake(mb);
                    else if (!now && was)
                    {
                        if (mb.onEnabled) { mb.onEnabled = false; Send(mb, "OnDisable"); }
                        foreach (Coroutine co in coroutines.ToArray()) if (co.owner == (object)mb) Stop(co);
                    }
                }
            }
        }

        // Awake once, then OnEnable, while the object is active in the scene.
        internal static void Wake(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.gameObject.live) return;
            if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
            if (mb.enabled && !mb.onEnabled && !mb.destroyed && mb.gameObject.live) { mb.onEnabled = true; Send(mb, "OnEnable"); }
        }

        internal static void DestroyNow(Object obj)
        {
            // Destroying a Transform is silently ignored here, where Unity logs an error.
            if (!obj || obj is Transform) return;
            if (obj is GameObject go)
            {
                Transform[] tree = go.GetComponentsInChildren<Transform>(true);
                foreach (Transform t in tree)
                    foreach (Component c in t.gameObject.components.ToArray())
                        if (c is MonoBehaviour mb && mb.onEnabled) { mb.onEnabled = false; Send(mb, "OnDisable"); }
                foreach (Transform t in tree)
                    foreach (Component c in t.gameObject.components.ToArray())
                        if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Send(mb, "OnDestroy");
                foreach (Transform t in tree)
                {
                    foreach (Component c in t.gameObject.components) Forget(c);
                    t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                }
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.onEnabled) { mb.onEnabled = false; Send(mb, "OnDisable"); }
                    if (mb.awoken) Send(mb, "OnDestroy");
                }
                Forget(c);
                c.gameObject.components.Remove(c);
            }
            else
            {
                Send(obj, "OnDestroy");
                obj.destroyed = true;
            }
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            invokes.RemoveAll(i => i.mb == (object)c);
            foreach (Coroutine co in coroutines.ToArray()) if (co.owner == (object)c) Stop(co);
        }

        static void RunDestroys()
        {
            foreach (var d in destroys.ToArray())
                if (d.at <= Time.time + 1e-4f)
                {
                    destroys.Remove(d);
                    DestroyNow(d.obj);
                }
        }

        static void RunInvokes()
        {
            foreach (Inv i in invokes.ToArray())
            {
                if (i.at > Time.time + 1e-4f || !invokes.Contains(i)) continue;
                if (i.rate > 0f) i.at += i.rate;
                else invokes.Remove(i);
                Send(i.mb, i.name);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void Stop(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
        }

        static void Step(Coroutine c)
        {
            c.frame = Time.frameCount;
            c.wait = null;
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                errors.Add(e);
                Console.WriteLine("Exception: " + e);
                more = false;
            }
            if (c.done) return;
            if (!more)
            {
                Stop(c);
                foreach (Coroutine p in coroutines.ToArray()) if (p.wait == (object)c && !p.done) Step(p);
                return;
            }
            object y = c.routine.Current;
            if (y is IEnumerator nested) y = StartCoroutine(c.owner, nested);
            if (y is WaitForSeconds w) c.until = Time.time + w.seconds;
            c.wait = y;
        }

        // Resumes the coroutines waiting on what the phase serves; null and WaitForSeconds resume no earlier than the next frame.
        static void Resume(Predicate<object> phase)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || !phase(c.wait)) continue;
                object w = c.wait;
                bool ready = w is Coroutine co ? co.done
                    : w is AsyncOperation op ? op.isDone
                    : w is WaitForSeconds ? c.frame < Time.frameCount && Time.time + 1e-4f >= c.until
                    : w is WaitForEndOfFrame || w is WaitForFixedUpdate || c.frame < Time.frameCount;
                if (ready) Step(c);
            }
        }

        // A load asked for during a frame is done at that frame's end (an async one at the next frame's end); between frames, at once.
        internal static AsyncOperation RequestLoad(int index, bool async)
        {
            var op = new AsyncOperation();
            // Unity's LoadScene always finishes in the next frame; here a load asked for between
            // frames is done before this returns.
            if (!async && !inFrame) DoLoad(index, op);
            else loads.Add(new Load { index = index, op = op, due = Time.frameCount + (async ? 1 : 0) });
            return op;
        }

        internal static int SceneIndex(string name)
        {
            foreach (var s in scenes) if (s.Value.name == name) return s.Key;
            return -1;
        }

        static void DoLoad(int index, AsyncOperation op)
        {
            if (!scenes.TryGetValue(index, out var scene))
            {
                Debug.LogError("Scene " + index + " couldn't be loaded because it has not been registered");
                return;
            }
            RunDestroys();
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.keep && !go.prefabMark) DestroyNow(go);
            scene.build?.Invoke();
            foreach (MonoBehaviour mb in Behaviours()) if (mb.onEnabled) Send(mb, "OnLevelWasLoaded", index, true);
            RunDestroys();
            op.isDone = true;
            op.progress = 1f;
        }
    }

    public static class Time
    {
        // Summed in double so that many small steps don't drift.
        internal static double now, realNow;
        public static float time { get { return (float)now; } }
        public static float realtimeSinceStartup { get { return (float)realNow; } }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float smoothDeltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal bool done;
        internal int frame;
        internal float until;
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Progress starts at 0.9 and jumps to 1 when the load runs, where Unity's rises from 0
        /// while loading.
        /// </summary>
        public float progress { get; internal set; } = 0.9f;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneUtility
    {
        public static int GetBuildIndexByScenePath(string scenePath) { return StandIn.SceneIndex(System.IO.Path.GetFileNameWithoutExtension(scenePath)); }
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { StandIn.RequestLoad(sceneBuildIndex, false); }
        public static void LoadScene(string sceneName) { StandIn.RequestLoad(StandIn.SceneIndex(sceneName), false); }
        /// <summary>
        /// The mode is ignored, so an Additive load also destroys the current root objects, unlike
        /// Unity, which keeps them.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) { return StandIn.RequestLoad(sceneBuildIndex, true); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { return StandIn.RequestLoad(StandIn.SceneIndex(sceneName), true); }
    }
}
