// Stand-in for the Unity engine: the player loop. Unity calls the scripts itself; here the host
// (the start program or a test) calls Engine.Step / RunFor / RunUntil, which run one frame after
// another in Unity's order: FixedUpdate, Start, Update, coroutines, LateUpdate, end of frame,
// then the destroys that are due. An exception in a callback is logged and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        private static readonly List<GameObject> s_roots = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, float>> s_destroyQueue = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<string, MethodInfo> s_methodCache = new Dictionary<string, MethodInfo>();
        internal static readonly Stopwatch s_clock = Stopwatch.StartNew();
        internal static int s_mainThreadID = Thread.CurrentThread.ManagedThreadId;
        private static double s_lastFrameSec = -1;
        private static double s_fixedAccum;

        /// <summary>set by Application.Quit</summary>
        public static bool att_quitRequested { get; internal set; }

        // ------------------------------------------------------------------ host side
        /// <summary>every root GameObject of the scene (prefabs left out)</summary>
        public static List<GameObject> Roots() { return roots(); }

        /// <summary>a GameObject kept out of the scene: it and its children get no calls until instantiated</summary>
        public static GameObject CreatePrefab(string name, params Type[] components)
        {
            GameObject go = new GameObject(name, typeof(RectTransform));
            go.m_isPrefabRoot = true;
            foreach (Type t in components) go.AddComponent(t);
            return go;
        }

        /// <summary>runs frames, paced to Application.targetFrameRate, for that many real seconds</summary>
        public static void RunFor(float seconds)
        {
            double end = s_clock.Elapsed.TotalSeconds + seconds;
            while (s_clock.Elapsed.TotalSeconds < end && !att_quitRequested) StepPaced();
        }

        /// <summary>runs frames until the condition holds (true) or the real seconds run out (false)</summary>
        public static bool RunUntil(Func<bool> condition, float timeoutSeconds)
        {
            double end = s_clock.Elapsed.TotalSeconds + timeoutSeconds;
            while (true)
            {
                if (condition()) return true;
                if (s_clock.Elapsed.TotalSeconds > end || att_quitRequested) return false;
                StepPaced();
            }
        }

        /// <summary>one frame, then a sleep for the rest of the frame's time</summary>
        public static void StepPaced()
        {
            double start = s_clock.Elapsed.TotalSeconds;
            Step();
            int rate = Application.targetFrameRate > 0 ? Application.targetFrameRate : 60;
            double rest = 1.0 / rate - (s_clock.Elapsed.TotalSeconds - start);
            if (rest > 0) Thread.Sleep(TimeSpan.FromSeconds(rest));
        }

        /// <summary>destroys the whole scene and every pending coroutine (between tests)</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_roots.ToArray()) Object.DestroyImmediate(go);
            s_roots.Clear();
            s_behaviours.Clear();
            s_coroutines.Clear();
            s_destroyQueue.Clear();
            Input.reset();
            att_quitRequested = false;
        }

        /// <summary>one frame in Unity's order</summary>
        public static void Step()
        {
            s_mainThreadID = Thread.CurrentThread.ManagedThreadId;
            Debug.flushMainThread();

            double now = s_clock.Elapsed.TotalSeconds;
            float real = s_lastFrameSec < 0 ? 0f : (float)(now - s_lastFrameSec);
            s_lastFrameSec = now;
            Time.s_unscaledDeltaTime = real;
            Time.s_unscaledTime += real;
            Time.s_deltaTime = Mathf.Min(real, Time.maximumDeltaTime) * Time.timeScale;
            Time.s_time += Time.s_deltaTime;
            Input.beginFrame();

            s_fixedAccum += Time.s_deltaTime;
            while (s_fixedAccum >= Time.fixedDeltaTime)
            {
                s_fixedAccum -= Time.fixedDeltaTime;
                Time.s_fixedTime += Time.fixedDeltaTime;
                runStarts();
                // While FixedUpdate runs, Unity makes Time.time return fixedTime and
                // Time.deltaTime return fixedDeltaTime. This stub leaves both at the frame's
                // values during these calls.
                foreach (MonoBehaviour mb in running()) callMessage(mb, "FixedUpdate");
            }

            runStarts();
            foreach (MonoBehaviour mb in running()) callMessage(mb, "Update");
            resumeCoroutines(false);
            foreach (MonoBehaviour mb in running()) callMessage(mb, "LateUpdate");
            resumeCoroutines(true);

            foreach (KeyValuePair<Object, float> kv in s_destroyQueue.ToArray())
            {
                if (kv.Value <= Time.s_time)
                {
                    s_destroyQueue.Remove(kv);
                    Object.DestroyImmediate(kv.Key);
                }
            }
            s_coroutines.RemoveAll(c => c.m_done);
            Time.s_frameCount++;
        }

        // ------------------------------------------------------------------ scene bookkeeping
        internal static void addRoot(GameObject go) { if (!s_roots.Contains(go)) s_roots.Add(go); }
        internal static void removeRoot(GameObject go) { s_roots.Remove(go); }
        internal static List<GameObject> roots() { return s_roots.FindAll(go => !go.isPrefab && !go.m_destroyed); }
        internal static void register(MonoBehaviour mb) { s_behaviours.Add(mb); }
        internal static void unregister(MonoBehaviour mb) { s_behaviours.Remove(mb); }

        internal static void queueDestroy(Object obj, float time)
        {
            s_destroyQueue.Add(new KeyValuePair<Object, float>(obj, time));
        }

        private static List<MonoBehaviour> running()
        {
            return s_behaviours.FindAll(mb => mb.m_started && mb.m_enabled && !mb.m_destroyed && mb.m_gameObject.isLive);
        }

        private static void runStarts()
        {
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
            {
                if (mb.m_started || !mb.m_awoken || !mb.m_enabled || mb.m_destroyed || !mb.m_gameObject.isLive) continue;
                mb.m_started = true;
                callMessage(mb, "Start");
            }
        }

        /// <summary>which objects of the subtree get calls now, before an activation change</summary>
        internal static List<KeyValuePair<GameObject, bool>> liveStates(GameObject go)
        {
            List<KeyValuePair<GameObject, bool>> res = new List<KeyValuePair<GameObject, bool>>();
            foreach (GameObject g in go.subtree()) res.Add(new KeyValuePair<GameObject, bool>(g, g.isLive));
            return res;
        }

        /// <summary>Awake / OnEnable for what became active, OnDisable and stopped coroutines for what did not stay</summary>
        internal static void applyLiveChanges(List<KeyValuePair<GameObject, bool>> before)
        {
            foreach (KeyValuePair<GameObject, bool> kv in before)
            {
                bool now = kv.Key.isLive;
                if (now == kv.Value || kv.Key.m_destroyed) continue;
                foreach (Component c in kv.Key.m_components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.m_destroyed) continue;
                    if (now) mb.awakeAndEnable();
                    else
                    {
                        mb.disableCall();
                        stopCoroutines(mb, null);
                    }
                }
            }
        }

        internal static MethodInfo findMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            if (s_methodCache.TryGetValue(key, out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            }
            s_methodCache[key] = found;
            return found;
        }

        /// <summary>calls a Unity message (Awake, Start, Update ...) if the script has it; IEnumerator Start runs as a coroutine</summary>
        internal static void callMessage(MonoBehaviour mb, string name)
        {
            MethodInfo mi = findMethod(mb.GetType(), name);
            if (mi == null) return;
            try
            {
                object ret = mi.Invoke(mb, null);
                if (ret is IEnumerator routine) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        // ------------------------------------------------------------------ coroutines
        internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine();
            c.m_owner = owner;
            c.m_routine = routine;
            s_coroutines.Add(c);
            stepCoroutine(c);
            return c;
        }

        internal static void stopCoroutines(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in s_coroutines.ToArray())
            {
                if (c.m_owner != owner || (routine != null && c.m_routine != routine)) continue;
                c.stop();
            }
        }

        private static void stepCoroutine(Coroutine c)
        {
            c.m_lastStepFrame = Time.s_frameCount;
            object current;
            try
            {
                if (!c.m_routine.MoveNext())
                {
                    finish(c);
                    return;
                }
                current = c.m_routine.Current;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                finish(c);
                return;
            }
            c.m_endOfFrame = current is WaitForEndOfFrame;
            c.m_waitUntil = current is WaitForSeconds w ? Time.s_time + w.m_seconds : 0f;
            c.m_waitYield = current as CustomYieldInstruction;
            c.m_waitChild = current as Coroutine;
            if (current is IEnumerator nested)
            {
                c.m_waitChild = startCoroutine(c.m_owner, nested);
            }
            if (c.m_waitChild != null && !c.m_waitChild.m_done) c.m_waitChild.m_parent = c;
        }

        private static void finish(Coroutine c)
        {
            c.m_done = true;
            Coroutine parent = c.m_parent;
            if (parent != null && !parent.m_done && parent.m_waitChild == c)
            {
                parent.m_waitChild = null;
                stepCoroutine(parent);
            }
        }

        private static void resumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in s_coroutines.ToArray())
            {
                if (c.m_done || c.m_endOfFrame != endOfFrame) continue;
                if (c.m_waitChild != null)
                {
                    if (!c.m_waitChild.m_done) continue;
                }
                else if (!endOfFrame && c.m_lastStepFrame == Time.s_frameCount) continue;
                if (c.m_waitUntil > Time.s_time) continue;
                if (c.m_waitYield != null && c.m_waitYield.keepWaiting) continue;
                stepCoroutine(c);
            }
        }

        // ------------------------------------------------------------------ Instantiate
        /// <summary>copies what Unity serializes (public and [SerializeField] fields) with references inside the clone remapped</summary>
        internal static void copyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            if (src is Behaviour b) ((Behaviour)dst).m_enabled = b.m_enabled;
            bool engineType = src.GetType().Assembly == typeof(Engine).Assembly;
            for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = engineType || t.Assembly == typeof(Engine).Assembly
                        || ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
                            && !typeof(Delegate).IsAssignableFrom(f.FieldType));
                    if (!serialized) continue;
                    f.SetValue(dst, remap(f.GetValue(src), map));
                }
            }
        }

        private static object remap(object value, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (value is Events.UnityEventBase ev) return ev.cloneRemap(map);
            if (value is Delegate d)
            {
                return d.Target is Object t && map.TryGetValue(t, out Object mt) ? Delegate.CreateDelegate(d.GetType(), mt, d.Method) : d;
            }
            if (value is Array arr)
            {
                Array copy = (Array)arr.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(remap(arr.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(remap(item, map));
                return copy;
            }
            // Any other reference, such as a dictionary or an instance of a plain [Serializable]
            // class, is shared between source and clone here. Unity copies serializable class
            // fields by value and leaves fields it does not serialize at the clone's own initial
            // value.
            return value;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;
        internal bool m_done;
        internal bool m_endOfFrame;
        internal float m_waitUntil;
        internal CustomYieldInstruction m_waitYield;
        internal Coroutine m_waitChild;
        internal Coroutine m_parent;
        internal int m_lastStepFrame;

        internal void stop() { m_done = true; }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public static class Time
    {
        internal static float s_time, s_deltaTime, s_unscaledDeltaTime, s_unscaledTime, s_fixedTime;
        internal static int s_frameCount;

        public static float time { get { return s_time; } }
        public static float deltaTime { get { return s_deltaTime; } }
        /// <summary>
        /// In this stub smoothDeltaTime is just the unsmoothed deltaTime; Unity averages it over
        /// recent frames.
        /// </summary>
        public static float smoothDeltaTime { get { return s_deltaTime; } }
        public static float unscaledDeltaTime { get { return s_unscaledDeltaTime; } }
        public static float unscaledTime { get { return s_unscaledTime; } }
        public static float fixedTime { get { return s_fixedTime; } }
        public static float timeSinceLevelLoad { get { return s_time; } }
        public static float realtimeSinceStartup { get { return (float)Engine.s_clock.Elapsed.TotalSeconds; } }
        public static int frameCount { get { return s_frameCount; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static float timeScale { get; set; } = 1f;
    }
}
