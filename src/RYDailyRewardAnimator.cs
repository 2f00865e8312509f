using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Reward image that flies on the daily login screen: after its delay it moves to the target over
/// the given time (straight, or along a curve through a point beside the midway), then reports arrival.
/// </summary>
public class RYDailyRewardAnimator : MonoBehaviour
{
	[SerializeField] Image m_image;

	public void SetImageSprite(Sprite sprite)
	{
		m_image.sprite = sprite;
	}

	public void MoveComponent(Vector3 fromPos, Vector3 toPos, float delay, Action onArrive, float time, bool curved = false, PathType pathType = PathType.Linear, bool hideOnArrive = false)
	{
		transform.DOKill(false);
		transform.position = fromPos;
		gameObject.SetActive(true);
		Vector3 mid = (fromPos + toPos) / 2 + (curved ? new Vector3(UnityEngine.Random.Range(-1f, 1f), 0f, 0f) : Vector3.zero);
		transform.DOPath(new Vector3[] { fromPos, mid, toPos }, time, pathType, PathMode.Full3D, 10).SetDelay(delay).SetEase(Ease.InSine).OnComplete(() =>
		{
			if (hideOnArrive)
			{
				gameObject.SetActive(false);
			}
			if (onArrive != null)
			{
				onArrive();
			}
		});
	}
}
