using System;
using System.Collections.Generic;
using Almevia;

/// <summary>
/// One announcement from the server's announcement list: its kind ("type"), title ("title") and
/// text ("description"); a missing key gives the first kind or an empty text.
/// </summary>
public class RYAnnouncementInfo
{
	AnnouncementType m_type;
	string m_title;
	string m_description;

	public RYAnnouncementInfo(Dictionary<string, object> entry)
	{
		m_type = entry.ContainsKey("type") ? (AnnouncementType)Convert.ToInt32(entry["type"]) : default(AnnouncementType);
		m_title = entry.ContainsKey("title") ? Convert.ToString(entry["title"]) : string.Empty;
		m_description = entry.ContainsKey("description") ? Convert.ToString(entry["description"]) : string.Empty;
	}

	public AnnouncementType AnnoucementType { get { return m_type; } }
	public string Title { get { return m_title; } }
	public string Description { get { return m_description; } }
}
