using Almevia;

/// <summary>
/// Portal state of one grid cell (row X, column Y): entry, exit or plain path, and the id pairing an
/// exit with its entry.
/// </summary>
public class RYPortal
{
	public int X { get; set; }
	public int Y { get; set; }
	public CellPortalType PORTAL_TYPE { get; set; }
	public int PORTAL_ID { get; set; }
}
