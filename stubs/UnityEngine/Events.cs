// Stand-in for Unity's events, event system, scene manager and analytics (UnityEngine.Events, .EventSystems, .SceneManagement, .Analytics).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] List<Delegate> runtime;
        // Listeners set in a layout ("persistent" in Unity): a target and a method name, copied by Instantiate.
        List<PersistentCall> persistent = new List<PersistentCall>();

        internal List<Delegate> Runtime => runtime ??= new List<Delegate>();
        protected void Add(Delegate d) { if (d != null) Runtime.Add(d); }
        protected void Remove(Delegate d) { if (d != null) Runtime.Remove(d); }
        public void RemoveAllListeners() => Runtime.Clear();
        public int GetPersistentEventCount() => persistent.Count;
        internal void AddPersistent(MonoBehaviour target, string method) => persistent.Add(new PersistentCall { target = target, method = method });

        /// <summary>
        /// Persistent calls here go through SendMessage with only the first argument, so they reach
        /// only active objects in the scene and silently miss when no method matches; Unity invokes
        /// the stored method directly with its configured argument, on inactive objects too.
        /// </summary>
        protected void Call(params object[] args)
        {
            foreach (PersistentCall p in persistent.ToArray())
                if (p.target) p.target.SendMessage(p.method, args.Length > 0 ? args[0] : null, SendMessageOptions.DontRequireReceiver);
            foreach (Delegate d in Runtime.ToArray()) d.DynamicInvoke(args);
        }
    }

    [Serializable]
    internal class PersistentCall
    {
        public MonoBehaviour target;
        public string method;
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void RemoveListener(UnityAction call) => Remove(call);
        public void Invoke() => Call();
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void RemoveListener(UnityAction<T0> call) => Remove(call);
        public void Invoke(T0 arg0) => Call(arg0);
    }

    [Serializable]
    public abstract class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) => Add(call);
        public void RemoveListener(UnityAction<T0, T1> call) => Remove(call);
        public void Invoke(T0 arg0, T1 arg1) => Call(arg0, arg1);
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { currentInputModule = eventSystem; }
        public EventSystem currentInputModule { get; }
        public GameObject selectedObject { get; set; }
        public bool used { get; private set; }
        public void Use() => used = true;
    }

    // Nothing is ever under the pointer: the host's taps go through NGUI's OnClick messages.
    public class EventSystem : UIBehaviour
    {
        static EventSystem fallback;
        /// <summary>
        /// With no live EventSystem this returns a fallback made with new, whereas Unity's current
        /// is null then.
        /// </summary>
        public static EventSystem current
        {
            get => Object.Alive(currentSet) ? currentSet : fallback ??= new EventSystem();
            set => currentSet = value;
        }
        static EventSystem currentSet;
        public GameObject currentSelectedGameObject { get; private set; }
        public bool IsPointerOverGameObject() => false;
        public bool IsPointerOverGameObject(int pointerId) => false;
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
        /// <summary>
        /// No OnDisable is defined, so a disabled EventSystem stays current; Unity drops it from
        /// current when it is disabled.
        /// </summary>
        protected virtual void OnEnable() { currentSet = this; }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// isLoaded is always true and buildIndex always 0 here, unlike Unity, which reports the
    /// scene's real load state and build settings index.
    /// </summary>
    public struct Scene
    {
        public string name { get; internal set; }
        public bool isLoaded => true;
        public int buildIndex => 0;
    }

    public enum LoadSceneMode { Single = 0, Additive = 1 }

    // There are no scene files: loading a scene only records its name (the host builds the scene itself).
    public static class SceneManager
    {
        static Scene active = new Scene { name = "Main" };
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Console.WriteLine("[LoadScene] " + sceneName);
            active = new Scene { name = sceneName };
            // sceneLoaded fires inside this call, while in Unity the load completes on the next
            // frame.
            sceneLoaded?.Invoke(active, mode);
        }
        public static void LoadScene(int buildIndex) => LoadScene("Scene" + buildIndex);
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok = 0, NotInitialized = 1, AnalyticsDisabled = 2 }

    // Records what it is asked to send.
    public static class Analytics
    {
        public static readonly List<string> sent = new List<string>();
        public static bool enabled { get; set; } = true;
        public static AnalyticsResult CustomEvent(string customEventName) => CustomEvent(customEventName, null);
        /// <summary>
        /// Only the name is recorded and eventData is dropped, where Unity sends the data with the
        /// event.
        /// </summary>
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            sent.Add("event:" + customEventName);
            return AnalyticsResult.Ok;
        }
        public static AnalyticsResult Transaction(string productId, decimal amount, string currency) => Transaction(productId, amount, currency, null, null);
        public static AnalyticsResult Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature)
        {
            sent.Add("transaction:" + productId + ":" + amount + ":" + currency);
            return AnalyticsResult.Ok;
        }
    }
}
