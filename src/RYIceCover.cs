using UnityEngine;
using DG.Tweening;

/// <summary>
/// Ice on one cell of a hidden-object level. COUNT_ID names the hidden object under it (-1 for none);
/// clearing it plays the removal and hides the ice.
/// </summary>
public class RYIceCover : MonoBehaviour
{
	int m_countId = -1;

	public int COUNT_ID { get { return m_countId; } }
	public bool COLLECTED { get; set; }

	public void initialize(RYHiddenObjectDetail detail)
	{
		m_countId = detail.COUNT;
		COLLECTED = false;
		gameObject.SetActive(true);
	}

	public void iceRemoveAnimation()
	{
		transform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(() => gameObject.SetActive(false));
	}
}
