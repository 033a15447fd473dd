// Stand-in for Unity's MonoBehaviour, Coroutine and yield instructions (UnityEngine): coroutines, Invoke, messages by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public partial class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Only a stored flag in this stub; in Unity, setting it false skips the GUILayout pass for
        /// OnGUI.
        /// </summary>
        public bool useGUILayout { get; set; } = true;

        public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Messages.Find(GetType(), methodName, value != null ? 1 : 0) ?? Messages.Find(GetType(), methodName, 1);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
            return Coroutines.Start(this, e, methodName);
        }
        public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);
        public void StopCoroutine(Coroutine routine) { if (routine != null) Coroutines.Stop(routine); }
        public void StopCoroutine(IEnumerator routine) { if (routine != null) Coroutines.StopWhere(c => ReferenceEquals(c.owner, this) && c.root == routine); }
        public void StopCoroutine(string methodName) => Coroutines.StopWhere(c => ReferenceEquals(c.owner, this) && c.methodName == methodName);
        public void StopAllCoroutines() => Coroutines.StopWhere(c => ReferenceEquals(c.owner, this));

        public void Invoke(string methodName, float time) => Invokes.Add(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Invokes.Add(this, methodName, time, repeatRate);
        public void CancelInvoke() => Invokes.Cancel(this, null);
        public void CancelInvoke(string methodName) => Invokes.Cancel(this, methodName);
        public bool IsInvoking() => Invokes.Any(this, null);
        public bool IsInvoking(string methodName) => Invokes.Any(this, methodName);

        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingFor;
        internal int waitFrame;
        internal double resumeAt;
        internal bool done;
        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; } = true;
        /// <summary>
        /// Progress here is only 0 or 1, while Unity's AsyncOperation reports fractional progress
        /// as a load runs.
        /// </summary>
        public float progress => isDone ? 1f : 0f;
        /// <summary>
        /// Stored but never read in this stub; Unity uses it to order pending asynchronous
        /// operations.
        /// </summary>
        public int priority { get; set; }
        /// <summary>
        /// Only stored here; in Unity, setting it false holds a scene load short of activation and
        /// keeps isDone false.
        /// </summary>
        public bool allowSceneActivation { get; set; } = true;
    }

    // Runs coroutines over the frame loop.
    internal static class Coroutines
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();
        internal static bool inEndOfFrame;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!Object.Alive(owner) || owner.gameObjectRef == null || !owner.gameObjectRef.inScene || !owner.gameObjectRef.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner?.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, root = routine, methodName = methodName };
            co.stack.Push(routine);
            running.Add(co);
            Advance(co);
            return co;
        }

        internal static void Stop(Coroutine co)
        {
            co.done = true;
            running.Remove(co);
        }
        internal static void StopWhere(Func<Coroutine, bool> match) { foreach (Coroutine c in running.Where(match).ToArray()) Stop(c); }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception ex) { Stop(co); Debug.LogException(ex); return; }
                if (co.done) return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { Stop(co); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitingFor = y;
                co.waitFrame = Time.frameCount;
                if (y is WaitForSeconds w) co.resumeAt = Time.timeAsDouble + w.seconds;
                if (y is WaitForEndOfFrame && inEndOfFrame) co.waitFrame++;
                return;
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object y = co.waitingFor;
            if (y is WaitForEndOfFrame) return endOfFrame && Time.frameCount >= co.waitFrame;
            if (endOfFrame || Time.frameCount <= co.waitFrame) return false;
            switch (y)
            {
                case WaitForSeconds _: return Time.timeAsDouble >= co.resumeAt - 1e-6;
                case WWW www: return www.isDone;
                case Coroutine other: return other.done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        internal static void RunPhase(bool endOfFrame)
        {
            inEndOfFrame = endOfFrame;
            try
            {
                foreach (Coroutine co in running.ToArray())
                    if (!co.done && Ready(co, endOfFrame)) Advance(co);
            }
            finally { inEndOfFrame = false; }
        }
    }

    internal static class Invokes
    {
        class Entry { public MonoBehaviour target; public string method; public double due; public float repeat; }
        static readonly List<Entry> entries = new List<Entry>();

        internal static void Add(MonoBehaviour mb, string method, float time, float repeat) =>
            entries.Add(new Entry { target = mb, method = method, due = Time.timeAsDouble + time, repeat = repeat });
        internal static void Cancel(MonoBehaviour mb, string method) => entries.RemoveAll(e => ReferenceEquals(e.target, mb) && (method == null || e.method == method));
        internal static bool Any(MonoBehaviour mb, string method) => entries.Exists(e => ReferenceEquals(e.target, mb) && (method == null || e.method == method));
        internal static void Clear() => entries.Clear();

        internal static void Run()
        {
            foreach (Entry e in entries.ToArray())
            {
                if (!entries.Contains(e)) continue;
                if (!Object.Alive(e.target)) { entries.Remove(e); continue; }
                if (Time.timeAsDouble < e.due - 1e-6) continue;
                if (e.repeat > 0f) e.due += e.repeat; else entries.Remove(e);
                if (!Messages.Send(e.target, e.method, null, false))
                    Debug.LogError("Trying to Invoke method: " + e.target.GetType().Name + "." + e.method + " couldn't be called.");
            }
        }
    }

    // Finds and calls methods by name (lifecycle messages, SendMessage, Invoke), public or not, up the class chain.
    internal static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, int paramCount)
        {
            var key = (type, name, paramCount);
            if (cache.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == paramCount && !m.IsGenericMethodDefinition);
                if (found != null) break;
            }
            cache[key] = found;
            return found;
        }

        internal static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
            catch (ArgumentException ex) { Debug.LogException(ex); }
            return null;
        }

        // A lifecycle message; an IEnumerator Start runs as a coroutine.
        internal static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = Find(mb.GetType(), name, 0);
            if (m == null) return;
            object r = Invoke(mb, m, null);
            if (r is IEnumerator e && name == "Start") mb.StartCoroutine(e);
        }
        internal static bool Has(MonoBehaviour mb, string name) => Find(mb.GetType(), name, 0) != null;

        internal static bool Send(MonoBehaviour mb, string name, object value, bool hasValue)
        {
            MethodInfo m1 = Find(mb.GetType(), name, 1), m0 = Find(mb.GetType(), name, 0);
            if (m1 != null && (hasValue || m0 == null))
            {
                Type pt = m1.GetParameters()[0].ParameterType;
                if (value == null ? !pt.IsValueType : pt.IsInstanceOfType(value))
                {
                    object r = Invoke(mb, m1, new[] { value });
                    if (r is IEnumerator e1) mb.StartCoroutine(e1);
                    return true;
                }
                if (m0 == null) { Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name + ": wrong argument type"); return true; }
            }
            if (m0 == null) return false;
            object r0 = Invoke(mb, m0, null);
            if (r0 is IEnumerator e0) mb.StartCoroutine(e0);
            return true;
        }
    }
}
