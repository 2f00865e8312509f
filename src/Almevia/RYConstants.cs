/*
 * Holds the game's shared constants in one class with no methods. These are base names of JSON
 * config and progress files, field names for reading those files and for building and reading
 * server messages, and keys for locally stored settings, counters and flags. There are also format
 * templates for asset paths and image links, and numeric tunables such as level counts, tutorial
 * ids and weightages. Most members are const, so their values are compiled into each place that
 * uses them. The shared mutable state is one static callback, a static list of blocker cell types
 * and a set of cached WaitForSeconds objects, all created by static field initialisers before a
 * static field of the class is first used. Several groups reuse the same string for different
 * purposes, so a value cannot be assumed unique across the class.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Almevia;

namespace Almevia
{
    /// <summary>
    /// The class is not static, yet every member is static or const and is reached through the type
    /// name, e.g. RYConstants.kRYGameSettings. Because const values are inlined at compile time, a
    /// changed value only reaches code that is recompiled with it.
    /// </summary>
    public class RYConstants
    {
        #region Game File Names
        /// <summary>
        /// The extension is kept apart from the base names below so it can be joined to any of
        /// them; kRYGameSettings + kRYFileFormat gives "game_settings.json".
        /// </summary>
        public const string kRYFileFormat = ".json";
        public const string kRYDailyLoginConfig = "daily_login";
		public const string kRYAnnouncementConfig = "announcement_config";
		public const string kRYChefJournal = "chef_journal";
		/// <summary>
		/// Format template with one placeholder: string.Format(kRYLevelDetails, 3) yields
		/// "level_details_3". Calling string.Format with no argument throws FormatException rather
		/// than leaving {0} in place.
		/// </summary>
		public const string kRYLevelDetails = "level_details_{0}";
		public const string kRYAdsDisplayDetails = "ads_display_details";
		public const string kRYLocalNotifDetails = "local_notif_details";
		/// <summary>
		/// "iap_config" is distinct from kRYIAPDetails ("iap_details") and kRYRobinDetails
		/// ("robin_config"), so these three constants name three different entries.
		/// </summary>
		public const string kRYIapRobinDetails = "iap_config";
		public const string kRYSoundConfig = "sound_config";
		public const string kRYSpecialOfferDetails = "special_offer_details";
		public const string kRYSpecialOfferDetailsBundle = "special_offer_details_bundle";
		public const string kRYOfferDetails = "offer_details";
		public const string kRYPayGateDetails = "paygate_details";
		public const string kRYGiftConfig = "gift_config";
		public const string kRYVirtualItemsDetails = "virtual_items_details";
        public const string kRYKitchenSetDetails = "kitchen_set";
        public const string kRYBorderDetails = "border_details";
        public const string kRYRecipeDetails = "recipe_details";
        public const string kRYChefDetails = "chef_details";
        public const string kRYUserDetails = "user_details";
        public const string kRYRobinDetails = "robin_config";
        public const string kRYInitialProfile = "initial_profile";
        public const string kRYGameSettings = "game_settings";
        public const string kRYApplianceDetails = "appliance_details";
        public const string kRYKitchenThemeDetails = "kitchen_details";
        public const string kRYConfigDetail = "game_config";
        public const string kRYLevelProgress = "level_progress";
        public const string kRYCrucialUserProgress = "crucial_user_progress";
        /// <summary>
        /// This value ends in three s characters and differs from the server key
        /// kServerMessageAchievementProgress ("achievement_progress"), so the two are not
        /// interchangeable. The string itself is the key, and editing it changes what is read or
        /// written.
        /// </summary>
        public const string kRYAchievementProgress = "achievement_progresss";
        public const string kRYUserPlayData = "userPlayData";
        public const string kRYTutorialDetails = "tutorial_details"; 
        public const string kRYRewardDetails = "reward_details"; 
        public const string kRYVersionUpgrade = "version_upgrade"; 
        public const string kRYIAPDetails = "iap_details";
        public const string kRYSkillDetails = "skill_details";
        public const string kRYChefBoxDetails = "chefbox_details";
        public const string kRYHintDetails = "hint_details";
        public const string kRYUserSessionData = "user_session_data";
        public const string kRYSpecialEvent = "special_event";
        public const string kRYSpecialEventLevelProgress = "special_event_level_progress";
        public const string kRYSpecialEventUserDetails = "special_event_user_details";
        public const string kRYSubscription = "subscription";
		public const string kRYSpecialEventCustom = "custom_event_details";


		// IAP CreditItems
		public const string kRYInappCreditItemsInfo = "inapp_credit_items";

		//Achievements
		public const string kUserAchievementProgress  = "achievement_user_progress";
		public const string kServerMessageAchievementData = "achievement_data";
		public const string kRYAchievementDetails 	= "achievements";
        public const string kRYRecipesBundleDetails = "recipe_asset_info";
        public const string kRYGridBundleDetails    = "grid_asset_info";
		//Chef Boosters
		public const string kRYChefBoosterDetails 	= "chef_boosters";
        #endregion

        #region Game Settings Operation Keywords

        /// <summary>
        /// Keys for stored on/off and timing settings. Each value in this group is distinct; two
        /// settings given one key would share a single stored slot.
        /// </summary>
        public const string kRYPrefSoundEnabled = "sound_enabled";
        public const string kRYPrefFreeChefBoxOpeningTime = "free_chef_box_time";
        public const string kRYPrefMusicEnabled = "music_enabled";
        /// <summary>
        /// Total, start and paused timing for a level are kept under three separate keys. The class
        /// supplies only the key strings, not units or how the three values relate.
        /// </summary>
        public const string kRYTotalDurationForLevel = "level_play_duration";
        public const string kRYStartTimerForLevel = "start_timer_for_level";
        public const string kRYPausedDurationForLevel = "level_play_paused_duration";

        #endregion
		#region Chef Selection
		/// <summary>
		/// One key per chef colour. The five values are distinct and snake_case, unlike the
		/// mixed-case keys in the Game Settings region below.
		/// </summary>
		public const string kRYRedChefSelected = "red_chef";
		public const string kRYGreenChefSelected = "green_chef";
		public const string kRYYellowChefSelected = "yellow_chef";
		public const string kRYPinkChefSelected = "pink_chef";
		public const string kRYBrownChefSelected = "brown_chef";
		#endregion

        #region Starter Pack
        /// <summary>
        /// Start time, end time, shown flag and duration are four independent keys. Nothing in this
        /// class ties the stored end time to start plus duration.
        /// </summary>
        public const string kRYStarterPackStartTime = "starterpack_start_time";
        public const string kRYStarterPackEndTime = "starterpack_end_time";
        public const string kRYIsStarterPackShown = "starterpack_shown";
        public const string kRYStarterPackDuration = "starterpack_duration";
        #endregion

		#region Game Settings 
		/// <summary>
		/// These two values use mixed case rather than snake_case, and the exact casing is part of
		/// each key.
		/// </summary>
		public const string kRYisEnableNotification = "isEnableNotification";
		public const string kRYNewGameAlertShownOnce = "NewGameAlertShownOnce";
		#endregion



		/// <summary>
		/// The special-event energy and timer keys sit outside any region, between the Game
		/// Settings and social-login groups.
		/// </summary>
		public const string kRYSE_CurrentEnergy = "SpecialEvent_CurrentEnergy";
		public const string kRYSE_TotalSeconds = "SpecialEvent_TotalSeconds";
		#region Keywords for Facebook Intergration
		
		
		/// <summary>
		/// Login response field names. kRYResponseUserIDKey ("user_id") and kRYResponseUserFbIDKey
		/// ("id") are two distinct keys, and one cannot stand in for the other.
		/// </summary>
		public const string kRYResponseAccessTokenKey 	= "access_token";
		public const string kRYResponseUserIDKey 	    = "user_id";
		public const string kRYResponseFirstNameKey 	= "first_name";
		public const string kRYResponseLastNameKey 		= "last_name";
		public const string kRYResponseGenderKey 		= "gender";
		public const string kRYResponseEmailKey 		= "email";
		/// <summary>
		/// "id", along with the first_name, last_name, gender and email values above, matches one
		/// for one the fields requested in kFbGraphRequestUserDetails. Keep the request and these
		/// keys in step.
		/// </summary>
		public const string kRYResponseUserFbIDKey  	= "id";
		public const string kRYResponseUserFbName 	 	= "name";
		/// <summary>
		/// "data" is also the value of kRYServerMessageFormData and kServerResponseData, so the
		/// same literal key appears in friend responses and in server messages.
		/// </summary>
		public const string kRYFriendResponseData 		= "data";
		
		
		/// <summary>
		/// Graph API path with a fields query. The requested fields are exactly the five response
		/// keys above, so adding a field here only matters if a matching key is read.
		/// </summary>
		public const string kFbGraphRequestUserDetails  = "me?fields=id,first_name,last_name,gender,email";
		/// <summary>
		/// Friends request with limit=5000, which asks for up to that many entries in one page.
		/// </summary>
		public const string kFbGraphRequestFriends 		= "me/friends?limit=5000";
		public const string kFbAppLinkUrl 				= "https://fb.me/YOUR_APP_LINK_ID";
		public const string kFbInviteImageUrl  			= "https://www.gamestudio.example/rustleup/images/fbimages/invite/fb_invite.png"; 
		public const string kFbRefferalImageLink 		= "https://www.gamestudio.example/rustleup/images/fbimages/invite/referral_img.png";
		/// <summary>
		/// Image link template with one {0} placeholder, which becomes the file name before ".png".
		/// kFbLevelCompleteImageUrl holds the identical template, so both give the same link for
		/// the same argument.
		/// </summary>
		public const string kFbChefImageUrl 			= "https://www.gamestudio.example/rustleup/images/fbimages/chefs/{0}.png";
		public const string kFbLevelCompleteImageUrl 	= "https://www.gamestudio.example/rustleup/images/fbimages/chefs/{0}.png";
		public const string kFbWorldImageUrl 			= "https://www.gamestudio.example/rustleup/images/fbimages/worlds/{0}.png";
		public const string kFbFriendBeatenImageUrl 	= "https://www.gamestudio.example/rustleup/images/fbimages/friend_beaten.png";
	
		#endregion
        #region Level Details
		public const int KRYLevelRange = 34;
        public const string kRYLevelConfigMoves = "num_moves";
        public const string kRYLevelConfigDuration = "num_duration";
        #endregion

        #region Recipe Details

        /// <summary>
        /// kRYRecipeID shares the value "id" with kRYChefID, kRYAchivementID and
        /// kRYResponseUserFbIDKey, so one literal serves as the id key for several kinds of record.
        /// </summary>
        public const string kRYRecipeID = "id";
        public const string kRYRecipeName = "recipe_name";
        public const string kRYRecipeSkin = "skin_name";
        public const string kRYRecipeIdleName = "idle_anim_name";
        public const string kRYRecipeDropName = "drop_anim_name";
        public const string kRYRecipeServedName = "served_anim_name";
        public const string kRYRecipeFinishName = "finish_anim_name";
		public const string kRYRecipeComplexityLevel = "complexity_level";
        public const string kRYRecipeType = "type";
        public const string kRYRecipeAppliance = "associated_appliance";
        public const string kRYRecipeHealth = "health";
        #endregion

        #region Appliance Details

        /// <summary>
        /// Appliance field names. The id keys are singular, while left_objects, right_objects and
        /// appliance_objects are plural.
        /// </summary>
        public const string kRYApplinaceID = "appliance_id";
        public const string kRYApplinaceBaseID = "appliance_base_id";
		public const string kRYApplinaceTopID = "appliance_top_id";
        public const string kRYApplinaceCenterID = "appliance_center_id";
        public const string kRYApplinaceLeftObject = "left_objects";
        public const string kRYApplinaceRightObject = "right_objects";
        public const string kRYApplinaceAllObject = "appliance_objects";
        #endregion

		
		#region Achievements
			#region Achievement Details
			/// <summary>
			/// Achievement definition keys. The nested #region lines only group code in the editor
			/// and change nothing at compile time.
			/// </summary>
			public const string kRYAchivementID = "id";
			public const string kRYAchivementTitleID = "title";
			public const string kRYAchivementMainDescID = "main_desc";
			public const string kRYAchivementRewardTypeID = "reward_type";
			/// <summary>
			/// kRYAchivementTotalStagesID here and kRYAchivementTotalStageID below both equal
			/// "stages", so definition data and user progress use the same key name.
			/// </summary>
			public const string kRYAchivementTotalStagesID = "stages";
			public const string kRYAchivementStageNameID = "name";
			/// <summary>
			/// "taget_count" and "other_taget_count" are the keys exactly as written. Matching is
			/// by exact string, so the data must use the same letters.
			/// </summary>
			public const string kRYAchivementTargetCountID = "taget_count";
			public const string kRYAchivementOtherTargetCountID = "other_taget_count";
			public const string kRYAchivementRewardCountID = "reward_count";
			public const string kRYAchivementXpPointsID = "xp_points";
			/// <summary>
			/// Separate game-service id keys for iOS, Android and a new Android bundle, giving an
			/// achievement record three possible platform id fields.
			/// </summary>
			public const string kRYAchivementGcId_Ios = "gc_id_ios";
			public const string kRYAchivementGcId_Android = "gc_id_android";
			public const string kRYAchivementGcId_Android_New_Bundle = "gc_id_android_new_bundle";
			public const string kRYAchivementOrder = "order";
			//for achievement user related:
			public const string kRYAchivementCurrentProgressID = "current_progress";
			public const string kRYAchivementTotalStageID = "stages";
			/// <summary>
			/// Achieved and claimed are separate keys, so the two states can be stored
			/// independently of each other.
			/// </summary>
			public const string kRYAchivementIsAchivedID = "isAchived";
			public const string kRYAchivementIsClamedID = "isClamed";
			#endregion
		#endregion
		

        #region Kitchen Theme Details
        /// <summary>
        /// kRYKitchenPatternSet has the same value, "kitchen_set", as the file base name
        /// kRYKitchenSetDetails, so one literal acts as both a file name and a field name.
        /// </summary>
        public const string kRYKitchenThemeID = "kitchen_id";
        public const string kRYKitchenThemeType = "kitchen_theme_type";
        public const string kRYKitchenThemeWallItems = "wall_items";
        public const string kRYKitchenThemeWallPattern = "wall_pattern";
        public const string kRYKitchenEnvironmentCameraPath = "path";
        public const string kRYKitchenPatternSet = "kitchen_set";
        public const string kRYKitchenPatternName = "pattern_id";
        public const string kRYKitchenGirdIndex = "grid_index";
        #endregion

        #region Chef Details
        /// <summary>
        /// The Chef Details region also holds the tutorial step keys (the kRYTut entries and
        /// kRYReverseMatch) as well as chef fields.
        /// </summary>
        public const string kRYChefID = "id";
        public const string kRYChefName = "name";
        public const string kRYChefIngredient = "ingredient_type";
        public const string kRYChefUnlockLevel = "unlock_level";
        public const string kRYChefUpgradeDetails = "upgrade_levels";
        public const string kRYChefCurrencyCount = "currency_count";
        public const string kRYChefBoosterType = "booster_type";
        public const string kRYChefBoosterRange = "booster_range";
        public const string kRYChefBoosterTriggerCount = "trigger_count";
		public const string kRYTutNextID = "next_id";
		public const string kRYTutLvlNo = "lvl_no";
		public const string kRYTutType = "tut_type";
		public const string kRYTutForceType = "force_type";
		public const string kRYTutRequireGesture = "require_gesture";
		public const string kRYTutRequireChef = "require_chef";
		public const string kRYTutTitle = "tut_title";
		public const string kRYTutDescription = "tut_desc";
		public const string kRYTutImage = "tut_image";
		public const string kRYTutChefId = "chef_id";
		/// <summary>
		/// "enable_reverse_match" sits among the tutorial keys but its constant has no Tut in the
		/// name.
		/// </summary>
		public const string kRYReverseMatch = "enable_reverse_match";
		public const string kRYTutChefAlignment = "chef_alignment";
		public const string kRYTutTextAlignment = "text_alignment";
		public const string kRYTutMatchCells = "match_cells";
		public const string kRYTutMatchOnMove = "on_move";
		public const string kRYChefSpecialBoosterOffset = "special_booster_offset";
		public const string kRYChefHitPoint = "hit_point";
		/// <summary>
		/// Upgrade and evolve limits are kept separate, 2 and 5. They are the only int values in a
		/// region otherwise made of string keys.
		/// </summary>
		public const int kRYChefMaxUpgradeLevel = 2;
		public const int kRYChefMaxEvolveLevel = 5;
        #endregion

        #region Chef Animation Name

		/// <summary>
		/// Animation names. "attentive_r" and "jump_r" pair with "attentive" and "jump", and
		/// "attentive_loop" is a third form of attentive. Each value must equal an animation name
		/// exactly.
		/// </summary>
		public const string kRYChefAttentiveReverseAnimation = "attentive_r";
		public const string kRYChefAttentiveLoopAnimation = "attentive_loop";
        public const string kRYChefCookingAnimation = "cooking";
		public const string kRYChefAttentiveAnimation = "attentive";
        public const string kRYChefIdolAnimation = "idle";
        public const string kRYChefDanceAnimation = "dance";
        public const string kRYChefBoosterAnimation = "booster";
        public const string kRYChefJumpAnimation = "jump";
		public const string kRYChefJumpReverseAnimation = "jump_r";

		/// <summary>
		/// All six tutorial animation names contain "lvl_2", and four of them end in "_new".
		/// </summary>
		public const string kRYTutorialIdleAnimation = "tut_idle_lvl_2";
		public const string kRYTutorialHappyAnimation = "tut_happy_lvl_2";
		public const string kRYTutorialEncourageAnimation = "tut_encourage_lvl_2_new";
		public const string kRYTutorialDisAppointmentAnimation = "tut_sorry_lvl_2_new";
		public const string kRYTutorialExcitementAnimation = "tut_happy_lvl_2_new";
		public const string kRYTutorialWorriedAnimation = "tut_worried_lvl_2_new";


		/// <summary>
		/// Booster holding and showing animations, both under the "hori_" prefix.
		/// </summary>
		public const string kRYTutorialBoosterHoldingAnimation = "hori_booster_holding";
		public const string kRYTutorialBoosterFlippingInHandAnimation = "hori_booster_showing";

		public const string kRYLevelEnd				 = "lvl_end";
        #endregion

        #region Recipe Animation Name

        /// <summary>
        /// All four recipe animation names end in "_c". The served one is held in
        /// kRYRecipeCompleteAnimation.
        /// </summary>
        public const string kRYRecipeIdleAnimation = "idle_c";
        public const string kRYRecipeDropAnimation = "drop_c";
        public const string kRYRecipeFinishAnimation = "finish_c";
        public const string kRYRecipeCompleteAnimation = "served_c";


        #endregion

        #region Recipe Asset Bundle

        /// <summary>
        /// All three chef skin prefixes hold the same value "level_", so the value alone cannot
        /// tell the chefs apart. Appending a level number gives the same result for each, e.g.
        /// "level_" + 2 = "level_2".
        /// </summary>
        public const string kRYChefLeoSkinName = "level_";
        public const string kRYChefBobSkinName = "level_";
        public const string kRYChefSpyBoySkinName = "level_";
        /// <summary>
        /// The recipe skin uses the fixed name "default" rather than a level prefix.
        /// </summary>
        public const string kRYRecipeSkinName = "default";
        /// <summary>
        /// Path templates with one {0}: string.Format(kRYChefSDChefPath, "name") gives
        /// "Chefs/SD/name". The SD and HD variants differ only in the folder segment.
        /// </summary>
        public const string kRYChefSDChefPath = "Chefs/SD/{0}";
        public const string kRYChefSHDChefPath = "Chefs/HD/{0}";
        public const string kRYRecipeSDPath = "Recipes/SD/{0}";
        public const string kRYRecipeHDPath = "Recipes/HD/{0}";
		/// <summary>
		/// Cell types treated as blockers, 11 entries including eInvalid. readonly fixes only the
		/// reference: the List itself is shared and mutable, so an Add or Remove by any caller
		/// changes it for every user. Contains scans it in order, at most 11 comparisons.
		/// </summary>
		public static readonly List<CellTypes> kBlockerCellTypes = new List<CellTypes>() 
		{ 
			CellTypes.eCrate, CellTypes.eCrabCrate, CellTypes.eBreakableBlocker, CellTypes.eBlocker, CellTypes.eInvalid,
			CellTypes.eGlaze, CellTypes.eChocolateMonster,CellTypes.eJar,CellTypes.eLargeBlockerBottom,CellTypes.eJumpingMonster,CellTypes.eJelly
		};
        #endregion

        #region Canvas Anchor References

        public const float kRYScreenChefBound = 0.0f;
		/// <summary>
		/// Alpha on the usual 0 to 1 scale; 0.8 leaves the target 80 percent opaque.
		/// </summary>
		public const float kRYRecipeCompletionAlpha = 0.8f;
		/// <summary>
		/// Prefab path template: string.Format(KREnvironmentPath, "set1") gives
		/// "KitchenSetPrefabs/set1".
		/// </summary>
		public const string KREnvironmentPath = "KitchenSetPrefabs/{0}";
        #endregion

        #region Game Server Keywords

		/// <summary>
		/// A float initialised from the integer literal 20, which converts implicitly. No unit is
		/// stated here.
		/// </summary>
		public const float kRYServerTimeOutPeriod = 20;
        /// <summary>
        /// Outgoing message envelope keys: type, common data block, message data and form data. The
        /// response keys below reuse "message_type" and "message_data", so a request and its
        /// response name those two parts the same way.
        /// </summary>
        public const string kRYServerMessageType = "message_type";
        public const string kRYServerMessageCommonData = "common";
        public const string kRYServerMessageData = "message_data";
		public const string kRYServerMessageFormData = "data";
		// Response From Server
		public const string kServerResponseMessageData = "message_data";
		public const string kServerResponseMessageType = "message_type";
		/// <summary>
		/// "status" has no counterpart among the request envelope keys above.
		/// </summary>
		public const string kServerResponseStatus = "status";
		public const string kServerResponseData = "data";
		
        // Common Keywords
        public const string kRYServerCommonDataUniqueId = "unique_id";
        /// <summary>
        /// Keys for the common-data block: ids, versions, level, store, platform and device
        /// details, memory figures, ad ids and social and service ids.
        /// </summary>
        public const string kRYServerCommonDataServerAPIVersion = "version";
        public const string kRYServerCommonDataStoreVersion = "store_version";
        public const string kRYServerCommonDataAppId = "app_id";
        /// <summary>
        /// "level_num" is also the value of kServerMessageDataLevel, so the max played level in
        /// common data and the level in validation data share one key name.
        /// </summary>
        public const string kRYServerCommonDataMaxPlayedLevel = "level_num";
        public const string kRYServerCommonDataStoreId = "store_id";
        public const string kRYServerCommonDataRunningPlatform = "platform";
        public const string kRYServerCommonDataRunningOSVersion = "system_version";
        public const string kRYServerCommonDataDeviceName = "device_name";
        public const string kRYServerCommonDataLanguage = "lan";
        /// <summary>
        /// Free, total, internal and external memory each get their own key, so each can be
        /// reported separately.
        /// </summary>
        public const string kRYServerCommonDataAvailableFreeSpace = "free_space_in_memory";
		public const string kRYServerCommonDataTotalSpace = "total_memory";
		public const string kRYServerCommonDataTotalSpaceInternal = "total_internal_memory";
		public const string kRYServerCommonDataTotalSpaceExternal = "total_external_memory";
		public const string kRYServerCommonDataDeviceModel = "device_model";

		public const string kRYServerCommonDataAndroidAdvertisementId = "android_advid";
		public const string kRYServerCommonDataIosAdvertisementId = "ios_idfa";
		public const string kRYServerCommonDataFbId = "fbid";
		public const string kRYServerCommonDataFbGender = "gender";
		public const string kRYServerCommonDataPlayServiceId = "gpgs_id";
		public const string kRYServerCommonDataGameCenterId = "gc_id";
		/// <summary>
		/// Country appears as "cn" here, "country_code" in kServerMessageDataCountryCode and
		/// "country_code_for_common_data" in kRYCountryCode. These are three different strings and
		/// cannot be swapped.
		/// </summary>
		public const string kRYServerCommonDataCountryCode = "cn";
		/// <summary>
		/// "ddna_id" is also the value of kRYServerMessageDataDDNAID.
		/// </summary>
		public const string kRYServerCommonDataDDNA = "ddna_id";

        //Testing
        
		public const string kRYStageAddress = 				"http://staging.gamestudio.example:8082/client/api/";
		/// <summary>
		/// The staging, testing and development addresses end with a slash and the live one does
		/// not. This matters when an endpoint is appended by plain concatenation.
		/// </summary>
		public const string kRYTestingAdress = 				"http://testing.gamestudio.example:8082/client/api/";
		public const string kRYLiveAddress = 				"https://rustleup.gamestudio.example/client/api";
		public const string kRYDevelopmentAddress = 		"http://devmobi.devpartner.example:8082/client/api/";



		public const string kTermsOfServiceURL = 			"https://www.gamestudio.example/termsofservice.html";
		public const string kPrivacyPolicyURL = 			"https://www.gamestudio.example/privacypolicy.html";

		/// <summary>
		/// Holds the same string as kRYLiveAddress. They are separate constants, so editing one
		/// leaves the other unchanged.
		/// </summary>
		public const string kRYServerBaseAddress = 			"https://rustleup.gamestudio.example/client/api";

        public const string kServerMessageDataNeedFingerprint = "need_fingerprint";
        public const string kServerMessageDataRequiredConfig = "required_configs";
        /// <summary>
        /// "version_upgrade" equals kRYVersionUpgrade, and kServerMessageCrucialUserProgress below
        /// equals kRYCrucialUserProgress, so for these two a file base name and a server key
        /// coincide.
        /// </summary>
        public const string kServerMessageDataVersionUpgrade = "version_upgrade";
        public const string kServerMessageDataFreeOffer = "free_offer";
		public const string kServerDeviceToken = "push_devicetoken";
		public const string kServerMessageDataABTestConfig = "abtest_config";
		public const string kServerMessageDataNoRecord = "no_record";
		public const string kServerMessageDataOverideConfig = "overide_config";
		public const string kServerMessageDataMongoId = "mongo_id";
		public const string kServerMessageProfileData = "profile_data";
		public const string kServerMessageGiftData = "gift_data";
		public const string kServerMessageFriendsLevelData = "friends_level";
		public const string kServerMessageUserData = "user_data";
		public const string kServerMessageLevelData = "level_data";
		public const string kServerMessageCrucialUserProgress = "crucial_user_progress";
		public const string kServerMessageAchievementProgress = "achievement_progress";
		public const string kServerMessageQuickData = "quick_data";
		public const string kServerMessageRecordId = "record_id";
        public const string kServerMessageLevel = "level";
        public const string kServerMessageGold = "gold";
        public const string kServerMessageStar = "star";
		public const string kServerMessageDataInstallOffset = "install_offset";

		//Keywords for Validation
        public const string kServerMessageDataProductID = "product_id";
        /// <summary>
        /// Purchase validation keys: product, level and attempts, local currency and product ids,
        /// local price, receipt, signature, subscription flags, and payer and install details.
        /// </summary>
        public const string kServerMessageDataProductName = "product_name";
        public const string kServerMessageDataLevel = "level_num";
		public const string kServerMessageDataLevelAttempts = "level_attempts";
		public const string kServerMessageDataInCurrencyLocalID = "local_inTypeID";
		public const string kServerMessageDataInProductLocalID = "local_inProductID";
        public const string kServerMessageDataLocalPrice = "local_inPrice";
		public const string kServerMessageDataReceipt = "receipt";
		public const string kServerMessageDataCurrency = "currency";
		public const string kServerMessageDataSignature = "signature";
		public const string kServerMessageDataSubscription = "is_subscription";
		public const string kServerMessageDataSubFreeTrial = "is_sub_free_trial";
		public const string kServerMessageDataEventType = "event_type";
		public const string kServerMessageDataWhaleStatus = "whale_status";
		public const string kServerMessageDataPayerStatus = "payer_status";
		public const string kServerMessageDataFirstIAP = "first_iap";
		public const string kServerMessageDataLastCompletedLevel = "last_level_completed";
		/// <summary>
		/// "dayz_since_install" here and "days_since_install" in
		/// kRYServerMessageDataDaysSinceInstall differ by one letter and are distinct keys.
		/// </summary>
		public const string kServerMessageDataDaySinceInstall = "dayz_since_install";
		
		public const string kRYServerMessageDataDDNAID = "ddna_id";
		public const string kRYServerMessageDataAttempt = "attempt";
		public const string kRYServerMessageDataDaysSinceInstall = "days_since_install";
		/// <summary>
		/// "is_robinHood" has an upper-case letter inside the value, unlike the snake_case keys
		/// around it.
		/// </summary>
		public const string kRYServerMessageDataIsRobinHoodOfferPack = "is_robinHood";

		public const string kRYServerMessageDataAttributionName = "attribution_name";

		

		//KeyWords for Gifts

		public const string kServerMessageDataGiftUserId = "user_id";
		/// <summary>
		/// Gift keys. "user_id" matches kRYResponseUserIDKey, and
		/// kServerMessageDataGiftGenderType's "gender" matches kRYResponseGenderKey and
		/// kRYServerCommonDataFbGender, so one literal is reused across login, common data and
		/// gifts.
		/// </summary>
		public const string kServerMessageDataGiftFriendId = "friend_id";
		public const string kServerMessageDataGiftFriendName = "friend_name";
		public const string kServerMessageDataGiftItemCount = "item_count";
		public const string kServerMessageDataGiftItemStatus = "item_state";
		public const string kServerMessageDataGiftGenderType = "gender";
		public const string kServerMessageDataGiftItemType      = "item_type";
		public const string kServerMessageDataGiftItemUserName  = "user_name";
		/// <summary>
		/// Two list keys, friend info and object ids, with kServerMessageDataGiftObjId naming a
		/// single entry's id.
		/// </summary>
		public const string kServerMessageDataGiftFriendInfoList = "friendinfo_list";
		public const string kServerMessageDataGiftObjectIdList = "obj_id_list";
		public const string kServerMessageDataGiftObjId = "obj_id";
		public const string kServerMessageDataGiftCount = "count";


		//let's explore
		public const string kServerMessageDataLeaderboardInfoList = "score_list";

		/// <summary>
		/// Leaderboard keys: score list, friend list, a single score and the leaderboard data
		/// object.
		/// </summary>
		public const string kServerMessageDataFriendList = "friend_list";
		public const string kServerMessageDataScore = "score";

		public const string kServerMessageDataLeaderboard = "leaderboard_data";

		//special event
		public const string kServerMessageDataEventIdForSpecialEvent = "event_id";

		/// <summary>
		/// kFbFriendList and kFriendDeviceIdList have the short values "rfid" and "ruid", which do
		/// not echo their constant names.
		/// </summary>
		public const string kSenderId = "sender_id";
		public const string kFbFriendList = "rfid";

		public const string kSenderName = "sender_name";
		public const string kFriendDeviceIdList = "ruid";

		/// <summary>
		/// Message id, text and label keys, plus "day_limit" for a daily cap.
		/// </summary>
		public const string kMessageId = "message_id";
		public const string kMessageText = "message_text";
		public const string kMessageLabel = "message_label";

		public const string kMessageDailyLimit = "day_limit";

		/// <summary>
		/// "ab_test" differs from kServerMessageDataABTestConfig ("abtest_config"); they are
		/// separate keys.
		/// </summary>
		public const string kServerMessageDataCountryCode = "country_code";
		public const string kServerMessageDataABtestCode = "ab_test";
        #endregion

        #region Server Configuration & Registration
        /// <summary>
        /// Build and store identity values are strings, so a text comparison orders "190" before
        /// "20". A numeric comparison needs the value parsed first.
        /// </summary>
        public const string kBuildNumber = "190";
		/// <summary>
		/// 500 levels at 20 per file divide evenly into 25 groups. A per-file count that does not
		/// divide 500 leaves a short last group: 30 per file gives 16 full groups and one of 20.
		/// </summary>
		public const int  kTotalLevels 					= 500;
		public const int  kTotalLevelsInEachFile 		= 20;
		public const string kBuildName 					= "Android 2";
		public const string kGameStoreVersion			= "1.2";
		public const string kProductName 				= "Fantastic Chefs";
		public const string kBundleIdentifier 			= "com.example.fantasticchefs";
		/// <summary>
		/// Same value as kBundleIdentifier, but a separate constant that can diverge if only one is
		/// edited.
		/// </summary>
		public const string kRobinhoodBundleIdentifier 	= "com.example.fantasticchefs";
		public const string kPlayStoreID 				=  "frfe-tefeda-31";
        /// <summary>
        /// The API version is held as text, like kBuildNumber and kGameStoreVersion.
        /// </summary>
        public const string kServerAPIVersion = "6.1";              
        public const string kRobinHoodTokenID = "YOUR_ROBINHOOD_TOKEN_ID";
		public const string kApplicationURL = "https://play.google.com/store/apps/details?id=com.example.fantasticchefs";
        #endregion

		
		#region  Tutorial
		/// <summary>
		/// A public static mutable field, not const. It starts null, any code can replace it, and
		/// the last assignment wins for every reader. Invoking it while null throws
		/// NullReferenceException, so callers need a null check or ?.Invoke. It keeps its target
		/// object reachable while assigned.
		/// </summary>
		public static System.Action<bool> mTutorialCallbackChef = null;
		/// <summary>
		/// 0.27 is 1.35 times 0.2, so moving from the normal to the animation scale enlarges by 35
		/// percent.
		/// </summary>
		public const float kChefAnimationScale = 0.27f;
		public const float kChefNormalScale = 0.2f;
		#endregion
		


        #region PlayerPreference Keywords
        /// <summary>
        /// Each key string carries its group prefix, so keys stay distinct even where suffixes
        /// match. FirstLaunch, for example, appears under three prefixes in this region.
        /// </summary>
        public const string kApsalarFirstLaunch = "Apsalar_FirstLaunch";
        public const string kApsalarIAPCount = "Apsalar_IAP_Count";
        public const string kApsalarPlayerIAPType = "Apsalar_Player_IAP_Type";
        public const string kApsalarIAPTotalCost = "Apsalar_IAP_Total_Cost";
        public const string kApsalarSessionCount = "Apsalar_Session_Count";
        public const string kApsalarSessionLaunchDate = "Apsalar_SessionLaunchDate";
        public const string kApsalarGamePlayThrough = "Apsalar_GamePlayThrough";
        public const string kApsalarExtra5MovesCount = "Apsalar_Extra5MovesCount";
        /// <summary>
        /// The constant name ends in Float, but the key itself carries no type; the stored type
        /// depends on how it is written and read.
        /// </summary>
        public const string kApsalarSessionDurationFloat = "Apsalar_SessionDuration";
		public const string kApsalarSessionEndHearts = "Apsalar_SessionEndHearts";
        
        public const string kLocalyticsFirstLaunch = "Localytics_FirstLaunch";
        public const string kLocalyticsEventCount = "Localytics_EventCounts";
        public const string kLocalyticsFirstLaunchDate = "Localytics_FirstLaunchDate";
        public const string kLocalyticsUserOpenGameDate = "Localytics_UserOpenGameDate";

        public const string kAnalytics_FirstLaunch ="Analytics_FirstLaunch";
		public const string kAnalytics_AttributionData ="Analytics_AttributionDataSent";
		public const string kAnalytics_AttributionDataSentCount ="Analytics_AttributionDataSentCount";
        public const string kAnalytics_FirstLaunchDate = "Analytics_FirstLaunchDate";
		public const string kAnalytics_PreviousLaunchDate = "Analytics_previousLaunchDate";

        public const string kAnalytics_RewardLN_Day = "Analytics_reward_LN_Day";


        public const string kAnalytics_IAPTotalCost = "Analytics_IAPTotalCost";
        public const string kAnalytics_IAPCount = "Analytics_IAPCount";
        public const string kAnalytics_PlayerIAPType = "Analytics_PlayerIAPType";
		
		public const string kAnalytics_StarsTotalPrice = "Analytics_StarsTotalPrice";
		public const string kAnalytics_GoldTotalPrice = "Analytics_GoldTotalPrice";
		public const string kAnalytics_OfferPackPrice = "Analytics_OfferPackPrice";

        /// <summary>
        /// One open-date key per ad placement, so each placement is tracked independently.
        /// </summary>
        public const string kAdsUserOpenGameDate = "Ads_UserOpenGameDate";
		public const string kAdsUserOpenGameDateForAskLife = "Ads_UserOpenGameDateForAskLife";
		public const string kAdsUserOpenGameDateForInterestitialInIap = "AdsUserOpenGameDateForInterestitialinIap";
		public const string kAdsUserOpenGameDateForInterestitialInChefScreen = "AdsUserOpenGameDateForInterestitialChefScreen";
		public const string kAdsUserOpenGameDateForInterestitialInLevelComplete = "AdsUserOpenGameDateForInterestitialInLevelComplete";

        /// <summary>
        /// kAdsPerDayViewCountForSpinWheel has the value "Ads_PerDayViewCount" with no placement
        /// suffix, while the other count keys carry one.
        /// </summary>
        public const string kAdsPerDayViewCountForSpinWheel = "Ads_PerDayViewCount";
		public const string kAdsPerDayViewCountForAskLife = "Ads_PerDayViewCountForAskLife";
       
        public const string kAdsLastShownTimeInSpinWheel = "Ads_LastShownTime_inSpinWheel";
        public const string kAdsLastShownTimeInAskLife = "Ads_LastShownTime_inAskLife";

		/// <summary>
		/// Interstitial count keys include INTER in the value. The native-ad keys below include
		/// NativeAds, except the inbox ones, whose values end "FBInboxScreen" without it.
		/// </summary>
		public const string kAdsPerDayViewCountForIntertitialsAdsInChefScreen = "Ads_PerDayViewCountFor_INTER_AdsInChefScreen";
		public const string kAdsPerDayViewCountForIntertitialsAdsInIap = "Ads_PerDayViewCountFor_INTER_AdsInIap";
		public const string kAdsPerDayViewCountForIntertitialsAdsForLevelComplete = "Ads_PerDayViewCountFor_INTER_Ads_for_level_complete";

		public const string kAdsPerDayViewCountForNativeAdsInAchievementScreen = "Ads_PerDayViewCountFor_NativeAdsInAchievementScreen";
		public const string kAdsPerDayViewCountForNativeAdsInFBInboxScreen = "Ads_PerDayViewCountFor_FBInboxScreen";
		public const string kAdsPerDayViewCountForNativeAdsInLevelMap = "Ads_PerDayViewCountFor_NativeAdsInLevelMap";



		/// <summary>
		/// The IAP key's value reads "Ads_LastShownTime_inIAPd_INTER" and must be used exactly. The
		/// ShopStar entry has no matching per-day count key in this class.
		/// </summary>
		public const string kAdsLastShownTimeInChefScreen_INTER = "Ads_LastShownTime_inChefScreen_INTER";
		public const string kAdsLastShownTimeInIAP_INTER = "Ads_LastShownTime_inIAPd_INTER";
		public const string kAdsLastShownTimeInShopStar_INTER = "Ads_LastShownTime_inShopStar_INTER";
		public const string kAdsLastShownTimeInLevelComplete_INTER = "Ads_LastShownTime_inLevelComplete_INTER";

		public const string kAdsLastShownTimeForNativeAdsInAchievementScreen = "Ads_LastShownTimeFor_NativeAdsInAchievementScreen";
		public const string kAdsLastShownTimeForNativeAdsInFBInboxScreen = "Ads_LastShownTimeFor_FBInboxScreen";
		public const string kAdsLastShownTimeForNativeAdsInLevelMap = "Ads_LastShownTimeFor_NativeAdsInLevelMap";

        public const string kAnalytics_OldUser = "Analytics_OldUsers";

        /// <summary>
        /// Special offer start time, end time, showing flag, available flag and campaign id are
        /// each under their own key.
        /// </summary>
        public const string kSpecialOfferStartTime = "SpecialOffer_StartTime";
        public const string kSpecialOfferEndTime = "SpecialOffer_EndTime";
        public const string kSpecialOfferIsShowing = "SpecialOffer_IsShowing";
        public const string kSpecialOfferAvailable = "SpecialOffer_IsAvailable";
        public const string kSpecialOfferCampaignID = "SpecialOffer_CampaignID";

        /// <summary>
        /// Unlimited lives start, end and enabled flag are stored separately.
        /// </summary>
        public const string kUnlimitedLivesEndTime = "UnlimitedLives_EndTime";
        public const string kUnlimitedLivesStartTime = "UnlimitedLives_StartTime";
        public const string kUnlimitedLivesIsEnabled = "UnlimitedLives_IsEnabled";

        /// <summary>
        /// The gold key's value is "GameSync_GOldBars", with a capital O, and is matched that way.
        /// </summary>
        public const string kGameSyncCloudLevel = "GameSync_CloudLevel";
        public const string kGameSyncCloudStars = "GameSync_Stars";
        public const string kGameSyncCloudGoldBars = "GameSync_GOldBars";
        public const string kGameSyncHasCloudProgress = "GameSync_HasCloudProgress"; 

        /// <summary>
        /// Credit flags for login and share, plus an invite-shown flag whose value begins
        /// "FBShare_" like the share key.
        /// </summary>
        public const string kFBLoginCredit = "FBLogin_Credited";
        public const string kFBShareCredit = "FBShare_Credited";
        public const string kFBInviteShowed = "FBShare_Invite_Shown";
		/// <summary>
		/// Template with five placeholders, {0} to {4}. string.Format needs at least five arguments
		/// or it throws FormatException, and the arguments fill the path segments in order.
		/// </summary>
		public const string kAssetBundleBaseUrl = "https://s3.amazonaws.com/rustleup/assetbundle/{0}/{1}/{2}/{3}/{4}";
        public const string kCustomerSupportMailCount = "CustomerSupportMailCount";
        public const string kRoundRobinDateString = "RoundRobinDateString";
		public const string kRoundRobinLastShownScreen = "RoundRobinLastShownScreen";
		//Special event
		public const int kRYSpecialEventLevelStartNumber = 10000;
		/// <summary>
		/// kRYSpecialEventLevelStartNumber above, 10000, is 20 times kTotalLevels (500), so numbers
		/// from it upward sit well clear of a 1 to 500 range. The keys that follow hold shown-once
		/// flags, the selected level and stage, a failed flag and a fail count.
		/// </summary>
		public const string kRYSpecialEventInfoShownOnce = "specialEventInfoShownOnce";
		public const string kRYSpecialEventSelectedLevel = "specialEventSelectedLevel";
		public const string kRYSpecialEventSelectedStage = "specialEventSelectedStage";
		public const string kRYSpecialEventIsFailed = "specialEventIsFailed";
		public const string kRYSpecialEventFailCount = "specialEventFailCount";
		

		public const string kRYSpecialEventAutoPopUpShownOnce = "specialEventAutoPopUpShownOnce";

		/// <summary>
		/// Tutorial ids 401 to 407, each used once. Declaration order is not numeric order (406 and
		/// 407 are listed before 403), so stepping 401 to 407 visits them differently from how they
		/// are listed.
		/// </summary>
		public const int kRYChefChangeEvolveTutID_GP_Evolve 			= 401;
		public const int kRYChefChangeEvolveTutID_TS_Evolve 			= 402;
		public const int kRYChefChangeEvolveTutID_CU_Evolve 			= 406;
		public const int kRYChefChangeEvolveTutID_LF_Evolve 			= 407;
		public const int kRYChefChangeEvolveTutID_GP_Change 			= 403;
		public const int kRYChefChangeEvolveTutID_TS_Change 			= 404;
		public const int kRYChefChangeEvolveTutID_TS_Change_Close 		= 405;

		public const string kRYCountryCode = "country_code_for_common_data";

		/// <summary>
		/// As a const this int is fixed at compile time, so a new value takes effect only after
		/// rebuilding.
		/// </summary>
		public const int kRYStreamingAssetBundleVersionCode = 12;

		//Key for APPLEWatch

		public const string kRY_appleWatch_Picker 			= "appleWatch_Picker";
		/// <summary>
		/// Item keys for one source; each value repeats the constant's suffix: Picker, ColorBomb,
		/// Swaper, Heart, UnlimitedHeart, Golds, Stars.
		/// </summary>
		public const string kRY_appleWatch_ColorBomb 		= "appleWatch_ColorBomb";
		public const string kRY_appleWatch_Swaper 			= "appleWatch_Swaper";
		public const string kRY_appleWatch_Heart 			= "appleWatch_Heart";
		public const string kRY_appleWatch_UnlimitedHeart 	= "appleWatch_UnlimitedHeart";
		public const string kRY_appleWatch_Golds 			= "appleWatch_Golds";
		public const string kRY_appleWatch_Stars 			= "appleWatch_Stars";


		/// <summary>
		/// The same seven item suffixes as the appleWatch_ group, under a GiftFromUs_ prefix, so
		/// the two sources keep separate values per item.
		/// </summary>
		public const string kRY_GiftFromUs_Picker 			= "GiftFromUs_Picker";
		public const string kRY_GiftFromUs_ColorBomb 		= "GiftFromUs_ColorBomb";
		public const string kRY_GiftFromUs_Swaper 			= "GiftFromUs_Swaper";
		public const string kRY_GiftFromUs_Heart 			= "GiftFromUs_Heart";
		public const string kRY_GiftFromUs_UnlimitedHeart 	= "GiftFromUs_UnlimitedHeart";
		public const string kRY_GiftFromUs_Golds 			= "GiftFromUs_Golds";
		public const string kRY_GiftFromUs_Stars 			= "GiftFromUs_Stars";

		#endregion


		#region Robinhood



				/*
			GoldSink
		 */
		public const int 	RobinhoodGoldSinkWeightageNormal 				= 2;
		/// <summary>
		/// Gold sink weightages, with Normal = 2 declared just above. The values rise 2, 5, 10, 15,
		/// 20 and sum to 52, and skipping a level weighs ten times a normal sink.
		/// </summary>
		public const int 	RobinhoodGoldSinkWeightageBooster 				= 5;
		public const int 	RobinhoodGoldSinkWeightageOutOfMoves 			= 10;
		public const int 	RobinhoodGoldSinkWeightageEarlyChefPurchase 	= 15;
		public const int 	RobinhoodGoldSinkWeightageSkipALevel 			= 20;


		/*
			Boosters
		 */
		public const int 	RobinhoodBoosterPickerWeightage 				= 1;
		/// <summary>
		/// Booster weightages 1, 2, 3 and 5, with Picker = 1 above; they sum to 11, and the magic
		/// wand weighs five times the picker.
		/// </summary>
		public const int 	RobinhoodBoosterSwaperWeightage 				= 2;
		public const int 	RobinhoodBoosterColorBombWeightage 				= 3;
		public const int 	RobinhoodBoosterMagicWandWeightage 				= 5;
			/*
				Chefs
			 */
		public const int 	RobinhoodChefTeamChangeWeightage 				= 5;
		/// <summary>
		/// Chef weightages 5, 5 and 2, counting team change above: evolve equals team change, and
		/// sub-upgrade is smaller.
		/// </summary>
		public const int 	RobinhoodChefEvolveWeightage 					= 5;
		public const int 	RobinhoodChefSubUpgradeWeightage 				= 2;
			/*
				Social
			 */
		public const int 	RobinhoodFBShareWeightage 						= 2;
		/// <summary>
		/// Social weightages 2, 5, 3 and 2, counting share above, sum to 12, and invite is the
		/// largest.
		/// </summary>
		public const int 	RobinhoodFBInviteWeightage 						= 5;
		public const int 	RobinhoodFBGiftWeightage 						= 3;
		public const int 	RobinhoodFBLoginWeightage 						= 2;

		/*
			Play Behaviour
		 */
		public const int 	RobinhoodGameOverLess50Weightage 				= 3;
		/// <summary>
		/// Play behaviour weightages 3, 5, 3 and 2. The 50 and 100 thresholds appear only in the
		/// names, not as values in this class.
		/// </summary>
		public const int 	RobinhoodGameOverMore50Weightage 				= 5;
		public const int 	RobinhoodMovesMadeWeightage 					= 3;
		public const int 	RobinhoodMovesCountMore100Weightage 			= 2;
		#endregion

        /// <summary>
        /// Cached wait objects: a coroutine can yield the same instance repeatedly instead of
        /// allocating a new one per wait. Waits run on scaled time, so with Time.timeScale at 0.5
        /// kOneSeconds takes 2 real seconds, and at 0 it never completes. The fields are static but
        /// not readonly, so reassigning one changes the wait for every later user.
        /// </summary>
        public static WaitForSeconds kPointOneSeconds = new WaitForSeconds(0.1f);
        public static WaitForSeconds kOneSeconds = new WaitForSeconds(1f);
        public static WaitForSeconds kPointTwoSeconds = new WaitForSeconds(0.2f);
        public static WaitForSeconds kOnePointFiveSeconds = new WaitForSeconds(1.5f);
        public static WaitForSeconds kPointEightSeconds = new WaitForSeconds(0.8f);
        public static WaitForSeconds kPointOneTwoSeconds = new WaitForSeconds(0.12f);
        public static WaitForSeconds kPointFourSeconds = new WaitForSeconds(0.4f);
        public static WaitForSeconds kPointFiveSeconds = new WaitForSeconds(0.5f);
        /// <summary>
        /// A zero-length wait; yielding it still suspends the coroutine at that yield before it
        /// resumes.
        /// </summary>
        public static WaitForSeconds kZeroSecond = new WaitForSeconds(0f);
    }
}
