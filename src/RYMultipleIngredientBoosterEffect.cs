using UnityEngine;

/// <summary>
/// Pooled burst played on a cell converted by the multiple-ingredient booster; frees itself after
/// one second.
/// </summary>
public class RYMultipleIngredientBoosterEffect : RYPooledPiece
{
	[SerializeField] ParticleSystem m_partSystem;

	public void StartAnimation(Vector3 pos)
	{
		transform.position = pos;
		playFor(m_partSystem, 1.0f);
	}
}
