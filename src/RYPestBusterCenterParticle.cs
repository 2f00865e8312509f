using UnityEngine;

/// <summary>
/// Pooled burst at the pest buster's own cell, where the caller placed it; frees itself after one second.
/// </summary>
public class RYPestBusterCenterParticle : RYPooledPiece
{
	[SerializeField] ParticleSystem m_partSystem;

	public void startAnimation()
	{
		playFor(m_partSystem, 1.0f);
	}
}
