// Stand-in for UnityEngine.Coroutine: a running routine, stepped once a frame by the host.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private Coroutine waitingFor;
        internal bool done;
        internal int lastStepFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal void Stop()
        {
            done = true;
            stack.Clear();
        }

        // Runs until the next yield that waits; a nested IEnumerator runs inside, its parent resumes when it ends.
        internal void Step()
        {
            lastStepFrame = Host.frameSerial;
            if (waitingFor != null)
            {
                if (!waitingFor.done) return;
                waitingFor = null;
            }
            try
            {
                while (!done && stack.Count > 0)
                {
                    IEnumerator top = stack.Peek();
                    if (!top.MoveNext())
                    {
                        if (stack.Count > 0) stack.Pop();
                        continue;
                    }
                    object yielded = top.Current;
                    if (yielded is IEnumerator nested) stack.Push(nested);
                    else if (yielded is Coroutine other)
                    {
                        if (other.done) continue;
                        waitingFor = other;
                        return;
                    }
                    else return;
                }
            }
            catch (Exception e)
            {
                Host.LogException(e);
            }
            Stop();
        }
    }
}
