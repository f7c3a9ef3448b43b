// Stand-in for the Unity engine (MonoBehaviour, coroutines, Invoke), written for this project;
// not Unity's code. The frame loop that drives them is Engine / Host.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Only the IEnumerator form of StartCoroutine and the no-argument forms of CancelInvoke and
    /// IsInvoking exist here; Unity also has forms that take a method name.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken;
        internal bool _started;
        internal bool _onEnableCalled;

        // The first step runs at once, inside this call.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: routine is null.");
                return null;
            }
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(this, routine);
            Engine.Coroutines.Add(coroutine);
            Engine.Resume(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine._done = true;
            }
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this);
        }

        public void Invoke(string methodName, float time)
        {
            Schedule(methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            if (repeatRate <= 0f)
            {
                Debug.LogError("InvokeRepeating: repeat rate has to be larger than 0.");
                return;
            }
            Schedule(methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            foreach (Engine.Invocation invocation in Engine.Invocations)
            {
                if (ReferenceEquals(invocation.Owner, this))
                {
                    invocation.Cancelled = true;
                }
            }
        }

        public bool IsInvoking()
        {
            foreach (Engine.Invocation invocation in Engine.Invocations)
            {
                if (ReferenceEquals(invocation.Owner, this) && !invocation.Cancelled)
                {
                    return true;
                }
            }
            return false;
        }

        private void Schedule(string methodName, float time, float repeatRate)
        {
            MethodInfo method = Engine.FindMethod(GetType(), methodName);
            if (method == null)
            {
                Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            Engine.Invocations.Add(new Engine.Invocation
            {
                Owner = this, Method = method, Remaining = time, RepeatRate = repeatRate, Frame = Engine.Frame
            });
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour _owner;
        internal readonly System.Collections.Generic.Stack<IEnumerator> _stack = new System.Collections.Generic.Stack<IEnumerator>();
        internal float _wait;
        internal int _frame;
        internal bool _done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _stack.Push(routine);
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds)
        {
            _seconds = seconds;
        }
    }
}
