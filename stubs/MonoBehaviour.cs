// Stand-in for UnityEngine's scripting lifecycle: Behaviour, MonoBehaviour (messages found by name,
// coroutines, Invoke) and the yield instructions. The player loop that drives them is UnityHost.Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityHost;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        bool enabledField = true;

        public bool enabled
        {
            get { return enabledField; }
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                if (this is MonoBehaviour mb) Lifecycle.AfterEnabledChange(mb);
            }
        }

        /// <summary>
        /// This is internal here; in Unity, Behaviour.isActiveAndEnabled is public.
        /// </summary>
        internal bool isActiveAndEnabled { get { return enabledField && !destroyed && owner != null && owner.activeInHierarchy; } }

        internal override void CopyStateFrom(Component source, Cloner map)
        {
            enabledField = ((Behaviour)source).enabledField;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enableSent;

        /// <summary>Runs the routine to its first yield now; refused (null, with an error) when the
        /// object is not active, as in Unity.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                Debug.LogError("StartCoroutine on " + name + ": the routine is null");
                return null;
            }
            if (destroyed || owner == null || !owner.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            Engine.coroutines.Add(co);
            co.lastStepFrame = Engine.frame;
            co.Step();
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && ReferenceEquals(routine.owner, this)) routine.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in Engine.coroutines)
                if (ReferenceEquals(co.owner, this)) co.done = true;
        }

        /// <summary>Calls the parameterless method of that name (any access level) after time
        /// seconds of the player loop.</summary>
        public void Invoke(string methodName, float time)
        {
            MethodInfo m = Lifecycle.FindMethod(GetType(), methodName, typeof(object));
            if (m == null)
            {
                Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            Engine.invokes.Add(new PendingInvoke { owner = this, name = methodName, method = m, due = Engine.time + time });
        }

        public void CancelInvoke()
        {
            Engine.invokes.RemoveAll(i => ReferenceEquals(i.owner, this));
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && i.name == methodName);
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Resumes on the next frame.</summary>
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal double waitUntil = double.NegativeInfinity;
        internal Coroutine waitFor;
        internal int lastStepFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        /// <summary>Runs the routine to its next yield and records what it waits for.</summary>
        internal void Step()
        {
            while (!done)
            {
                if (stack.Count == 0) { done = true; return; }
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Engine.LogException(e, "coroutine of " + owner.GetType().Name + " on " + owner.name);
                    done = true;
                    return;
                }
                if (done) return;
                if (!more) { stack.Pop(); continue; }
                object y = top.Current;
                if (y is WaitForSeconds w) { waitUntil = Engine.time + w.seconds; return; }
                if (y is Coroutine c) { waitFor = c; return; }
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                // Unity resumes after WaitForEndOfFrame later in the same frame, once rendering is
                // done; here it waits like null until the next frame.
                return; // null, WaitForEndOfFrame or anything else: the next frame
            }
        }
    }

    internal sealed class PendingInvoke
    {
        internal MonoBehaviour owner;
        internal string name;
        internal MethodInfo method;
        internal double due;
    }

    /// <summary>Sends the lifecycle messages (Awake, OnEnable, Start, Update, OnDisable, OnDestroy).</summary>
    internal static class Lifecycle
    {
        static readonly Dictionary<(Type, string, Type), MethodInfo> cache = new Dictionary<(Type, string, Type), MethodInfo>();
        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>The parameterless method of that name on the most derived type that declares
        /// one, at any access level, looking no higher than stopAt.</summary>
        internal static MethodInfo FindMethod(Type type, string name, Type stopAt)
        {
            lock (cache)
            {
                if (cache.TryGetValue((type, name, stopAt), out MethodInfo found)) return found;
                for (Type t = type; t != null && t != stopAt; t = t.BaseType)
                {
                    found = t.GetMethod(name, AnyInstance, null, Type.EmptyTypes, null);
                    if (found != null) break;
                }
                cache[(type, name, stopAt)] = found;
                return found;
            }
        }

        internal static bool HasMessage(MonoBehaviour mb, string message)
        {
            return FindMethod(mb.GetType(), message, typeof(MonoBehaviour)) != null;
        }

        /// <summary>Sends a message; an exception is logged and the loop goes on.</summary>
        internal static void Send(MonoBehaviour mb, string message)
        {
            MethodInfo m = FindMethod(mb.GetType(), message, typeof(MonoBehaviour));
            if (m == null) return;
            try
            {
                object result = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null);
                if (result is IEnumerator routine && message == "Start") mb.StartCoroutine(routine);
            }
            catch (Exception e)
            {
                Engine.LogException(e, mb.GetType().Name + "." + message + " on " + mb.name);
            }
        }

        internal static void AwakeAndEnable(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.owner.activeInHierarchy) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && !mb.enableSent && !mb.destroyed && mb.owner.activeInHierarchy)
            {
                mb.enableSent = true;
                Send(mb, "OnEnable");
            }
        }

        internal static void Disable(MonoBehaviour mb)
        {
            if (!mb.enableSent) return;
            mb.enableSent = false;
            Send(mb, "OnDisable");
        }

        /// <summary>Call after anything that may have changed go.activeInHierarchy.</summary>
        internal static void AfterActiveChange(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (!wasActive && now) Activate(go);
            else if (wasActive && !now) Deactivate(go);
        }

        static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb) AwakeAndEnable(mb);
            foreach (Transform child in go.transform.children.ToArray())
                if (go.activeInHierarchy && child.owner.activeSelf) Activate(child.owner);
        }

        /// <summary>The subtree just went inactive: stop its coroutines, send OnDisable.</summary>
        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb)
                {
                    mb.StopAllCoroutines();
                    Disable(mb);
                }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.owner.activeSelf) Deactivate(child.owner);
        }

        internal static void AfterEnabledChange(MonoBehaviour mb)
        {
            if (mb.enabled) AwakeAndEnable(mb);
            else Disable(mb);
        }
    }
}
