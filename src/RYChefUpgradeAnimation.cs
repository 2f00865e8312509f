using System.Collections;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Upgrade burst on the chef upgrade screen; UI_ANIMATING is true while it plays so the screen's
/// buttons wait for it.
/// </summary>
public class RYChefUpgradeAnimation : MonoBehaviour
{
	[SerializeField] ParticleSystem m_partSystem;
	bool m_animating = false;

	public bool UI_ANIMATING { get { return m_animating; } }

	public void InitiateAnimation(int chefId, int upgradeLevel, int evolveLevel)
	{
		m_animating = true;
		gameObject.SetActive(true);
		transform.localScale = Vector3.zero;
		transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
		if (m_partSystem != null)
		{
			m_partSystem.Play();
		}
		StartCoroutine(animationDone());
	}

	IEnumerator animationDone()
	{
		yield return new WaitForSeconds(1.5f);
		ResetAnimation(true);
	}

	public void ResetAnimation(bool hide)
	{
		StopAllCoroutines();
		transform.DOKill(false);
		m_animating = false;
		if (hide)
		{
			gameObject.SetActive(false);
		}
	}
}
