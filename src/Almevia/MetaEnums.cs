/*
 * Declares the meta-game enumerations: currencies and rewards, daily login and spin wheel,
 * purchase and free credit kinds, gifts and hearts, subscriptions, alerts and the follow-up
 * dialogue list, ads, player segmentation, social messages and the server request and response
 * codes. CurrencyType alone sets an explicit number; every other enum here counts from zero, so
 * each value is its position. The player-segment enums repeat names found in DDAFactors but are
 * separate types with different values.
 */
namespace Almevia
{
	public enum CurrencyType
	{
		/// <summary>
		/// Starts at 21, so eStars is 22 and no member is 0; default(CurrencyType) is therefore an
		/// unnamed value.
		/// </summary>
		eGoldBars = 21,
		eStars,
	}

	public enum RewardTypes
	{
		/// <summary>
		/// eGoldBars here is 1, unrelated to CurrencyType.eGoldBars at 21, so converting between
		/// these two enums by casting the number gives the wrong member.
		/// </summary>
		eNone,
		eGoldBars,
		eStars,
		eFreeOfferCombo,
		eLives,
	}

	public enum RewardClaimStatus
	{
		eClaimed,
		eClaimmable,
		eCannotClaimYet,
		eMissed,
	}

	public enum DailyLoginRewardCategory
	{
		eNormal,
		eGiant,
	}

	public enum DailyLoginRewardType
	{
		eGold,
	}

	public enum SpinRewards
	{
		eGold,
		eStar,
		eColorBlaster,
		ePicker,
		eSwapper,
		eLifeIndicator,
		eUnlimitedLivesTime,
		eJackpot,
		eGiftBoxCombo,
		eBoosterPile,
		eMagicBowl,
	}

	public enum SpinWheelConfig
	{
		eFreeTrails,
		eSpinWheelTime,
		eSpinButtonRequired,
		eFreeSpinAvailable,
	}

	public enum AnaltcsSpinWheelCreditType
	{
		eJackPot,
	}

	public enum IAPCreditType
	{
		eIAPitemStar,
		eIAPitemGold,
		eChef,
		ePicker,
		eSwaper,
		eColorBomb,
		eMagicWand,
		eUnlimitedHeart,
	}

	public enum FreeCreditType
	{
		eLocalNotification,
		eDeepLinkOffer,
		eSupport,
	}

	public enum ComboIAPItems
	{
		ePicker,
		eSwapper,
		eColorBomb,
		eMagicBowl,
		eUnlimitedLives,
	}

	public enum AppleWatchRewardType
	{
		ePicker,
		eColorBomb,
		eSwaper,
		eMagicWand,
		eHeart,
		eUnlimitedHeart,
		eGold,
		eStars,
	}

	public enum GoldSinkLocation
	{
		eSkipALevel,
		eExtraMoves,
	}

	public enum GiftType
	{
		eStatic,
		eNormalGift,
		eTimedGift,
	}

	public enum HeartType
	{
		eNormalHeart,
		eSpecialEventHeart,
		indole,
	}

	public enum SpecialEventType
	{
		e2D_Event,
		ePowerUp,
	}

	public enum SubscriptionPackType
	{
		eSmallPack,
		eNormalPack,
		eLagePack,
	}

	public enum Analytics_Subscription
	{
		ePackPurchased,
		eFreeTrialStarted,
		eFreeTrialExpired,
		ePackRenewd,
		ePackExpired,
	}

	public enum SimpleAlertTypes
	{
		eNone,
		eGameSyncDialogue,
		eCommonFailure,
		eLowMemoryWarning,
		eNoNetwork,
		eCreditFreeOffer,
		eCommonSlideInPanel,
		eInfoScreen,
		eVersionUpgrade,
		eWelcomeBack,
		eCommonSuccess,
		eAndroidQuit,
		eCommonIAPSuccessDialogue,
		eSubLoginScreen,
		eShowLanguageSettingsConfirmation,
		eReplaceCharacter,
	}

	public enum NextDialogueEnums
	{
		eRateUs,
		eDailyLogin,
		eVersionUpgrade,
		eReferralRewards,
		eFreeCreditNotification,
		eFreeCreditRewards,
		eAchievementsAutoOpen,
		ePushNotification,
		eSpecialoffers,
		eAutoChefUpgrade,
		eFacebookLogin,
		eFriendBeaten,
		eNewGameAlert,
		eSpecialChefUnlock,
		eSpecialSingleChefUnlock,
		eGiftTutorial,
		eSpecialEvent,
		eBoosterUnlock,
		eAfter220Level,
		eSubscriptionExpire,
		eSubscriptionDialyLoginGold,
		eChefTutorialCheck,
		eNewWorldUnlock,
		eDeeplinkRewardDialogue,
		eGameSyncDialogue,
		eTeamSelectionFromWorldUnlock,
		eJournalDayComplete,
		/// <summary>
		/// eNone is last, at 27, so it is not the default; default(NextDialogueEnums) is eRateUs at
		/// 0.
		/// </summary>
		eNone,
	}

	public enum VersionUpgradeType
	{
		eNormal,
		eForced,
	}

	public enum AnnouncementType
	{
		eNormalImageBased,
	}

	public enum AnnouncementSubType
	{
	}

	public enum AchivementParam
	{
		eAchivementTotalStages,
		eAchivementMainDesc,
		eAchivementRewardType,
	}

	public enum AchivementStageParam
	{
		eAchivementName,
		eAchivementRewardCount,
		eAchivementTargetCount,
		eAchivementOtherTargetCount,
	}

	public enum AdsDisplayArea
	{
		eNativeAdsOnLevelMap,
		eSpinWheel,
		eAskLife,
		eInterestitialInChefScreen,
		eInterestitialInIAPScreen,
		eInterestitialInLevelCompleteScreen,
		eAddLives,
		eNativeAdsOnAchievementScreen,
	}

	public enum AdsType
	{
		eInterstitial,
		eRewardedVideo,
		eNativeAds,
	}

	public enum AdsDisplayInfo
	{
		eLevelRangeForSpinWheel,
		eLevelRangeForAskLife,
		eLevelRangeForChefScreenAds,
		eLevelRangeForIapAds,
		eLevelRangeForLevelCompleteAds,
		eNativeAdsRequiredInLevelMap,
		eRewardedAdsRequiredInSpinWheel,
		eRewardedAdsRequiredLevelInSpinWheel,
		eLevelRangeForNativeAdsInLevelMap,
		eInterestitialAdsRequiredInIapGold,
		eInterestitialAdsRequiredInChefScreen,
	}

	public enum DDAFactors
	{
		eNone,
		eInAppPurchase,
		eChurning,
		eNonChurning,
		eOptimalSkilled,
		eHighSkilled,
		eLowSkilled,
		eHeavySpender,
		eMediumSpender,
		eLowSpender,
		eNonSpender,
		eHeavilyAddicted,
		eFairlyAddicted,
		eLessAddicted,
		eBoosterAccumulator,
		eNonBoosterAccumulator,
	}

	public enum PlayerSkillLevel
	{
		eHighSkilledPlayer,
		eLowSkilledPlayer,
		eOptimalSkilledPlayer,
	}

	public enum PlayerCategoryType
	{
		eCasualPlayer,
		Normal,
	}

	public enum PlayerBehaviourType
	{
		Type1,
		Type2,
	}

	/// <summary>
	/// These run 0 to 3, while the same names in DDAFactors are 7 to 10, so a SpendingType cannot
	/// be cast to DDAFactors by number.
	/// </summary>
	public enum SpendingType
	{
		eHeavySpender,
		eMediumSpender,
		eLowSpender,
		eNonSpender,
	}

	/// <summary>
	/// Four churn levels here, while DDAFactors has only eChurning and eNonChurning.
	/// </summary>
	public enum ChurnType
	{
		eChurned,
		eHighChurning,
		eModerateChurning,
		eNonChurning,
	}

	public enum AddictionType
	{
		eHeavilyAddicted,
		eFairlyAddicted,
		eLessAddicted,
	}

	public enum BoosterAccumulatorType
	{
		eBoosterAccumulator,
		eNonBoosterAccumulator,
	}

	public enum RobinHoodConfigType
	{
		eUnlimitedLives,
		eSpecialOffers,
		eEasyLevels,
		eCustomMaxAttempts,
	}

	public enum SocialActivities
	{
		eShares,
		eSendGifts,
		eInvites,
	}

	public enum FbGenderType
	{
		eMale,
		eFemale,
	}

	public enum FbShareOpenGraphType
	{
		eAchievement,
	}

	public enum MessageID
	{
		eFriendBeatScore,
		eFriendJoinedThroughReferalLink,
		eFriendRequestedForLife,
		eFriendSendLifeToPlayer,
		eFriendSurpassedLevel,
	}

	/// <summary>
	/// Numbered 0 to 26 in the order listed; any code that builds text with ToString gets these
	/// exact names and spellings.
	/// </summary>
	public enum eRequestMessageType
	{
		dumpUserPlayData,
		ErrorAnalysis,
		ServerTime,
		LikesCount,
		GetAnnouncements,
		DeepLinkOffer,
		LikedOnPost,
		GameConfig,
		RedeemFreeOffer,
		PushNotification,
		SetProgress,
		GetProgress,
		BestGame,
		RequestGift,
		UpdateGift,
		GetGifts,
		SetLeaderboard,
		GetLeaderboard,
		FetchAttributionStatus,
		SetLeaderboardForSpecialEvent,
		GetLeaderboardForSpecialEvent,
		GetGiftCount,
		GetFriendLevels,
		PushNotificationMessage,
		SendDDNAid,
		VerifyReceipt,
		UpdateIAPDetails,
	}

	public enum eResponseStatus
	{
		/// <summary>
		/// Success is 0, so an uninitialised eResponseStatus field reads as Success rather than as
		/// a failure.
		/// </summary>
		Success,
		Failure,
		FailedToConnect,
	}
}
