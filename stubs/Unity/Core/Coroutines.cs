// Stand-in for Unity's coroutine types: Coroutine and the yield instructions (own code). The
// engine loop in Engine.cs resumes them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour Owner;
        internal readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
        internal object Waiting;
        internal int Frame;
        internal Engine.Phase Phase;
        internal float ResumeAt;
        internal bool Done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>
    /// Unlike Unity, where WaitUntil derives from CustomYieldInstruction, this stub's WaitUntil is
    /// a plain class that the engine loop recognises by its type.
    /// </summary>
    public sealed class WaitUntil
    {
        internal readonly Func<bool> Predicate;

        public WaitUntil(Func<bool> predicate)
        {
            Predicate = predicate;
        }
    }
}
