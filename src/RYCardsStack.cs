using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using TMPro;
using Almevia;

/// <summary>
/// A team-selection stack of chef cards for one ingredient. The top card's chef stands on the stack;
/// a tap shuffles to the next card. With no unlocked chef the stack shows one locked card and has no
/// selection (-1).
/// </summary>
public class RYCardsStack : MonoBehaviour
{
	[SerializeField] RYChefUI m_selectedChef;
	[SerializeField] TextMeshProUGUI m_chefNameText;
	[SerializeField] TextMeshProUGUI m_boosterRangeText;
	[SerializeField] Transform[] m_cardViews;
	[SerializeField] GameObject m_tutorialButton;
	[SerializeField] GameObject m_newChefBadge;
	const float kCardSpacing = 10f;

	List<RYChefCard> m_cards = new List<RYChefCard>();
	int m_unlockedCount = 0;
	int m_selectedIndex = 0;
	bool m_shuffling = false;

	public RYChefUI SELECTED_CHEF { get { return m_selectedChef; } }
	public int SELECTED_CHEF_ID { get { return m_unlockedCount > 0 ? m_cards[m_selectedIndex].CHEF_ID : -1; } }
	public int TOTAL_CARDS { get { return m_unlockedCount; } }
	public bool SHUFFLING { get { return m_shuffling; } }

	/// <summary>
	/// reset 1 starts from the first card; otherwise the previously selected chef stays on top when
	/// it is still in the stack.
	/// </summary>
	public void IntializeStack(List<RYChefCard> cards, int unlockedCount, IngredientsType type, int reset, bool enableTutorialButton)
	{
		int previousId = SELECTED_CHEF_ID;
		m_cards = new List<RYChefCard>(cards);
		m_unlockedCount = unlockedCount;
		m_selectedIndex = 0;
		if (reset == 0 && previousId != -1)
		{
			m_selectedIndex = Mathf.Max(0, m_cards.FindIndex(c => c.CHEF_ID == previousId));
		}
		m_tutorialButton.SetActive(enableTutorialButton);
		m_newChefBadge.SetActive(false);
		showSelectedChef();
	}

	void showSelectedChef()
	{
		RYChefCard card = m_cards[m_selectedIndex];
		m_selectedChef.AssignChefProperties(card.CHEF_ID);
		m_chefNameText.text = card.CHEF_NAME;
		bool showRange = card.BOOSTER == IngredientBoosters.e3MovesBooster || card.BOOSTER == IngredientBoosters.eMultipleIngredientConverter || card.BOOSTER == IngredientBoosters.eExtraMatchBooster;
		m_boosterRangeText.gameObject.SetActive(showRange && m_unlockedCount > 0);
		m_boosterRangeText.text = "+" + card.MULTIPLIER;
		if (m_unlockedCount > 0)
		{
			m_selectedChef.PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true, 1f, null, true);
		}
		else
		{
			m_selectedChef.PlayChefAnimation(ChefAnimationStatus.eIdleAnim, false, 0f, null, true);
		}
	}

	/// <summary>
	/// Moves the next card's chef on top; the callback gets the new selected chef id.
	/// </summary>
	public void Shuffle(Action<int> callback)
	{
		if (m_unlockedCount <= 1)
		{
			if (callback != null)
			{
				callback(SELECTED_CHEF_ID);
			}
			return;
		}
		m_shuffling = true;
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_cardcollection_01);
		m_selectedChef.transform.DOScale(Vector3.zero, 0.15f).OnComplete(() =>
		{
			m_selectedIndex = (m_selectedIndex + 1) % m_unlockedCount;
			showSelectedChef();
			m_selectedChef.transform.DOScale(Vector3.one, 0.15f).OnComplete(() =>
			{
				m_shuffling = false;
				if (callback != null)
				{
					callback(SELECTED_CHEF_ID);
				}
			});
		});
	}

	public void stopShuffling()
	{
		m_selectedChef.transform.DOKill(false);
		m_selectedChef.transform.localScale = Vector3.one;
		m_shuffling = false;
	}

	public void clubAllCards()
	{
		for (int i = 0; i < m_cardViews.Length; i++)
		{
			m_cardViews[i].DOKill(false);
			m_cardViews[i].localPosition = Vector3.zero;
			m_cardViews[i].gameObject.SetActive(i < Mathf.Max(1, m_unlockedCount));
		}
	}

	public void spreadAllCards()
	{
		for (int i = 0; i < m_cardViews.Length && i < m_unlockedCount; i++)
		{
			m_cardViews[i].DOLocalMove(new Vector3(0f, i * kCardSpacing, 0f), 0.3f).SetEase(Ease.OutSine);
		}
	}

	public void animateStack()
	{
		transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
	}

	public void animateChefs()
	{
		if (m_unlockedCount > 0)
		{
			m_selectedChef.PlayChefAnimation(ChefAnimationStatus.eDanceAnim, false, 1f, null, true);
		}
	}

	/// <summary>
	/// The chef of this stack unlocked most recently, by unlock level up to the current level; -1 if none.
	/// </summary>
	public int GetRecentlyUnlockedChefId()
	{
		List<int> unlocked = RYChefDetailManager.SharedInstance().GetUnlcokedChefsTillLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
		for (int i = unlocked.Count - 1; i >= 0; i--)
		{
			int id = unlocked[i];
			if (m_cards.FindIndex(c => c.CHEF_ID == id) >= 0 && m_unlockedCount > 0)
			{
				return id;
			}
		}
		return -1;
	}

	/// <summary>
	/// Marks the stack whose chef unlocked at the current level and makes that chef jump.
	/// </summary>
	public void showNewUnlockedChefAnimation()
	{
		int newChef = RYChefDetailManager.SharedInstance().GetUnlcokedChefUnlockedAtLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
		if (newChef != -1 && newChef == SELECTED_CHEF_ID)
		{
			m_newChefBadge.SetActive(true);
			m_selectedChef.transform.DOPunchScale(Vector3.one * 0.2f, 0.5f, 10, 1);
		}
	}
}
