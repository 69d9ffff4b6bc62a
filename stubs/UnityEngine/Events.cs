// Stand-in for Unity (part: UnityEngine.Events - UnityAction, UnityEvent). Not the real engine:
// listeners are plain delegates; Instantiate re-targets listeners bound to objects of the copied hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public abstract class UnityEventBase
    {
        internal List<Delegate> _calls = new List<Delegate>();
        public int listenerCount => _calls.Count;
        public void RemoveAllListeners() => _calls.Clear();
        public int GetPersistentEventCount() => 0;
        internal UnityEventBase CloneRemapped(Dictionary<Object, Object> map)
        {
            var c = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (var d in _calls)
                c._calls.Add(d.Target is Object t && map.TryGetValue(t, out var nt) ? Delegate.CreateDelegate(d.GetType(), nt, d.Method) : d);
            return c;
        }
        protected void InvokeAll(params object[] args)
        {
            foreach (var d in _calls.ToArray())
            {
                if (d.Target is Object o && Object.IsNull(o)) continue;
                d.DynamicInvoke(args);
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => _calls.Add(call);
        public void RemoveListener(UnityAction call) => _calls.Remove(call);
        public void Invoke()
        {
            foreach (var d in _calls.ToArray())
            {
                if (d.Target is Object o && Object.IsNull(o)) continue;
                ((UnityAction)d)();
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => _calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => _calls.Remove(call);
        public void Invoke(T0 arg0)
        {
            foreach (var d in _calls.ToArray())
            {
                if (d.Target is Object o && Object.IsNull(o)) continue;
                ((UnityAction<T0>)d)(arg0);
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) => _calls.Add(call);
        public void RemoveListener(UnityAction<T0, T1> call) => _calls.Remove(call);
        public void Invoke(T0 a, T1 b) => InvokeAll(a, b);
    }
}

namespace UnityEngine.EventSystems
{
}
