// Stand-in for the Unity engine: coroutine handles and yield instructions.
using System;
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal IEnumerator m_routine;
		internal object m_wait;
		internal float m_until;
		internal int m_frame;
		internal bool m_done, m_nested;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}
	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> m_predicate;
		public WaitUntil(Func<bool> predicate) { m_predicate = predicate; }
		public override bool keepWaiting { get { return !m_predicate(); } }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; private set; }
		/// <summary>
		/// progress here is only 0 or 1 as isDone flips, while Unity's AsyncOperation reports
		/// partial progress while the operation runs.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		internal void Finish() { isDone = true; }
	}
}
