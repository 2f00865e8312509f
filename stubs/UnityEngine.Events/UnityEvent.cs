// Stand-in for UnityEngine.Events (UnityAction, UnityEvent, UnityEvent<T0>): listeners added at run time are kept and invoked in order.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		protected readonly List<Delegate> m_Calls = new List<Delegate>();

		protected void Add(Delegate call) { if (call != null) m_Calls.Add(call); }
		protected void Remove(Delegate call) { m_Calls.Remove(call); }
		public void RemoveAllListeners() { m_Calls.Clear(); }
		// A copy, so a listener may add or remove listeners while the event runs.
		protected Delegate[] Calls() { return m_Calls.ToArray(); }
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { Add(call); }
		public void RemoveListener(UnityAction call) { Remove(call); }
		public void Invoke() { foreach (Delegate d in Calls()) ((UnityAction)d)(); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { Add(call); }
		public void RemoveListener(UnityAction<T0> call) { Remove(call); }
		public void Invoke(T0 arg0) { foreach (Delegate d in Calls()) ((UnityAction<T0>)d)(arg0); }
	}
}
