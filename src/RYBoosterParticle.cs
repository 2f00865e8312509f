using System.Collections;
using UnityEngine;
using Almevia;

/// <summary>
/// Pooled particle played where a line or bomb booster goes off; it frees itself after one second.
/// </summary>
public class RYBoosterParticle : MonoBehaviour
{
	bool m_isInUse = false;
	[SerializeField] ParticleSystem m_partSystem;

	public bool isAvailable()
	{
		return !m_isInUse;
	}

	public void startAnimation(Vector3 pos, IngredientBoosters booster, IngredientsType ingType)
	{
		m_isInUse = true;
		transform.position = pos;
		// Horizontal lines lie flat, vertical lines stand up; a bomb keeps no rotation.
		transform.rotation = Quaternion.Euler(0f, 0f, booster == IngredientBoosters.eVerticalBooster ? 90f : 0f);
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
