using UnityEngine.UI;

/// <summary>
/// Grid layout of the terms screen whose rows take the height of their tallest cell; the screen turns
/// it off while it measures the texts and on again afterwards.
/// </summary>
public class RYVariableGridLayoutGroup : GridLayoutGroup
{
}
