// Stand-in for UnityEngine.Coroutine: a routine that the frame loop steps until it ends.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitingFor;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.methodName = methodName;
			stack.Push(routine);
		}

		internal bool Ready()
		{
			switch (waitingFor)
			{
				case WaitForSeconds w:
					return Time.time >= w.until;
				case Coroutine c:
					return c.done;
				case AsyncOperation a:
					return a.isDone;
				default:
					return true;
			}
		}

		// Runs the routine until its next yield; false once it has ended.
		internal void Step()
		{
			while (!done)
			{
				if (stack.Count == 0)
				{
					done = true;
					return;
				}
				IEnumerator top = stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (System.Exception e)
				{
					// as in Unity: the exception is logged and the routine ends
					Debug.LogException(e);
					done = true;
					return;
				}
				if (!more)
				{
					stack.Pop();
					continue;
				}
				object value = top.Current;
				if (value is IEnumerator nested)
				{
					stack.Push(nested);
					continue;
				}
				if (value is WaitForSeconds w)
					w.until = Time.time + w.seconds;
				waitingFor = value;
				return;
			}
		}
	}
}
