using System.Collections.Generic;
using FancyScrollView;
using UnityEngine;

/// <summary>
/// The in-game booster tray: a FancyScrollView of CellData driven by its ScrollPositionController. The
/// booster UI objects under it are its pool (getList).
/// </summary>
public class ScrollView : FancyScrollView<CellData, ScrollViewContext>
{
    [SerializeField] private ScrollPositionController scrollPositionController;

    /// <summary>True while the tray is moving, so a selection made by scrolling does not fire a booster.</summary>
    public bool IsScrollingAllowed
    {
        get { return scrollPositionController != null && scrollPositionController.IsScrolling; }
    }

    private void Awake()
    {
        if (scrollPositionController == null)
            scrollPositionController = GetComponentInChildren<ScrollPositionController>(true);
        scrollPositionController.OnUpdatePosition(UpdatePosition);
        scrollPositionController.OnItemSelected(HandleItemSelected);
    }

    public List<RYInGameUI> getList()
    {
        return new List<RYInGameUI>(GetComponentsInChildren<RYInGameUI>(true));
    }

    public void UpdateData(List<CellData> data, ScrollViewContext inContext)
    {
        cellData = data;
        SetContext(inContext);
        scrollPositionController.SetDataCount(data.Count);
        UpdateContents();
    }

    public void UpdateSelection(int selectedCellIndex)
    {
        if (selectedCellIndex < 0 || selectedCellIndex >= cellData.Count)
            return;
        scrollPositionController.ScrollTo(selectedCellIndex, 0.35f);
        context.SelectedIndex = selectedCellIndex;
        UpdateContents();
    }

    /// <summary>Back to the first booster, with no selection.</summary>
    public void ResetScrollView()
    {
        scrollPositionController.UpdatePosition(0f);
        if (context != null)
            context.SelectedIndex = -1;
    }

    private void HandleItemSelected(int selectedItemIndex)
    {
        if (context == null)
            return;
        context.SelectedIndex = selectedItemIndex;
        UpdateContents();
    }
}
