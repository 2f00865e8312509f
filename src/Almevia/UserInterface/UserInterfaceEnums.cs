/*
 * Names the screens and popups the interface can show, the alert outcome, whether a screen keeps
 * the background visible, and the entry and exit animations. NoState is 0, so an unset
 * UserInterfaceStates value reads as no screen.
 */
namespace Almevia.UserInterface
{
	public enum UserInterfaceStates
	{
		NoState,
		LevelMap,
		GameScene,
		OutOfMovesPopUp,
		LevelComplete,
		LevelFail,
		NewChefOpenScreen,
		ChefBoxScreen,
		ChefDescriptionScreen,
		Settings,
		ShopGoldbarUIScreen,
		ShopStarUIScreen,
		InGameBoosterShop,
		GetMoreLivesPopUp,
		AutoChefUpgrade,
		TeamSelectionInGameplay,
		RewardOpenLevelMapScreen,
		NewWorldUnlocked,
		SpecialEventScreen,
		SpecialEventGetMoreLivesPopUp,
		EndGamePopUp,
		LevelFailReminderScreen,
		ChefHintInGame,
		RewardLevelMapScreen,
		PayGate,
		TeamSelectionWithGoal,
		DailyLoginScreen,
		ReferAFriend,
		SpinWheel,
		AdsDisplayPopUp,
		SpecialOfferBundle,
		FBMessageInBox,
		Annoucements,
		FBInviteDialogue,
		AchievementUIScreen,
		FBLoginLevelMap,
		NewGameAlertScreen,
		GiftFromUsRewardCredit,
		PushNotificationScreen,
		FriendsBeaten,
		RateUs,
		NewBoosterScreen,
		SubscriptionInfo,
		SubscriptionDialyLogin,
		SubscriptionAllScreen,
		SubscriptionTermsAndCondition,
		ChefJournal,
		Language,
		NextStageIndicatorDialog,
		AboutUsScreen,
		SpecialEventLeaderBoard,
	}

	public enum AlertStatus
	{
		eNuetral,
		eOk,
	}

	public enum UserInterfaceType
	{
		BackgroundVisiblePopUp,
		CompleteUI,
	}

	public enum UserInterfaceEntryAnimation
	{
		/// <summary>
		/// Default is 0 in both animation enums, so a screen that sets neither gets the Default
		/// entry and exit.
		/// </summary>
		Default,
		DialogueScalefromZero,
		DialogueSlidefromLeft,
	}

	public enum UserInterfaceExitAnimation
	{
		Default,
		DialogueScaletoZero,
		DialogueSlidetoRight,
	}
}
