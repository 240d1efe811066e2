// Stand-in for the Unity engine (UnityEngine): the player loop, the scene loader, Debug,
// Application and ScreenCapture, headless. There is no screen, no renderer and no audio device; time
// is simulated, 1/60 s a frame, and nothing sleeps. Headless is the stand-in's own entry, not a Unity
// API: the host and the tests run frames with it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Headless
    {
        public const float FrameTime = 1f / 60f;

        /// <summary>Every object of the loaded scene, hidden ones too.</summary>
        public static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Coroutine> Routines = new List<Coroutine>();
        internal static bool Loading;
        static bool inFrame;
        static string pendingScene;

        /// <summary>Game time in seconds.</summary>
        public static double Time { get; private set; }
        public static int FrameCount { get; private set; }

        /// <summary>
        /// One frame: Start for the behaviours that have not started, Update for each active one,
        /// then the coroutines whose wait is over. A scene loaded meanwhile replaces the old one at
        /// the end of the frame.
        /// </summary>
        public static void Frame()
        {
            inFrame = true;
            Time += FrameTime;
            FrameCount++;
            try
            {
                foreach (MonoBehaviour behaviour in ActiveBehaviours().Where(b => !b.Started).ToList())
                {
                    if (!behaviour.gameObject.activeSelf) continue;
                    behaviour.Started = true;
                    behaviour.Call("Start");
                }
                foreach (MonoBehaviour behaviour in ActiveBehaviours().Where(b => b.Started).ToList())
                {
                    if (behaviour.gameObject.activeSelf) behaviour.Call("Update");
                }
                foreach (Coroutine routine in Routines.ToList()) routine.Resume();
            }
            finally
            {
                inFrame = false;
            }
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                Load(scene);
            }
        }

        /// <summary>Runs the game for that many seconds of game time.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Frame();
        }

        /// <summary>
        /// Runs at least one frame, then until no coroutine is left and every behaviour has
        /// started, for at most maxSeconds of game time. Returns whether it got there.
        /// </summary>
        public static bool RunUntilIdle(float maxSeconds = 120f)
        {
            double end = Time + maxSeconds;
            do
            {
                Frame();
            } while (Busy && Time < end);
            return !Busy;
        }

        /// <summary>Whether a coroutine is left or a behaviour has yet to start.</summary>
        public static bool Busy => Routines.Count > 0 || ActiveBehaviours().Any(b => !b.Started);

        static IEnumerable<MonoBehaviour> ActiveBehaviours() =>
            Objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.Awoken);

        internal static void LoadScene(string sceneName)
        {
            if (inFrame) pendingScene = sceneName;
            else Load(sceneName);
        }

        // 古いオブジェクトとコルーチンを捨てて、同じ名前のシーンの Build() で作り直す
        static void Load(string sceneName)
        {
            Type scene = typeof(Headless).Assembly.GetType(sceneName);
            if (scene == null)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded");
                return;
            }
            Objects.Clear();
            Routines.Clear();
            Loading = true;
            try
            {
                scene.GetMethod("Build").Invoke(null, null);
            }
            finally
            {
                Loading = false;
            }
            foreach (GameObject obj in Objects.ToList())
            {
                if (obj.activeSelf) obj.AwakeAll();
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Assembly-CSharp");

        /// <summary>A folder that stays from run to run; a test may point it at its own folder.</summary>
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(path); return path; }
            set { path = value; }
        }

        public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);
    }

    public static class ScreenCapture
    {
        // 1x1 の白い PNG（レンダラーがないので中身は空）
        static readonly byte[] BlankPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC");

        public static void CaptureScreenshot(string filename)
        {
            string file = Path.Combine(Application.persistentDataPath, filename);
            File.WriteAllBytes(file, BlankPng);
            Debug.Log("ScreenCapture: " + file);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Headless.LoadScene(sceneName);
    }
}
