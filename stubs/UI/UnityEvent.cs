// Stand-in for UnityEngine.Events (Unity): UnityAction and UnityEvent, which really hold and call listeners.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        // The calls set in the inspector (Unity's persistent calls): saved with the event, so a clone
        // of a prefab gets its own, pointed at the clone's own components (Object.Instantiate).
        internal readonly List<UnityAction> persistentCalls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        /// <summary>An inspector call (Unity's editor UnityEventTools.AddPersistentListener): a scene or prefab sets it.</summary>
        public void AddPersistentListener(UnityAction call)
        {
            persistentCalls.Add(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        // Calls the inspector's calls, then the listeners present when the call starts, in the order they were added.
        public void Invoke()
        {
            foreach (UnityAction call in persistentCalls.ToArray())
                call?.Invoke();
            foreach (UnityAction call in listeners.ToArray())
                call?.Invoke();
        }
    }
}
