using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Almevia;

/// <summary>
/// A chef's booster meter on the game screen. It fills with the chef's matches; once full it stays
/// full until TriggerBoosterForChef drops the chef's booster onto a plain cell of the chef's
/// ingredient and empties the meter.
/// </summary>
public class RYBoosterMeter : MonoBehaviour
{
	[SerializeField] Image m_fillImage;
	[SerializeField] Image m_progressiveImage;
	[SerializeField] Image m_boosterImage;
	float m_fill = 0f;
	RYChefAnimation m_chef;

	public void InitializeProgressBars()
	{
		m_fill = 0f;
		m_fillImage.fillAmount = 0f;
		m_progressiveImage.fillAmount = 0f;
	}

	public void UpdateBoosterMeter(float ratio)
	{
		m_fill = isMeterFilled() ? 1f : Mathf.Clamp01(ratio);
		m_fillImage.fillAmount = m_fill;
		m_progressiveImage.fillAmount = m_fill;
	}

	/// <summary>
	/// Shows where the meter would be after the pending matches, without storing it.
	/// </summary>
	public void UpdateProgressiveMeter(float ratio)
	{
		m_progressiveImage.fillAmount = Mathf.Max(m_fill, Mathf.Clamp01(ratio));
	}

	public bool isMeterFilled()
	{
		return m_fill >= 1f;
	}

	public float GetFillValue()
	{
		return m_fill;
	}

	public void UpdateBoosterImage(IngredientBoosters booster, RYChefAnimation chef)
	{
		m_chef = chef;
		m_boosterImage.sprite = RYCellDisplayManager.SharedInstance().getBoosterSprite(booster, chef.INGRDIENT_TYPE, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
	}

	public void TriggerBoosterForChef()
	{
		m_fill = 0f;
		m_fillImage.DOFillAmount(0f, 0.5f);
		m_progressiveImage.fillAmount = 0f;
		if (m_chef == null)
		{
			return;
		}
		RYGridManager grid = RYGameSceneManager.SharedInstance().mGridManager;
		List<RYCell> cells = new List<RYCell>();
		for (int i = 0; i < grid.TOTAL_ROWS; i++)
		{
			for (int j = 0; j < grid.TOTAL_COLUMNS; j++)
			{
				RYCell cell = grid.CELL_HOLDER[i, j];
				if (cell != null && cell.CELL_TYPE == CellTypes.eNormal && cell.CELL_INDEX == m_chef.INGRDIENT_TYPE && cell.CELL_BOOSTER == 0 && cell.CELL_BLOCKER == IngredientBlockers.eNone)
				{
					cells.Add(cell);
				}
			}
		}
		if (cells.Count > 0)
		{
			RYCell target = cells[Random.Range(0, cells.Count)];
			target.changeBoosterType((int)m_chef.CHEF_BOOSTER, m_chef.BOOSTER_RANGE);
			target.updateCellDisplay(true);
		}
	}

	public void AnimateDisable()
	{
		Vector3 scale = transform.localScale;
		transform.DOScale(Vector3.zero, 0.3f).OnComplete(() =>
		{
			gameObject.SetActive(false);
			transform.localScale = scale;
		});
	}
}
