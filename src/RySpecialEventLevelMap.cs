using UnityEngine;
using UnityEngine.UI;
using Almevia;
using Almevia.UserInterface;

/// <summary>
/// The special event's level map (the "LevelMap" prefab of the event bundle). Its level cells, in
/// child order, show the levels of the selected stage: played ones with their medals, the next one
/// to play, and locked ones. A tap on an unlocked cell opens that level on the event screen.
/// </summary>
public class RySpecialEventLevelMap : MonoBehaviour
{
    [SerializeField] private Sprite m_lockedSprite;
    [SerializeField] private Sprite m_unlockedSprite;

    /// <summary>
    /// Lays the selected stage out on the cells. The cells' layout in the prefab belongs to the
    /// event type; their count comes from the stage (cells past it are hidden). With
    /// SHOULD_SHOW_SPAN_ANIMATION set, the next level's cell flashes open once.
    /// </summary>
    public void InitializeScreen(SpecialEventType inEventType)
    {
        RYSpecialEventManager eventManager = RYSpecialEventManager.SharedInstance();
        RYSpecialEventDetailManager details = RYSpecialEventDetailManager.SharedInstance();
        int levelCount = details.GetTotalLevelCountInStage(eventManager.SELECTED_STAGE_INDEX);
        // Event level numbers go on from 10000 across the stages, as RYSpecialEventManager.SetLevel counts them.
        int levelsBefore = details.GetTotalLevelCountTillCurrentStage() - levelCount;
        int played = Mathf.Clamp(RYUserConfigManager.SharedInstance().LevelProgress.Count - levelsBefore, 0, levelCount);
        bool animate = eventManager.SHOULD_SHOW_SPAN_ANIMATION;
        eventManager.SHOULD_SHOW_SPAN_ANIMATION = false;

        RYSpecialEventLevelCell[] cells = GetComponentsInChildren<RYSpecialEventLevelCell>(true);
        for (int i = 0; i < cells.Length; i++)
        {
            RYSpecialEventLevelCell cell = cells[i];
            cell.gameObject.SetActive(i < levelCount);
            if (i >= levelCount)
            {
                continue;
            }
            bool unlocked = i <= played;
            bool next = i == played;
            int medals = RYUserConfigManager.SharedInstance().getUserBadgeCountForLevel(10000 + levelsBefore + i + 1);
            cell.Initialize(i + 1, unlocked, medals, next);
            if (animate && next)
            {
                cell.AnimateLevelCell(m_lockedSprite, m_unlockedSprite);
            }
            else
            {
                cell.AssignLockStatusSprite(unlocked ? m_unlockedSprite : m_lockedSprite);
            }

            Button button = cell.GetComponent<Button>();
            if (button != null)
            {
                int levelNumber = i + 1;
                button.onClick.RemoveAllListeners();
                button.onClick.AddListener(() => OnLevelCellClicked(cell, levelNumber));
            }
        }
    }

    void OnLevelCellClicked(RYSpecialEventLevelCell inCell, int inLevelNumber)
    {
        RYUserInterface screen = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.SpecialEventScreen);
        if (inCell.IS_UNLOCKED && screen != null)
        {
            screen.GetComponent<RYUIScreenSpecialEvent>().OnClickLevelCell(inLevelNumber);
        }
    }
}
