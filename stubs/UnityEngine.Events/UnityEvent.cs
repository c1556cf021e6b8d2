// Stand-in for UnityEngine.Events: UnityEvent and UnityEvent<T> with runtime listeners, and on UnityEvent
// persistent listeners (a target object and a method name, as the inspector wires them) that Instantiate
// copies with the target remapped into the copy.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        internal void Invoke() => target.GetType().GetMethod(methodName, Type.EmptyTypes).Invoke(target, null);
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] List<PersistentCall> persistentCalls = new List<PersistentCall>();
        /// <summary>What the inspector wires: the host adds these when it builds a scene or prefab.</summary>
        public void AddPersistentListener(Object target, string methodName) =>
            persistentCalls.Add(new PersistentCall { target = target, methodName = methodName });
        protected void InvokePersistent()
        {
            foreach (var call in persistentCalls.ToArray()) call.Invoke();
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke()
        {
            InvokePersistent();
            foreach (var l in listeners.ToArray()) l();
        }
    }

    public abstract class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0)
        {
            foreach (var l in listeners.ToArray()) l(arg0);
        }
    }
}
