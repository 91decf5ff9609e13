// Stand-in for UnityEngine.Events (Unity): UnityAction and UnityEvent, which really hold and call listeners.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        // Calls the listeners present when the call starts, in the order they were added.
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
                call?.Invoke();
        }
    }
}
