using System.Collections.Generic;
using UnityEngine;
using TMPro;
using Almevia.UserInterface;

/// <summary>
/// Facebook inbox screen: asks the game server for the gifts and requests friends sent, and makes one
/// RYUIScreenInBoxFriendsDetailCell per gift under the cell panel, each with its own tick, and a select-all
/// tick that is on only while every cell is ticked. With none, or no answer, it says there are no messages.
/// </summary>
public class RYUIScreenFBInBox : RYUserInterface
{
	[SerializeField] Transform m_cellParent;
	[SerializeField] RYUIScreenInBoxFriendsDetailCell m_cellPrefab;
	[SerializeField] GameObject m_selectAllTick;
	[SerializeField] TextMeshProUGUI m_noMessageText;

	public override void UpdateDetails(object data)
	{
		m_noMessageText.text = RYLocalizationManager.SharedInstance().getLocalizedString("no_messages");
		m_noMessageText.gameObject.SetActive(false);
		RYSocialItemManager.SharedInstance().GetSocialGifts(delegate (bool status, List<RYGiftInfo> gifts)
		{
			for (int i = 0; status && i < gifts.Count; i++)
			{
				Instantiate(m_cellPrefab, m_cellParent, false).InitializeCell(this, gifts[i]);
			}
			m_noMessageText.gameObject.SetActive(!status || gifts.Count == 0);
			CheckSelectedCells();
		});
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
