/// <summary>
/// Lists parameter keys for chef and skill data, achievement ids, the activity, currency and sink
/// or source kinds used for resource balancing, social items and statuses, and analytics status
/// codes. All enums number implicitly from zero apart from the eSorces alias of eSource and
/// eAnalyticsFirstLaunch, which names only 0 and 2.
/// </summary>
public enum ChefParam
{
	eBoosterRange,
	eIngredientType,
	eBoosterType,
	eBoosterTriggerCount,
	eChefHitPoint,
	eChefSpecialType,
	eChefID,
	eChefName,
	eChefDesc,
	eChefUnlockLevel,
	eChefCurrencyValue,
	eChefPurchaseLevel,
	ePurchaseCost,
}

public enum SkillParam
{
	eSkillName,
	eSkillDesc,
	eSkillUnlockLevel,
}

public enum AchievementId
{
	eUpgrade_x_chefsTo_lvl_y,
	eUnlockLevel_11,
	eUnlockLevel_21,
	eUnlockLevel_41,
	eUnlockLevel_61,
	eUnlockLevel_81,
	eUnlockLevel_101,
	eUnlockLevel_121,
	eUnlockLevel_141,
	eUnlockLevel_161,
	eUnlockLevel_181,
	eUnlockLevel_201,
	eUnlockLevel_221,
	eUnlockLevel_241,
	eUnlockLevel_261,
	eUnlockLevel_281,
	eUnlockLevel_301,
	eUnlockLevel_321,
	eUnlockLevel_341,
	eEarn_Badges_x,
	eComplete_Dishes_x,
	eCollect_Chocolates_x,
	eComplete_Chefs_Kitchen_Event_x,
	eLikeAnnouncementPost,
}

public enum RobinHoodGameActivityType
{
	ePayer,
	eSocial,
	eCoreLoop,
	eAdView,
	eTrading,
}

public enum RobinhoodCurrencyType
{
	eStars,
	eGold,
	eColorBomb,
	eMagicWand,
	eSwaper,
	ePicker,
}

public enum RobinhoodSinksSorces
{
	eSinks,
	eSource,
	/// <summary>
	/// Alias of eSource, so both names are 1.
	/// </summary>
	eSorces = eSource,
}

public enum SocialItem
{
	eLifes,
	eMoves,
}

public enum SocialItemStatus
{
	eApproved,
	eSent,
}

public enum eAnalyticsFirstLaunch
{
	eNoFirstLaunch = 0,
	/// <summary>
	/// No member is 1, so casting 1 gives an unnamed eAnalyticsFirstLaunch value.
	/// </summary>
	eFirstLaunchStoryStarted = 2,
}

/// <summary>
/// Status codes RYAnalyticsEventManager.InitialCutSceneVideoStatus reads (1 launched, 2 watched, 3 skipped).
/// </summary>
public static class eInitialCutSceneViewSkipStatus
{
	public const int eInitalCutSceneViewFinished = 2;
	public const int eInitalCutSceneViewSkipped = 3;
}
