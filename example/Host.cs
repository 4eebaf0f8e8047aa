using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Garnodor;
using Pelrano;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Does the engine's part of starting the two parts: the main thread's frames, the
    /// [RuntimeInitializeOnLoadMethod] steps in the engine's order, Start, focus and pause.
    /// </summary>
    public class Host
    {
        static readonly RuntimeInitializeLoadType[] steps =
        {
            RuntimeInitializeLoadType.SubsystemRegistration,
            RuntimeInitializeLoadType.AfterAssembliesLoaded,
            RuntimeInitializeLoadType.BeforeSplashScreen,
            RuntimeInitializeLoadType.BeforeSceneLoad,
            RuntimeInitializeLoadType.AfterSceneLoad,
        };

        readonly FrameContext context = new FrameContext();
        readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        readonly GameObject assets = new GameObject("Assets");

        public static Host Boot()
        {
            var host = new Host();
            host.Attach();
            var folder = Directory.CreateTempSubdirectory("host").FullName;
            Application.dataPath = Directory.CreateDirectory(Path.Combine(folder, "Data")).FullName;
            Application.persistentDataPath = Directory.CreateDirectory(Path.Combine(folder, "Persistent")).FullName;
            Application.platform = RuntimePlatform.LinuxPlayer;
            Application.isPlaying = true;
            Screen.width = 1080;
            Screen.height = 1920;
            Screen.safeArea = new Rect(0, 0, 1080, 1920);
            host.assets.SetActive(false);

            var methods = new[] { typeof(GuruApp).Assembly, typeof(AppUtil).Assembly }
                .SelectMany(assembly => assembly.GetTypes())
                .SelectMany(type => type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(method => method.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute)))
                .ToList();
            foreach (var step in steps)
                foreach (var method in methods.Where(method => method.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>().loadType == step))
                    method.Invoke(null, null);
            return host;
        }

        /// <summary>
        /// Makes the calling thread the main thread: what it awaits comes back in a frame.
        /// </summary>
        public void Attach() => SynchronizationContext.SetSynchronizationContext(context);

        public void Frame(float deltaTime = 1 / 60f)
        {
            Attach();
            Time.deltaTime = deltaTime;
            Time.realtimeSinceStartup += deltaTime;
            foreach (var behaviour in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(started.Add))
                Messages.Send(behaviour, "Start");
            context.Run();
            UnityEngine.Object.DestroyPending();
        }

        /// <summary>
        /// Runs frames until done is true, at most frames of them, each about 10 ms apart.
        /// </summary>
        public bool FrameUntil(Func<bool> done, int frames = 500)
        {
            for (int i = 0; i < frames && !done(); i++)
            {
                Thread.Sleep(10);
                Frame();
            }
            return done();
        }

        public void Focus(bool focus) => SendToAll("OnApplicationFocus", focus);

        public void Pause(bool pause) => SendToAll("OnApplicationPause", pause);

        static void SendToAll(string message, bool value)
        {
            foreach (var behaviour in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
                Messages.Send(behaviour, message, value);
        }

        /// <summary>
        /// A new GameObject with a T whose serialized fields are set before it wakes, as a scene
        /// load does.
        /// </summary>
        public T Add<T>(string name, params (string field, object value)[] fields) where T : Component
        {
            var gameObject = new GameObject(name);
            gameObject.SetActive(false);
            var component = gameObject.AddComponent<T>();
            foreach (var (field, value) in fields)
                Set(component, field, value);
            gameObject.SetActive(true);
            return component;
        }

        /// <summary>
        /// A GameObject kept as an asset, a prefab: it never wakes, its copies do.
        /// </summary>
        public GameObject Asset(string name)
        {
            var gameObject = new GameObject(name);
            gameObject.transform.SetParent(assets.transform);
            return gameObject;
        }

        /// <summary>
        /// Sets a serialized field as the engine does when it loads an object.
        /// </summary>
        public static void Set(object target, string field, object value)
        {
            FieldInfo info = null;
            for (var type = target.GetType(); info == null; type = type.BaseType)
                info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            info.SetValue(target, value);
        }

        /// <summary>
        /// The main thread's queue: what is posted runs in the next frame.
        /// </summary>
        class FrameContext : SynchronizationContext
        {
            readonly ConcurrentQueue<(SendOrPostCallback, object)> queue = new ConcurrentQueue<(SendOrPostCallback, object)>();

            public override void Post(SendOrPostCallback callback, object state) => queue.Enqueue((callback, state));

            public void Run()
            {
                for (int count = queue.Count; count > 0 && queue.TryDequeue(out var item); count--)
                    item.Item1(item.Item2);
            }
        }
    }
}
