// Stand-in for the SegTar analytics SDK: the self-creating singleton its managers derive from. The first Instance
// call makes a GameObject with the component and runs its InitManager.
using UnityEngine;

namespace SegTar
{
	public class STEAutoSingletonManager<T> : MonoBehaviour where T : STEAutoSingletonManager<T>
	{
		static T sInstance;

		public static T Instance
		{
			get
			{
				if (sInstance == null)
				{
					sInstance = new GameObject(typeof(T).Name).AddComponent<T>();
					sInstance.InitManager();
				}
				return sInstance;
			}
		}

		public virtual void InitManager() { }
	}
}
