using UnityEngine;
using DG.Tweening;
using TMPro;

/// <summary>
/// Pooled "+N moves" piece: it shows the added moves at the cell, flies to the moves counter, then
/// hides itself and is free again.
/// </summary>
public class RY3MovesPiece : RYPooledPiece
{
	[SerializeField] TextMeshPro m_movesText;

	public void StartAnimation(Vector3 srcPos, Vector3 destPos, int valueToAdd, int remainingMoves)
	{
		transform.DOKill(false);
		transform.position = srcPos;
		transform.localScale = Vector3.one;
		if (m_movesText != null)
		{
			m_movesText.text = "+" + valueToAdd;
		}
		take();
		transform.DOMove(destPos, 0.8f).SetDelay(0.3f).SetEase(Ease.InSine).OnComplete(free);
	}
}
