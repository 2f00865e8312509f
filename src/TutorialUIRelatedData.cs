using System.Collections.Generic;
using Almevia;

/// <summary>
/// A command for the tutorial overlay, with either the tutorial elements (dialogue, chef) it
/// applies to or, for a chef animation, its parameters (animation status, loop).
/// </summary>
public class TutorialUIRelatedData
{
	public TutorialScreenCommand mType;
	public List<TutorialElements> mElements;
	public List<object> mParams;

	public TutorialUIRelatedData(TutorialScreenCommand inType, List<TutorialElements> inElements)
	{
		mType = inType;
		mElements = inElements;
	}

	public TutorialUIRelatedData(TutorialScreenCommand inType, List<object> inParams)
	{
		mType = inType;
		mParams = inParams;
	}
}
