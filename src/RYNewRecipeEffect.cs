using System;
using System.Collections;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// "New dish" intro played when a recipe is cooked for the first time. mRecipeEffectRunning stays
/// true while it plays; the game screen waits for it before going on.
/// </summary>
public class RYNewRecipeEffect : MonoBehaviour
{
	public bool mRecipeEffectRunning = false;
	[SerializeField] Transform m_holder;

	public void PlayNewRecipeIntroAnimation(RYRecipeAnimation recipe, Action callback)
	{
		mRecipeEffectRunning = true;
		gameObject.SetActive(true);
		StartCoroutine(playIntro(callback));
	}

	IEnumerator playIntro(Action callback)
	{
		if (m_holder != null)
		{
			m_holder.localScale = Vector3.zero;
			m_holder.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
		}
		yield return new WaitForSeconds(2.5f);
		mRecipeEffectRunning = false;
		if (callback != null)
		{
			callback();
		}
		gameObject.SetActive(false);
	}
}
