// Stand-in for UnityEngine.Events: the UnityAction delegates and UnityEvent with 0, 1 or 2
// arguments. Listeners run in the order they were added; Invoke does not catch their exceptions
// (the host's dispatch does, as Unity's event system does).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> listeners = new List<Delegate>();

        public void RemoveAllListeners() { listeners.Clear(); }

        /// <summary>A new event of the same type with the same listeners (Instantiate).</summary>
        internal UnityEventBase CopyWithListeners()
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            copy.listeners.AddRange(listeners);
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { if (call != null) listeners.Add(call); }

        public void Invoke()
        {
            foreach (Delegate d in listeners.ToArray()) ((UnityAction)d)();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { if (call != null) listeners.Add(call); }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in listeners.ToArray()) ((UnityAction<T0>)d)(arg0);
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) { if (call != null) listeners.Add(call); }

        public void Invoke(T0 arg0, T1 arg1)
        {
            foreach (Delegate d in listeners.ToArray()) ((UnityAction<T0, T1>)d)(arg0, arg1);
        }
    }
}
