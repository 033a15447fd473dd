// Stand-in only (no Unity counterpart): the scene, the lifecycle of components and the frame loop the host and tests drive.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static partial class Engine
    {
        public static string ResourcesPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static string PrefsPath { get; set; }
        public static event Action<float> Frame;

        internal static readonly List<Transform> RootTransforms = new List<Transform>();
        static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
        static readonly List<(Object obj, double due)> destroyQueue = new List<(Object, double)>();

        public static IEnumerable<GameObject> Roots => RootTransforms.Select(t => t.gameObject).ToArray();
        internal static IEnumerable<GameObject> AllSceneObjects() => Roots.SelectMany(r => r.Subtree()).ToArray();

        internal static void AddRoot(GameObject go) { if (!RootTransforms.Contains(go.transform)) RootTransforms.Add(go.transform); }
        internal static void RemoveRoot(GameObject go) => RootTransforms.Remove(go.transform);

        /// <summary>
        /// Each step sends Update and LateUpdate but never FixedUpdate, unlike Unity, which also
        /// calls FixedUpdate on its fixed timestep.
        /// </summary>
        public static void Step(float deltaTime = 1f / 30f)
        {
            Time.Advance(deltaTime);
            Input.BeginFrame();
            WWW.WaitForPending();
            RunStarts();
            foreach (MonoBehaviour mb in live.ToArray())
                if (mb.live && mb.started) Messages.Call(mb, "Update");
            Invokes.Run();
            Coroutines.RunPhase(false);
            RunStarts();
            try { Frame?.Invoke(Time.deltaTime); } catch (Exception ex) { Debug.LogException(ex); }
            foreach (MonoBehaviour mb in live.ToArray())
                if (mb.live && mb.started) Messages.Call(mb, "LateUpdate");
            Coroutines.RunPhase(true);
            RunDestroys();
            Input.EndFrame();
        }

        public static void Run(float seconds, float fps = 30f)
        {
            int n = (int)Math.Round(seconds * fps);
            for (int i = 0; i < n; i++) Step(1f / fps);
        }

        public static bool RunUntil(Func<bool> done, float maxSeconds = 10f)
        {
            double end = Time.timeAsDouble + maxSeconds;
            while (!done())
            {
                if (Time.timeAsDouble >= end - 1e-6) return false;
                Step();
            }
            return true;
        }

        public static void Reset()
        {
            // What the destroyed objects make while they go (a singleton asked for in OnDestroy) goes too.
            for (int round = 0; round < 10 && RootTransforms.Count > 0; round++)
                foreach (Transform t in RootTransforms.ToArray()) DestroyNow(t.gameObject);
            RootTransforms.Clear();
            live.Clear(); startQueue.Clear(); destroyQueue.Clear();
            Coroutines.running.Clear();
            Invokes.Clear();
            Resources.ClearCache();
            Time.Reset();
            Input.Reset();
            Application.Reset();
            PlayerPrefs.ResetMemory();
        }

        public static void PressKey(KeyCode key) => Input.Press(key);
        public static void Touch(params Touch[] touches) => Input.Feed(touches);

        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour mb in live.ToArray())
                if (mb.live) Messages.Send(mb, "OnApplicationPause", paused, true);
        }

        internal static void SendToAll(string message)
        {
            foreach (MonoBehaviour mb in live.ToArray())
                if (mb.live) Messages.Send(mb, message, null, false);
        }

        static void RunStarts()
        {
            while (startQueue.Count > 0)
            {
                MonoBehaviour[] batch = startQueue.ToArray();
                startQueue.Clear();
                foreach (MonoBehaviour mb in batch)
                    if (mb.live && !mb.started) { mb.started = true; Messages.Call(mb, "Start"); }
            }
        }

        // Brings the components of an object (and its subtree) in line with its state: Awake, OnEnable, OnDisable.
        internal static void Refresh(GameObject go, bool subtree = true)
        {
            if (go == null || go.destroyed) return;
            foreach (GameObject g in subtree ? go.Subtree().ToList() : new List<GameObject> { go })
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour mb) RefreshOne(mb);
        }

        static void RefreshOne(MonoBehaviour mb)
        {
            GameObject go = mb.gameObjectRef;
            if (mb.destroyed || go == null || go.destroyed || !go.components.Contains(mb)) return;
            if (go.inScene && !mb.awoken && go.activeInHierarchy)
            {
                mb.awoken = true;
                Messages.Call(mb, "Awake");
                if (mb.destroyed || go.destroyed) return;
            }
            bool shouldLive = go.inScene && mb.awoken && mb.enabledFlag && go.activeInHierarchy;
            if (shouldLive && !mb.live)
            {
                mb.live = true;
                live.Add(mb);
                if (!mb.started) startQueue.Add(mb);
                Messages.Call(mb, "OnEnable");
            }
            else if (!shouldLive && mb.live)
                Disable(mb, !go.activeInHierarchy);
        }

        static void Disable(MonoBehaviour mb, bool stopCoroutines)
        {
            mb.live = false;
            live.Remove(mb);
            if (stopCoroutines) Coroutines.StopWhere(c => ReferenceEquals(c.owner, mb));
            Messages.Call(mb, "OnDisable");
        }

        internal static void QueueDestroy(Object obj, float t)
        {
            if (!Object.Alive(obj)) return;
            destroyQueue.Add((obj, Time.timeAsDouble + t));
        }

        static void RunDestroys()
        {
            var due = destroyQueue.Where(d => d.due <= Time.timeAsDouble + 1e-6).ToList();
            destroyQueue.RemoveAll(d => d.due <= Time.timeAsDouble + 1e-6);
            foreach (var d in due) DestroyNow(d.obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!Object.Alive(obj)) return;
            if (obj is GameObject go)
            {
                List<GameObject> all = go.Subtree().ToList();
                foreach (GameObject g in all)
                    foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
                        if (mb.live) Disable(mb, true);
                foreach (GameObject g in all)
                    foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
                        if (mb.awoken && !mb.destroyed) Messages.Call(mb, "OnDestroy");
                if (go.destroyed) return;
                Transform p = go.transform.parentRef;
                if (p != null) p.children.Remove(go.transform); else RemoveRoot(go);
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.components) Forget(c);
                    g.destroyed = true;
                }
            }
            else if (obj is Component c)
            {
                if (c is Transform) { Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); return; }
                if (c is MonoBehaviour mb)
                {
                    if (mb.live) Disable(mb, true);
                    if (mb.awoken) Messages.Call(mb, "OnDestroy");
                }
                c.gameObjectRef?.components.Remove(c);
                Forget(c);
            }
            else obj.destroyed = true;
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb)
            {
                if (mb.live) { mb.live = false; live.Remove(mb); }
                Coroutines.StopWhere(co => ReferenceEquals(co.owner, mb));
                Invokes.Cancel(mb, null);
            }
        }
    }
}
