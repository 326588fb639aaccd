// Stand-in for the Unity engine's coroutines and yield instructions (null, WaitForSeconds, nested
// IEnumerator, Coroutine, AsyncOperation). Not Unity: just enough to run the project.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A Coroutine keeps a stack of nested enumerators that Engine steps once Ready; any yielded
    /// value other than a nested IEnumerator, Coroutine, AsyncOperation or WaitForSeconds waits
    /// just one frame.
    /// </summary>
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        private bool done;

        public bool isDone
        {
            get { return done; }
        }

        /// <summary>A scene load held by allowSceneActivation = false stops at 0.9, as in Unity.</summary>
        internal bool held;

        /// <summary>
        /// Progress jumps from 0 to 0.9 to 1, unlike Unity's gradually rising load progress.
        /// </summary>
        public float progress
        {
            get { return done ? 1f : held ? 0.9f : 0f; }
        }

        public bool allowSceneActivation { get; set; } = true;

        internal virtual void Finish()
        {
            done = true;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private object waitFor;
        private float resumeAt;
        private int readyFrame;
        internal bool finished;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Has(IEnumerator routine)
        {
            return stack.Contains(routine);
        }

        internal bool Ready()
        {
            if (!Object.IsAlive(owner))
            {
                finished = true;
                return false;
            }
            if (Time.frameCount < readyFrame)
                return false;
            Coroutine c = waitFor as Coroutine;
            if (c != null)
                return c.finished;
            AsyncOperation op = waitFor as AsyncOperation;
            if (op != null)
                return op.isDone;
            return Time.time >= resumeAt - 0.0001f;
        }

        internal void Step()
        {
            try
            {
                Run();
            }
            catch (System.Exception e)
            {
                finished = true;
                Debug.LogException(e);
            }
        }

        private void Run()
        {
            while (!finished)
            {
                IEnumerator top = stack.Peek();
                if (!top.MoveNext())
                {
                    stack.Pop();
                    if (stack.Count == 0)
                        finished = true;
                    continue;
                }
                object current = top.Current;
                IEnumerator nested = current as IEnumerator;
                if (nested != null)
                {
                    stack.Push(nested);
                    continue;
                }
                waitFor = current;
                readyFrame = Time.frameCount + 1;
                WaitForSeconds w = current as WaitForSeconds;
                resumeAt = w != null ? Time.time + w.seconds : 0f;
                return;
            }
        }
    }
}
