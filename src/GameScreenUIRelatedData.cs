using Almevia;

/// <summary>
/// A command passed to the game play screen as its communication data, with an optional payload.
/// </summary>
public class GameScreenUIRelatedData
{
	public GameScreenCommand mType;
	public object mData;

	public GameScreenUIRelatedData(GameScreenCommand inType, object inData)
	{
		mType = inType;
		mData = inData;
	}
}
