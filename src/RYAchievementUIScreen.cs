using System;
using System.Collections.Generic;
using UnityEngine;
using Almevia.UserInterface;

/// <summary>
/// The achievements screen: one RYAchievementCell per achievement of the achievements config, each with its progress
/// and its own claim. Opened by the level map's achievement button, or by the level map's checks ("from_prepointer"),
/// which go on once it has closed.
/// </summary>
public class RYAchievementUIScreen : RYLevelMapCheckScreen
{
	[SerializeField] Transform m_cellParent;
	[SerializeField] RYAchievementCell m_achievementCellPrefab;

	public override void UpdateDetails(object data)
	{
		Dictionary<string, object> otherData = (data as UserInterfaceCommunicationData)?.mOtherData as Dictionary<string, object>;
		m_isFromPrePointerCheck = otherData != null && otherData.ContainsKey("from_prepointer");
		foreach (AchievementId id in Enum.GetValues(typeof(AchievementId)))
		{
			if (RYAchievementDetailManager.SharedInstance().GetTotalStageCount((int)id) > 0)
			{
				Instantiate(m_achievementCellPrefab, m_cellParent, false).InitializeCell(id);
			}
		}
		base.UpdateDetails(data);
	}
}
