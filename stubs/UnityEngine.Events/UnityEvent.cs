// Stand-in for UnityEngine.Events (UnityAction, UnityEvent): listeners added at run time are kept and invoked in order.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public abstract class UnityEventBase
	{
		protected readonly List<Delegate> m_Calls = new List<Delegate>();

		protected void Add(Delegate call) { if (call != null) m_Calls.Add(call); }
		public void RemoveAllListeners() { m_Calls.Clear(); }
		// A copy, so a listener may add or remove listeners while the event runs.
		protected Delegate[] Calls() { return m_Calls.ToArray(); }
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { Add(call); }
		public void Invoke() { foreach (Delegate d in Calls()) ((UnityAction)d)(); }
	}
}
