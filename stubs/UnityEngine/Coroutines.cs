// Stand-in for the engine's coroutine types: Coroutine, YieldInstruction, WaitForSeconds (scaled
// time), WaitForEndOfFrame and AsyncOperation.
// Coroutines are stepped by Engine.Frame on the simulated clock.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();
        static readonly Predicate<Coroutine> isDone = c => c.done;

        internal MonoBehaviour owner;
        internal string methodName;
        internal bool done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitingFor;
        int waitFrame;
        bool waitedAtEnd;
        double resumeAt;

        // Runs the first step at once, as the engine does.
        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, methodName = methodName };
            c.stack.Push(routine);
            running.Add(c);
            c.Step();
            return c;
        }

        internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in running)
                if (ReferenceEquals(c.owner, owner) && !c.done && match(c)) c.done = true;
        }

        void Step()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Engine.LogException(e); done = true; return; }
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                waitingFor = y;
                waitFrame = Time.frameCount;
                waitedAtEnd = Engine.atEndOfFrame;
                if (y is WaitForSeconds w) resumeAt = Time.now + w.seconds;
                return;
            }
        }

        bool Ready(bool endOfFrame)
        {
            object w = waitingFor;
            if (w is WaitForEndOfFrame) return endOfFrame && !(waitedAtEnd && waitFrame == Time.frameCount);
            if (endOfFrame) return false;
            if (Time.frameCount <= waitFrame) return false;
            if (w is WaitForSeconds) return Time.now + 1e-4 >= resumeAt;
            // Anything else yielded (null, a Coroutine from StartCoroutine, an AsyncOperation)
            // resumes on the next frame. The engine instead waits until that coroutine has
            // finished or that operation is done.
            return true;
        }

        // One pass over the running coroutines: the frame's resume point, or the end of the frame.
        internal static void RunPhase(bool endOfFrame)
        {
            int n = running.Count;
            for (int i = 0; i < n; i++)
            {
                Coroutine c = running[i];
                if (!c.done && c.owner.destroyed) c.done = true;
                if (!c.done && c.Ready(endOfFrame)) c.Step();
            }
            running.RemoveAll(isDone);
        }
    }
}
