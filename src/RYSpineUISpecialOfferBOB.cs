/// <summary>
/// Special offer spine (BOB) on the level map.
/// </summary>
public class RYSpineUISpecialOfferBOB : RYSpineUISpecialOffer
{
	public void AssignSpecialOfferUIProperties()
	{
		AnimationModel = RYCellDisplayManager.SharedInstance().GetUISpecialOfferBOBSpineData();
	}
}
