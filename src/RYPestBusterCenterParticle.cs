using System.Collections;
using UnityEngine;

/// <summary>
/// Pooled burst at the pest buster's own cell, where the caller placed it; frees itself after one second.
/// </summary>
public class RYPestBusterCenterParticle : MonoBehaviour
{
	bool m_isInUse = false;
	[SerializeField] ParticleSystem m_partSystem;

	public bool isAvailable()
	{
		return !m_isInUse;
	}

	public void startAnimation()
	{
		m_isInUse = true;
		gameObject.SetActive(true);
		if (m_partSystem != null)
		{
			m_partSystem.Play();
		}
		StartCoroutine(animationDone());
	}

	IEnumerator animationDone()
	{
		yield return new WaitForSeconds(1.0f);
		gameObject.SetActive(false);
		m_isInUse = false;
	}
}
