/*
 * A day cell on the daily login screen. Init fills the reward holder with one image for each
 * reward type whose configured count for that day is above zero. OnClickClaim changes a balance
 * only for the eGold type, and for a day other than the giant cell it copies each reward into the
 * giant cell as an animated cumulative image. The giant cell keeps cumulative images and their
 * types in two parallel lists, so AnimateAndResetCumilitiveRewards shrinks the images and clears
 * both lists together. The remaining members are tweens and setters the screen calls to show the
 * cell's state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;
using Almevia;
using Spine.Unity;

/// <summary>
/// One day of the daily login screen. It shows the day's rewards; claiming today credits them.
/// The giant (last-day) cell also gathers the rewards claimed on the other days as its cumulative
/// rewards and holds the cauldron spine.
/// </summary>
public class RYDailyLoginCell : MonoBehaviour
{
	[SerializeField] Button m_button;
	[SerializeField] CanvasGroup m_canvasGroup;
	[SerializeField] Image m_bgImage;
	[SerializeField] TextMeshProUGUI m_dayText;
	[SerializeField] TextMeshProUGUI m_claimText;
	[SerializeField] GameObject m_claimBG;
	[SerializeField] GameObject m_checkMark;
	[SerializeField] Transform m_rays;
	[SerializeField] ParticleSystem m_starParticles;
	[SerializeField] ParticleSystem m_collectParticles;
	[SerializeField] Transform m_rewardHolder;
	[SerializeField] Image m_rewardItemPrefab;
	[SerializeField] Transform m_dayPanel;
	[SerializeField] RYSpineAnimationUIModel m_cauldronSpine;

	/// <summary>
	/// Set by Init and read by OnClickClaim, so Init must run before a claim or the cell reads day
	/// 0.
	/// </summary>
	int m_dayIndex;
	List<Image> m_rewardItems = new List<Image>();
	/// <summary>
	/// Entry i here and entry i in m_cumulativeTypes come from the same CreateReward call.
	/// </summary>
	List<Image> m_cumulativeItems = new List<Image>();
	List<DailyLoginRewardType> m_cumulativeTypes = new List<DailyLoginRewardType>();

	public void Init(int dayIndex, ReadOnlyCollection<Sprite> basketSprites, ReadOnlyCollection<Sprite> individualSprites)
	{
		m_dayIndex = dayIndex;
		foreach (DailyLoginRewardType type in Enum.GetValues(typeof(DailyLoginRewardType)))
		{
			int count = RYDailyLoginConfig.SharedInstance().GetBonusRewardCountForDay(dayIndex, type);
			if (count > 0)
			{
				// The sprite is looked up by the type's integer value, so basketSprites needs an
				// entry at that index for every configured type.
				CreateReward(dayIndex, true, type, basketSprites[(int)type], false, null, count, count.ToString(), false);
			}
		}
		m_checkMark.SetActive(false);
	}

	/// <summary>
	/// Adds a reward image with its count under parent (the cell's reward holder when null).
	/// Cumulative rewards are the ones the giant cell gathers from other days.
	/// </summary>
	public void CreateReward(int dayIndex, bool isOwnReward, DailyLoginRewardType type, Sprite sprite, bool isCumulative, Transform parent, int count, string label, bool animate)
	{
		Image item = Instantiate(m_rewardItemPrefab, parent != null ? parent : m_rewardHolder);
		item.gameObject.SetActive(true);
		item.sprite = sprite;
		// Passing true finds the count label even when it is inactive in the prefab.
		TextMeshProUGUI text = item.GetComponentInChildren<TextMeshProUGUI>(true);
		if (text != null)
		{
			text.text = count.ToString();
		}
		if (animate)
		{
			// Growing from zero with OutBack makes the image overshoot slightly before it settles
			// at full size.
			item.transform.localScale = Vector3.zero;
			item.transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack);
		}
		// Cumulative images stay out of m_rewardItems, so AnimateRewardImage and OnClickAnimation
		// never pulse or shrink them.
		if (isCumulative)
		{
			m_cumulativeItems.Add(item);
			m_cumulativeTypes.Add(type);
		}
		else
		{
			m_rewardItems.Add(item);
		}
	}

	public List<DailyLoginRewardType> GetTypesOfCumilitiveRewards()
	{
		// The caller gets a copy, so a later reset that clears m_cumulativeTypes leaves it intact.
		return new List<DailyLoginRewardType>(m_cumulativeTypes);
	}

	public void AnimateAndResetCumilitiveRewards()
	{
		for (int i = 0; i < m_cumulativeItems.Count; i++)
		{
			Image item = m_cumulativeItems[i];
			// Each iteration has its own item, so each callback destroys its own image. The lists
			// are cleared at once, but the images stay visible until their 0.3 second shrink ends.
			item.transform.DOScale(Vector3.zero, 0.3f).OnComplete(() => Destroy(item.gameObject));
		}
		m_cumulativeItems.Clear();
		m_cumulativeTypes.Clear();
	}

	/// <summary>
	/// Credits this day's rewards. A day other than the giant one also shows them in the giant cell
	/// as cumulative rewards.
	/// </summary>
	public void OnClickClaim(RYDailyLoginCell giantCell, ReadOnlyCollection<Sprite> sprites)
	{
		RYUserConfigManager config = RYUserConfigManager.SharedInstance();
		foreach (DailyLoginRewardType type in Enum.GetValues(typeof(DailyLoginRewardType)))
		{
			int count = RYDailyLoginConfig.SharedInstance().GetBonusRewardCountForDay(m_dayIndex, type);
			// Types with no count for this day come back as 0 and are skipped.
			if (count <= 0)
			{
				continue;
			}
			if (type == DailyLoginRewardType.eGold)
			{
				// For example, with 50 eGold on this day and a balance of 120 gold bars, the
				// balance becomes 170 and 50 is reported as gold from "daily_login".
				config.SetUserBalance(CurrencyType.eGoldBars, config.GetUserBalance(CurrencyType.eGoldBars) + count, true);
				RYAnalyticsEventManager.SharedInstance().GoldSourceByLevel(count, "daily_login");
			}
			// The giant cell's own claim does not copy its rewards into itself. A null giant cell
			// skips the copying.
			if (giantCell != null && giantCell != this)
			{
				giantCell.CreateReward(m_dayIndex, false, type, sprites[(int)type], true, null, count, count.ToString(), true);
			}
		}
		// Shown at once. AnimateCheckMark is the animated form.
		ShowCheckMark(true);
	}

	public void AdjustRectTransformForGiantCell()
	{
		RectTransform rect = transform as RectTransform;
		// Anchors stretched to the parent's whole rect with zero offsets make the giant cell fill
		// its parent.
		rect.anchorMin = Vector2.zero;
		rect.anchorMax = Vector2.one;
		rect.offsetMin = Vector2.zero;
		rect.offsetMax = Vector2.zero;
		transform.localScale = Vector3.one;
	}

	public void SetDayNumberText(string text)
	{
		m_dayText.text = text;
	}

	public void SetClaimText(string text)
	{
		m_claimText.text = text;
	}

	public void SetInteractable(bool interactable)
	{
		m_button.interactable = interactable;
	}

	public void SetClaimBGVisibility(bool visible)
	{
		m_claimBG.SetActive(visible);
	}

	public void SetClaimBGActiveWithDelay(float delay)
	{
		// The coroutine runs on this object, so it stops if the object is deactivated before the
		// delay ends.
		StartCoroutine(activateClaimBG(delay));
	}

	IEnumerator activateClaimBG(float delay)
	{
		yield return new WaitForSeconds(delay);
		m_claimBG.SetActive(true);
	}

	public void SetMaterialForCell(Material material)
	{
		m_bgImage.material = material;
	}

	public void SetCellAlpha(float alpha)
	{
		m_canvasGroup.alpha = alpha;
	}

	public void ShowCheckMark(bool show)
	{
		m_checkMark.SetActive(show);
	}

	public void AnimateCheckMark(Action onComplete)
	{
		m_checkMark.SetActive(true);
		m_checkMark.transform.localScale = Vector3.zero;
		m_checkMark.transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack).OnComplete(() =>
		{
			if (onComplete != null)
			{
				onComplete();
			}
		});
	}

	public void AnimateRays()
	{
		m_rays.gameObject.SetActive(true);
		// SetRelative turns a further -360 degrees from the current angle on every loop. Endless
		// loops with a linear ease give an even full turn every 4 seconds.
		m_rays.DORotate(new Vector3(0f, 0f, -360f), 4f, RotateMode.Fast).SetRelative().SetLoops(-1).SetEase(Ease.Linear);
	}

	public void StopRayAnimation(bool hide)
	{
		// Passing false stops the rays where they are instead of jumping to the tween's end.
		m_rays.DOKill(false);
		if (hide)
		{
			m_rays.gameObject.SetActive(false);
		}
	}

	public void AnimateStarParticles()
	{
		m_starParticles.Play();
	}

	/// <summary>
	/// Pulses reward image index, or every reward image for -1.
	/// </summary>
	public void AnimateRewardImage(int index)
	{
		for (int i = 0; i < m_rewardItems.Count; i++)
		{
			// Any negative index pulses every image. An index past the last image pulses none.
			if (index < 0 || index == i)
			{
				// This pulse loops forever between the current scale and 1.1 until
				// OnClickAnimation kills it.
				m_rewardItems[i].transform.DOScale(Vector3.one * 1.1f, 0.5f).SetLoops(-1, LoopType.Yoyo);
			}
		}
	}

	public void OnClickAnimation()
	{
		transform.DOPunchScale(Vector3.one * 0.2f, 0.4f, 6, 1);
		for (int i = 0; i < m_rewardItems.Count; i++)
		{
			// The looping pulse is killed first so it cannot keep fighting the shrink to zero.
			m_rewardItems[i].transform.DOKill(false);
			m_rewardItems[i].transform.DOScale(Vector3.zero, 0.3f);
		}
	}

	public void AnimateCollectionEffect()
	{
		m_collectParticles.Play();
		// Passing true completes a running punch, so the scale is back at rest before the next
		// punch starts.
		transform.DOKill(true);
		transform.DOPunchScale(Vector3.one * 0.1f, 0.3f, 6, 1);
	}

	/// <summary>
	/// The cauldron takes its skeleton from its SkeletonGraphic on first use, as the screen's cat does.
	/// </summary>
	public RYSpineAnimationUIModel GetCauldronSpine()
	{
		if (m_cauldronSpine.AnimationModel == null)
		{
			m_cauldronSpine.AnimationModel = m_cauldronSpine.GetComponent<SkeletonGraphic>().SkeletonDataAsset;
		}
		return m_cauldronSpine;
	}

	public Vector3 GetDayPanelPosition()
	{
		return m_dayPanel.position;
	}
}
