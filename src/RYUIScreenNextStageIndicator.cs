using Almevia.UserInterface;
using TMPro;
using UnityEngine;

/// <summary>
/// The special event's next-stage indicator, opened once a stage's reward is claimed: a title, a line of text and a close,
/// after which the open event screen moves on to the next stage.
/// </summary>
public class RYUIScreenNextStageIndicator : RYUserInterface
{
	[SerializeField] TextMeshProUGUI m_titleText;
	[SerializeField] TextMeshProUGUI m_descText;

	public override void UpdateDetails(object data)
	{
		m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("next_stage_title");
		m_descText.text = RYLocalizationManager.SharedInstance().getLocalizedString("next_stage_desc");
		base.UpdateDetails(data);
	}

	public override void OnDialogueExitAnimationCompleted()
	{
		base.OnDialogueExitAnimationCompleted();
		RYUserInterface eventScreen = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.SpecialEventScreen);
		if (eventScreen != null)
		{
			eventScreen.GetComponent<RYUIScreenSpecialEvent>().MoveNextStage();
		}
	}
}
