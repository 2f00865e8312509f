using System.Collections;
using UnityEngine;

/// <summary>
/// Pooled burst played on a cell converted by the multiple-ingredient booster; frees itself after
/// one second.
/// </summary>
public class RYMultipleIngredientBoosterEffect : MonoBehaviour
{
	bool m_isInUse = false;
	[SerializeField] ParticleSystem m_partSystem;

	public bool isAvailable()
	{
		return !m_isInUse;
	}

	public void StartAnimation(Vector3 pos)
	{
		m_isInUse = true;
		transform.position = pos;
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
