using UnityEngine;

/// <summary>
/// Holds the base tiles drawn under the current board; clearing removes them when the grid is torn down.
/// </summary>
public class RYGridBaseManager : MonoBehaviour
{
	public void clearCurrentBaseSetup()
	{
		for (int i = transform.childCount - 1; i >= 0; i--)
		{
			Destroy(transform.GetChild(i).gameObject);
		}
	}
}
