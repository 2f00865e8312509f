using UnityEngine;

/// <summary>
/// Burst played on each chopped cell. It is not pooled (getCellBlastEffect makes a new one each
/// time), so it destroys itself after one second.
/// </summary>
public class RYEachCellblastEffect : MonoBehaviour
{
	[SerializeField] ParticleSystem m_partSystem;

	public void StartParticleAnimation(bool val)
	{
		gameObject.SetActive(true);
		if (m_partSystem != null)
		{
			m_partSystem.Play();
		}
		Destroy(gameObject, 1.0f);
	}
}
