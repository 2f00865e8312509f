using System.Collections;
using UnityEngine;
using Almevia;

/// <summary>
/// Pooled sparkle played on a goal slot of the HUD when that goal's count changes; a goal that is
/// now complete gets the longer complete burst. It frees itself when done.
/// </summary>
public class RYHudEffect : MonoBehaviour
{
	bool m_isInUse = false;
	[SerializeField] ParticleSystem m_partSystem;
	[SerializeField] ParticleSystem m_completeSystem;

	public bool isAvailable()
	{
		return !m_isInUse;
	}

	public void startAnimation(Vector3 pos, IngredientsType type, bool showCompleteEffect)
	{
		m_isInUse = true;
		transform.position = pos;
		gameObject.SetActive(true);
		ParticleSystem ps = showCompleteEffect ? m_completeSystem : m_partSystem;
		if (ps != null)
		{
			ps.Play();
		}
		StartCoroutine(animationDone(showCompleteEffect ? 1.5f : 0.8f));
	}

	IEnumerator animationDone(float time)
	{
		yield return new WaitForSeconds(time);
		gameObject.SetActive(false);
		m_isInUse = false;
	}
}
