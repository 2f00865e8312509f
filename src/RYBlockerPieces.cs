using System.Collections;
using UnityEngine;
using Almevia;

/// <summary>
/// Pooled debris burst played where a blocker breaks; it frees itself after one second.
/// </summary>
public class RYBlockerPieces : MonoBehaviour
{
	bool m_isInUse = false;
	[SerializeField] ParticleSystem m_partSystem;

	public bool isAvailable()
	{
		return !m_isInUse;
	}

	public void animateBlockerPieces(Vector3 pos, IngredientBlockers blocker, IngredientsType ingType, bool isLarge)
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
