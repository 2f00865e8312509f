using System;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Stick on the edge between two cells; while STRENGTH is above zero it blocks matches and falls
/// across that edge. The destroy animation takes one strength off and removes a stick that reaches zero.
/// </summary>
public class RYStickUnit : MonoBehaviour
{
	public int STRENGTH { get; set; }

	public void playStickDestoryAnimation(Action<bool> callback)
	{
		STRENGTH = Mathf.Max(0, STRENGTH - 1);
		if (STRENGTH > 0)
		{
			transform.DOPunchScale(Vector3.one * 0.2f, 0.3f, 10, 1).OnComplete(() => { if (callback != null) callback(true); });
			return;
		}
		transform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(() =>
		{
			gameObject.SetActive(false);
			if (callback != null)
			{
				callback(true);
			}
		});
	}
}
