using UnityEngine;

/// <summary>
/// Glow that circles an in-game booster button as a hint: Initialize puts it on the button, Play and
/// Stop run its particles.
/// </summary>
public class RYBoosterRadialEffect : MonoBehaviour
{
	[SerializeField] ParticleSystem m_partSystem;

	public void Initialize(Transform target)
	{
		transform.SetParent(target, false);
		transform.localPosition = Vector3.zero;
	}

	public void Play()
	{
		if (m_partSystem != null)
		{
			m_partSystem.Play();
		}
	}

	public void Stop()
	{
		if (m_partSystem != null)
		{
			m_partSystem.Stop();
		}
	}
}
