using UnityEngine;
using TMPro;
using Almevia.UserInterface;

/// <summary>
/// Facebook inbox screen: one RYUIScreenInBoxFriendsDetailCell per request from a friend under the
/// cell panel, each with its own tick, and a select-all tick that is on only while every cell is ticked.
/// </summary>
public class RYUIScreenFBInBox : RYUserInterface
{
	[SerializeField] Transform m_cellParent;
	[SerializeField] GameObject m_selectAllTick;
	[SerializeField] TextMeshProUGUI m_noMessageText;

	public override void UpdateDetails(object data)
	{
		RYUIScreenInBoxFriendsDetailCell[] cells = m_cellParent.GetComponentsInChildren<RYUIScreenInBoxFriendsDetailCell>();
		m_noMessageText.gameObject.SetActive(cells.Length == 0);
		CheckSelectedCells();
		base.UpdateDetails(data);
	}

	public void CheckSelectedCells()
	{
		RYUIScreenInBoxFriendsDetailCell[] cells = m_cellParent.GetComponentsInChildren<RYUIScreenInBoxFriendsDetailCell>();
		bool allSelected = cells.Length > 0;
		for (int i = 0; i < cells.Length; i++)
		{
			allSelected = allSelected && cells[i].IS_SELECTED;
		}
		m_selectAllTick.SetActive(allSelected);
	}

	public void RemoveSelectAllTick()
	{
		m_selectAllTick.SetActive(false);
	}
}
