using UnityEngine;
using Almevia;

/// <summary>
/// Pooled sparkle played on a goal slot of the HUD when that goal's count changes; a goal that is
/// now complete gets the longer complete burst. It frees itself when done.
/// </summary>
public class RYHudEffect : RYPooledPiece
{
	[SerializeField] ParticleSystem m_partSystem;
	[SerializeField] ParticleSystem m_completeSystem;

	public void startAnimation(Vector3 pos, IngredientsType type, bool showCompleteEffect)
	{
		transform.position = pos;
		playFor(showCompleteEffect ? m_completeSystem : m_partSystem, showCompleteEffect ? 1.5f : 0.8f);
	}
}
