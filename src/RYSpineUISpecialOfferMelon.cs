/// <summary>
/// Special offer spine (Melon) on the level map.
/// </summary>
public class RYSpineUISpecialOfferMelon : RYSpineUISpecialOffer
{
	public void AssignSpecialOfferUIProperties()
	{
		AnimationModel = RYCellDisplayManager.SharedInstance().GetUISpecialOfferMelonSpineData();
	}
}
