using UnityEngine;
using Almevia;

/// <summary>
/// Pooled particle played where a line or bomb booster goes off; it frees itself after one second.
/// </summary>
public class RYBoosterParticle : RYPooledPiece
{
	[SerializeField] ParticleSystem m_partSystem;

	public void startAnimation(Vector3 pos, IngredientBoosters booster, IngredientsType ingType)
	{
		transform.position = pos;
		// Horizontal lines lie flat, vertical lines stand up; a bomb keeps no rotation.
		transform.rotation = Quaternion.Euler(0f, 0f, booster == IngredientBoosters.eVerticalBooster ? 90f : 0f);
		playFor(m_partSystem, 1.0f);
	}
}
