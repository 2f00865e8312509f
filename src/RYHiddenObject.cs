using UnityEngine;

/// <summary>
/// Hidden object placed under the ice; COUNT_ID ties it to the ice cells that cover it.
/// </summary>
public class RYHiddenObject : MonoBehaviour
{
	int m_countId = -1;

	public int COUNT_ID { get { return m_countId; } }
	public bool COLLECTED { get; set; }

	public void initialize(RYHiddenObjectDetail detail)
	{
		m_countId = detail.COUNT;
		COLLECTED = false;
	}
}
