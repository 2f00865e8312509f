// Stand-in for the Unity engine: the Android Java bridge. There is no Java VM here, so every call answers the type's default.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) { return default(T); }
		public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
		public T GetStatic<T>(string fieldName) { return default(T); }
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

namespace UnityEngine.Rendering
{
	// Only here so that `using UnityEngine.Rendering;` resolves; sorting is not drawn.
	public sealed class SortingGroup : Behaviour
	{
	}
}
