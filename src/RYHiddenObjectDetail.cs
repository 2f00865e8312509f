using Almevia;

/// <summary>
/// One cell of a level's hidden-object layout: the object type and the count that groups the cells of
/// one object.
/// </summary>
public class RYHiddenObjectDetail
{
	HiddenObjectTypes m_id;
	int m_count;

	public RYHiddenObjectDetail(HiddenObjectTypes id, int count)
	{
		m_id = id;
		m_count = count;
	}

	public HiddenObjectTypes ID { get { return m_id; } }
	public int COUNT { get { return m_count; } }
}
