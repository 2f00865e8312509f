using UnityEngine;
using TMPro;

/// <summary>
/// One chunk of the level map: its level cells in order (local level 1 first) with their number
/// texts. The chunk manager lays chunks end to end and asks them for cells and positions.
/// </summary>
public class RYChunkController : MonoBehaviour
{
	[SerializeField] RYLevelController[] m_levelCells;
	[SerializeField] TextMeshProUGUI[] m_levelTexts;
	[SerializeField] Transform m_parentCanvas;
	Vector3[] m_baseScales;
	RYLevelController m_currentLevelCell;

	public void SetChunkData(int chunkIndex, int lastUnlockLevel, int levelsInChunk, Sprite unlockSprite)
	{
		for (int i = 0; i < m_levelCells.Length && i < levelsInChunk; i++)
		{
			int levelNo = chunkIndex * levelsInChunk + i + 1;
			m_levelCells[i].SetLevelData(levelNo, levelNo <= lastUnlockLevel ? unlockSprite : null, levelNo == lastUnlockLevel, lastUnlockLevel, m_levelTexts[i], m_parentCanvas);
			if (levelNo == lastUnlockLevel)
			{
				m_currentLevelCell = m_levelCells[i];
			}
		}
	}

	public RYLevelController GetLevelCell(int localLevelNo)
	{
		return m_levelCells[Mathf.Clamp(localLevelNo - 1, 0, m_levelCells.Length - 1)];
	}

	public Vector3 GetLevelPossition(int localLevelNo)
	{
		return GetLevelCell(localLevelNo).transform.position;
	}

	/// <summary>
	/// Cells further from the camera are drawn a little larger so that all cells look the same size
	/// under the perspective camera.
	/// </summary>
	public void AdjustLevelCellSize(float camZpos)
	{
		if (m_baseScales == null)
		{
			m_baseScales = new Vector3[m_levelCells.Length];
			for (int i = 0; i < m_levelCells.Length; i++)
			{
				m_baseScales[i] = m_levelCells[i].transform.localScale;
			}
		}
		for (int i = 0; i < m_levelCells.Length; i++)
		{
			float distance = Mathf.Abs(m_levelCells[i].transform.position.z - camZpos);
			m_levelCells[i].transform.localScale = m_baseScales[i] * (1f + 0.01f * distance);
		}
		// The current level's glow takes its cell's size. Its cell is in view while 1 to 20 units ahead of the camera, as
		// for the timed gift; out of view, the player's picture waits at the camera's corner.
		if (m_currentLevelCell != null)
		{
			float ahead = m_currentLevelCell.transform.position.z - camZpos;
			RYChunkManager.SharedInstance().SetGlowSize(m_currentLevelCell.transform.localScale, ahead <= 1f || ahead >= 20f);
		}
	}
}
