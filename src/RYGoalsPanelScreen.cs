using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;
using Almevia;

/// <summary>
/// Level-start goals panel on the game screen: shows one slot per goal (icon and count), slides in
/// from above, stays a moment and slides out again.
/// </summary>
public class RYGoalsPanelScreen : MonoBehaviour
{
	[SerializeField] RectTransform m_panel;
	[SerializeField] Image[] m_goalImages;
	[SerializeField] TextMeshProUGUI[] m_goalCounts;
	const float kSlideDistance = 1500f;
	const float kShowTime = 2f;
	Vector3 m_restPosition;
	bool m_restKnown = false;

	public void initializeGoalPanel()
	{
		if (!m_restKnown)
		{
			m_restPosition = m_panel.localPosition;
			m_restKnown = true;
		}
		List<GoalDetail> goals = RYGamePlayer.SharedInstance().GOAL_DETAILS;
		IngredientSet ingSet = RYGridConfigManger.Instance().getCurrentLevelIngredientSet();
		for (int i = 0; i < m_goalImages.Length; i++)
		{
			bool used = goals != null && i < goals.Count;
			m_goalImages[i].gameObject.SetActive(used);
			m_goalCounts[i].gameObject.SetActive(used);
			if (used)
			{
				m_goalImages[i].sprite = RYCellDisplayManager.SharedInstance().getGoalSprites(goals[i].GOAL_TYPE, goals[i].SubType, ingSet);
				m_goalCounts[i].text = goals[i].COUNT.ToString();
			}
		}
		m_panel.DOKill(false);
		m_panel.localPosition = m_restPosition + new Vector3(0f, kSlideDistance, 0f);
		gameObject.SetActive(false);
	}

	public void displayGoalPanel()
	{
		gameObject.SetActive(true);
		StartCoroutine(slideInAndOut());
	}

	IEnumerator slideInAndOut()
	{
		m_panel.DOLocalMove(m_restPosition, 0.5f).SetEase(Ease.OutBack);
		yield return new WaitForSeconds(0.5f + kShowTime);
		m_panel.DOLocalMove(m_restPosition + new Vector3(0f, kSlideDistance, 0f), 0.4f).SetEase(Ease.InBack);
		yield return new WaitForSeconds(0.4f);
		// Past level 1 the chefs pop in (and the grid opens) once the goals have been shown.
		RYGameSceneManager.SharedInstance().mChefController.StartTheCoroutin();
		gameObject.SetActive(false);
	}
}
