// Stands in for the Unity engine: an event with listeners; a copied object's event calls the copy.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { calls.Add(call); }

        public void Invoke()
        {
            foreach (var call in calls.ToArray()) call();
        }

        internal UnityEvent CloneFor(Dictionary<Object, Object> map)
        {
            var copy = new UnityEvent();
            foreach (var call in calls)
                copy.AddListener(call.Target is Object t && map.TryGetValue(t, out var m) ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), m, call.Method) : call);
            return copy;
        }
    }
}
