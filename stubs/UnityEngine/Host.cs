// Stand-in for the Unity engine, not the engine: the frame loop, time and the host's handle (Host).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Host
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();
        internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static string pendingScene;
        internal static AsyncOperation pendingLoad;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        const float FrameTime = 0.02f;
        static float fixedAccumulator;

        public static string Scene { get; internal set; } = "";
        public static bool QuitRequested { get; internal set; }
        public static string DataPath { set { Application.dataPathValue = value; } }
        public static Vector3 MousePosition { set { Input.mouse = value; } }

        public static void Reset()
        {
            objects.Clear();
            destroyQueue.Clear();
            resources.Clear();
            pendingScene = null;
            pendingLoad = null;
            Scene = "";
            QuitRequested = false;
            fixedAccumulator = 0f;
            Time.Reset();
            Input.Reset();
            Screen.SetResolution(1920, 1080, true);
            Cursor.visible = true;
            Application.targetFrameRate = -1;
            Event.current = null;
            EventSystems.EventSystem.current = null;
            Random.Seed(0);
            Physics2D.ResetState();
        }

        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name, false);
            go.asset = true;
            return go;
        }

        public static void Resource(string path, Object asset) { resources[path] = asset; }

        public static void Press(KeyCode key) { Input.Press(key); }
        public static void Release(KeyCode key) { Input.Release(key); }
        public static void Axis(string name, float value) { Input.axes[name] = value; }

        public static void Frame(int count = 1)
        {
            for (int i = 0; i < count; i++) RunFrame();
        }

        static void RunFrame()
        {
            Time.frameCount++;
            Time.deltaTimeValue = FrameTime * Time.timeScale;
            Time.time += Time.deltaTimeValue;
            Time.timeSinceLevelLoad += Time.deltaTimeValue;
            StartPending();
            fixedAccumulator += Time.deltaTimeValue;
            while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                ForEach(mb => Call(mb, "FixedUpdate"), true);
                Physics2D.Simulate(Time.fixedDeltaTime);
                Time.inFixedStep = false;
                StartPending();
            }
            ForEach(mb => Call(mb, "Update"), true);
            ForEach(mb => { foreach (Coroutine c in mb.coroutines.ToList()) c.Step(); mb.coroutines.RemoveAll(c => c.done); }, false);
            StartPending(); // as Unity: what Update made starts before LateUpdate
            ForEach(mb => Call(mb, "LateUpdate"), true);
            Renderer.UpdateVisibility();
            // OnGUI every frame as in Unity: a Repaint first, then each pending input event
            for (Event e = new Event { type = EventType.Repaint }; e != null; e = Input.events.Count > 0 ? Input.events.Dequeue() : null)
            {
                Event.current = e;
                ForEach(mb => Call(mb, "OnGUI"), true);
                Event.current = null;
            }
            foreach (var entry in destroyQueue.Where(e => e.time <= Time.time).ToList())
            {
                destroyQueue.Remove(entry);
                DestroyNow(entry.obj);
            }
            if (pendingScene != null) LoadPending();
        }

        static void StartPending()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                bool any = false;
                ForEach(mb =>
                {
                    if (mb.started) return;
                    mb.started = any = true;
                    if (Call(mb, "Start") is System.Collections.IEnumerator routine) mb.StartCoroutine(routine);
                }, true);
                if (!any) return;
            }
        }

        // As Unity: a behaviour enabled or activated during a pass is first called in the next frame's pass.
        static void ForEach(Action<MonoBehaviour> action, bool enabledOnly)
        {
            Func<GameObject, MonoBehaviour, bool> runs = (go, mb) =>
                go.live && mb.awoken && !mb.destroyed && (!enabledOnly || mb.enabled) && go.components.Contains(mb);
            var pass = objects.ToList().SelectMany(go => go.components.OfType<MonoBehaviour>().Where(mb => runs(go, mb)).Select(mb => (go, mb))).ToList();
            foreach (var (go, mb) in pass)
                if (runs(go, mb))
                    action(mb);
        }

        internal static object Call(MonoBehaviour mb, string message, object arg = null)
        {
            MethodInfo m = Method(mb.GetType(), message);
            if (m == null) return null;
            try
            {
                return m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            MethodInfo m = null;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        internal static void Send(GameObject go, string message, object arg)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                if (!mb.destroyed && go.live) Call(mb, message, arg);
        }

        internal static void Wake(MonoBehaviour mb)
        {
            mb.awoken = true;
            Call(mb, "Awake");
            if (mb.enabled && !mb.destroyed && mb.gameObject.live) Call(mb, "OnEnable");
        }

        internal static void Activate(GameObject go)
        {
            if (!go.activeSelf || go.destroyed) return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (!go.live) return;
                if (!mb.awoken) Wake(mb);
                else if (mb.enabled) Call(mb, "OnEnable");
            }
            foreach (Transform child in go.transform.children.ToList()) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go, bool root = true)
        {
            if (!root && !go.activeSelf) return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                mb.StopAllCoroutines();
                if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
            }
            foreach (Transform child in go.transform.children.ToList()) Deactivate(child.gameObject, false);
        }

        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                if (go.live) Deactivate(go);
                Destroyed(go);
                go.transform.parentTransform?.children.Remove(go.transform);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb && mb.awoken)
                {
                    mb.StopAllCoroutines();
                    if (mb.enabled && mb.gameObject.live) Call(mb, "OnDisable");
                    Call(mb, "OnDestroy");
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        static void Destroyed(GameObject go)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                if (mb.awoken) Call(mb, "OnDestroy");
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children.ToList()) Destroyed(child.gameObject);
        }

        static void LoadPending()
        {
            string scene = pendingScene;
            pendingScene = null;
            foreach (GameObject go in objects.Where(o => o.transform.parentTransform == null && !o.kept && !o.asset).ToList())
                DestroyNow(go);
            destroyQueue.RemoveAll(e => !e.obj);
            Scene = scene;
            Time.timeSinceLevelLoad = 0f;
            if (pendingLoad != null) pendingLoad.done = true;
            pendingLoad = null;
        }
    }

    public static class Time
    {
        internal static float deltaTimeValue;
        internal static bool inFixedStep;
        public static int frameCount { get; internal set; }
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : deltaTimeValue; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;

        internal static void Reset()
        {
            frameCount = 0;
            time = timeSinceLevelLoad = deltaTimeValue = 0f;
            inFixedStep = false;
            fixedDeltaTime = 0.02f;
            timeScale = 1f;
        }
    }
}
