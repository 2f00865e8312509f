using System;

/// <summary>
/// State shared by the booster tray and its cells: the selected index, reported to OnSelectedIndexChanged
/// when it changes.
/// </summary>
public class ScrollViewContext
{
    private int selectedIndex = -1;

    public Action<int> OnSelectedIndexChanged;

    public int SelectedIndex
    {
        get { return selectedIndex; }
        set
        {
            if (value == selectedIndex)
                return;
            selectedIndex = value;
            if (OnSelectedIndexChanged != null && selectedIndex >= 0)
                OnSelectedIndexChanged(selectedIndex);
        }
    }
}
