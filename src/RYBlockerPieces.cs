using UnityEngine;
using Almevia;

/// <summary>
/// Pooled debris burst played where a blocker breaks; it frees itself after one second.
/// </summary>
public class RYBlockerPieces : RYPooledPiece
{
	[SerializeField] ParticleSystem m_partSystem;

	public void animateBlockerPieces(Vector3 pos, IngredientBlockers blocker, IngredientsType ingType, bool isLarge)
	{
		transform.position = pos;
		playFor(m_partSystem, 1.0f);
	}
}
