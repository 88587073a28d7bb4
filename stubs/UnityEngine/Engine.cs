// Stand-in for the Unity engine, not the engine: scenes, resources, application, screen, debug, cameras and visibility.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public class SceneManager
    {
        public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName, LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            Host.pendingScene = sceneName;
            return Host.pendingLoad = new AsyncOperation();
        }
    }
}

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path) { return Host.resources.TryGetValue(path, out Object o) ? o : null; }
    }

    public static class Application
    {
        internal static string dataPathValue = "";
        /// <summary>
        /// Always false in this stub, unlike Unity, where it is true while the game runs inside the
        /// Editor.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static string dataPath { get { return dataPathValue; } }
        public static int targetFrameRate { get; set; } = -1;
        public static void Quit() { Host.QuitRequested = true; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; set; } = true;
        public static void SetResolution(int w, int h, bool full)
        {
            width = w;
            height = h;
            fullScreen = full;
        }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        /// <summary>
        /// Does nothing in this stub; in Unity it pauses the Editor.
        /// </summary>
        public static void Break() { }
    }

    public class Renderer : Component
    {
        Material materialValue, sharedMaterialValue;
        public bool enabled { get; set; } = true;
        public bool isVisible { get; private set; }
        public int sortingOrder { get; set; }

        public Material sharedMaterial { get { return sharedMaterialValue; } set { sharedMaterialValue = value; materialValue = null; } }
        public Material material
        {
            get { return materialValue ?? (materialValue = sharedMaterialValue == null ? new Material() : new Material(sharedMaterialValue)); }
            set { materialValue = value; sharedMaterialValue = value; }
        }

        internal override void Cloned() { materialValue = null; isVisible = false; }

        /// <summary>
        /// Visibility here only asks whether the main orthographic camera's view box reaches the
        /// transform's position and lossy scale, while Unity counts a renderer as visible when any
        /// camera, the Scene view included, would draw its bounds.
        /// </summary>
        internal static void UpdateVisibility()
        {
            Camera cam = Camera.main;
            foreach (GameObject go in Host.objects.ToList())
                foreach (Renderer r in go.components.OfType<Renderer>().ToList())
                {
                    bool visible = r.enabled && go.live && cam != null && cam.Sees(r.transform.position, r.transform.lossyScale);
                    if (visible == r.isVisible) continue;
                    r.isVisible = visible;
                    Host.Send(go, visible ? "OnBecameVisible" : "OnBecameInvisible", null);
                }
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public int cullingMask { get; set; } = -1;
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public int pixelWidth { get { return (int)(Screen.width * rect.width); } }
        public int pixelHeight { get { return (int)(Screen.height * rect.height); } }
        float halfWidth { get { return orthographicSize * pixelWidth / Mathf.Max(1f, pixelHeight); } }

        public static Camera main
        {
            get
            {
                return Host.objects.Where(go => go.live && go.tag == "MainCamera")
                    .Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }

        internal bool Sees(Vector3 p, Vector3 size)
        {
            Vector3 c = transform.position;
            return Mathf.Abs(p.x - c.x) <= halfWidth + Mathf.Abs(size.x) / 2f && Mathf.Abs(p.y - c.y) <= orthographicSize + Mathf.Abs(size.y) / 2f;
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 c = transform.position;
            float x = (s.x - rect.x * Screen.width) / Mathf.Max(1f, pixelWidth) - 0.5f;
            float y = (s.y - rect.y * Screen.height) / Mathf.Max(1f, pixelHeight) - 0.5f;
            return new Vector3(c.x + x * 2f * halfWidth, c.y + y * 2f * orthographicSize, c.z + s.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            float x = ((w.x - c.x) / (2f * halfWidth) + 0.5f) * pixelWidth + rect.x * Screen.width;
            float y = ((w.y - c.y) / (2f * orthographicSize) + 0.5f) * pixelHeight + rect.y * Screen.height;
            return new Vector3(x, y, w.z - c.z);
        }
    }
}
