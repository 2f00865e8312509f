using UnityEngine;

/// <summary>
/// Pooled by RYPiecesMechanism; nothing in the game plays it yet, so an instance stays free.
/// </summary>
public class RYPopperItemFall : MonoBehaviour
{
	bool m_isInUse = false;

	public bool isAvailable()
	{
		return !m_isInUse;
	}
}
