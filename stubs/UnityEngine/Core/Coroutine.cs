// Stand-in for UnityEngine.Coroutine and the yield instructions (Unity engine): the state EngineLoop
// keeps for a running routine, and what a routine may wait on.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done, waitEndOfFrame;
        internal float waitUntil;
        internal int frame;
        internal AsyncOperation waitOperation;
        internal Coroutine waitCoroutine;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.methodName = methodName;
            stack.Push(routine);
        }

        internal bool Runs(IEnumerator routine) { return stack.Contains(routine); }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>
    /// Unity's AsyncOperation also has a completed event and a priority; here isDone and progress
    /// change only when engine code sets them.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; protected internal set; }

        public float progress { get; protected internal set; }

        public bool allowSceneActivation { get; set; } = true;
    }
}
