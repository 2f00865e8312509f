// The game scene (RYGameScene1) as the engine would load it, and the prefabs the game loads from Resources by
// path: the cameras, the game scene manager with its board, the UI root with RYUserInterfaceManager and its
// screens (the kept ones in the scene, the others as prefabs), and the level map's worlds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Almevia;
using Almevia.UserInterface;
using UnityEngine;
using UnityEngine.UI;
using static SceneBuilder;

public static class GameScene
{
	/// <summary>Levels per world of the level map (RYChunkManager.totalLevelsInOneChunk) and the worlds shipped in Resources.</summary>
	public const int LevelsPerWorld = 20;
	static readonly string[] s_worlds = { "France", "Egypt", "Europe", "Barcelona", "China" };

	/// <summary>Where level cell i (0-19) of a world sits: four columns, five rows, in view of the main camera.</summary>
	public static Vector3 LevelCellPosition(int i)
	{
		return new Vector3(-1.8f + 1.2f * (i % 4), -3f + 1.5f * (i / 4), 3f * i);
	}

	/// <summary>Board cell size and the board's place under the game scene manager, inside the main camera's view.</summary>
	public const float BoardCellHeight = 0.7f;
	public static readonly Vector3 BoardPosition = new Vector3(0f, -1.5f, 0f);

	/// <summary>The screens: which screen class opens for which UserInterfaceStates value, full screen or pop-up, and
	/// whether it is kept (the level map and the game play screen) or destroyed when it closes.</summary>
	static readonly (UserInterfaceStates state, Type screen, bool full, bool keep)[] s_screens =
	{
		(UserInterfaceStates.LevelMap, typeof(RYLevelMapScreen), true, true),
		(UserInterfaceStates.GameScene, typeof(RYGamePlayScreen), true, true),
		(UserInterfaceStates.TeamSelectionWithGoal, typeof(RYTeamSelectionUserInterface), false, false),
		(UserInterfaceStates.TeamSelectionInGameplay, typeof(RYTeamSelectionInGameplay), false, false),
		(UserInterfaceStates.OutOfMovesPopUp, typeof(RYUIScreenOutOfMoves), false, false),
		(UserInterfaceStates.LevelFail, typeof(RYUIScreenLevelFailed), false, false),
		(UserInterfaceStates.GetMoreLivesPopUp, typeof(RYUIScreenGetMoreLives), false, false),
		(UserInterfaceStates.SpecialEventGetMoreLivesPopUp, typeof(RYUIScreenGetMoreLives), false, false),
		(UserInterfaceStates.EndGamePopUp, typeof(RYPauseScreen), false, false),
		(UserInterfaceStates.NewWorldUnlocked, typeof(RYNewWorldUnlockScreen), true, false),
		(UserInterfaceStates.NewGameAlertScreen, typeof(RYUIScreenNewGameAlert), false, false),
		(UserInterfaceStates.SpecialEventScreen, typeof(RYUIScreenSpecialEvent), true, false),
		(UserInterfaceStates.NextStageIndicatorDialog, typeof(RYUIScreenNextStageIndicator), false, false),
		(UserInterfaceStates.ChefDescriptionScreen, typeof(RYChefDescriptionScreen), false, false),
		(UserInterfaceStates.NewChefOpenScreen, typeof(RYChefDescriptionScreen), false, false),
		(UserInterfaceStates.AutoChefUpgrade, typeof(RYChefDescriptionScreen), false, false),
		(UserInterfaceStates.Settings, typeof(RYUIScreenSettings), false, false),
		(UserInterfaceStates.Language, typeof(RYUIScreenLanguage), false, false),
		(UserInterfaceStates.AboutUsScreen, typeof(RYUIScreenAboutUs), false, false),
		(UserInterfaceStates.ChefJournal, typeof(RYUIJournal), false, false),
		(UserInterfaceStates.DailyLoginScreen, typeof(RYUIScreenDailyLogin), false, false),
		(UserInterfaceStates.Annoucements, typeof(RYUIAnnoucements), false, false),
		(UserInterfaceStates.FBMessageInBox, typeof(RYUIScreenFBInBox), false, false),
		(UserInterfaceStates.FBLoginLevelMap, typeof(RYUIScreenFBLogin), false, false),
		(UserInterfaceStates.FBInviteDialogue, typeof(RYUIScreenInviteDialogue), false, false),
		(UserInterfaceStates.GiftFromUsRewardCredit, typeof(RYUIScreenGiftFromUsRewardCredit), false, false),
		(UserInterfaceStates.AdsDisplayPopUp, typeof(RYAdsDisplayPopUp), false, false),
		(UserInterfaceStates.SubscriptionInfo, typeof(RYUIScreenSubscriptionInfo), false, false),
		(UserInterfaceStates.SubscriptionAllScreen, typeof(RYUIScreenSubscriptionAll), false, false),
		(UserInterfaceStates.SubscriptionTermsAndCondition, typeof(RYUIScreenSubTandC), false, false),
		(UserInterfaceStates.RewardOpenLevelMapScreen, typeof(RYRewardOpenLevelMapScreen), false, false),
		(UserInterfaceStates.RewardLevelMapScreen, typeof(RYRewardOpenLevelMapScreen), false, false),
		(UserInterfaceStates.AchievementUIScreen, typeof(RYAchievementUIScreen), false, false),
		(UserInterfaceStates.ShopGoldbarUIScreen, typeof(RYUIScreenShop), false, false),
		(UserInterfaceStates.ShopStarUIScreen, typeof(RYUIScreenShop), false, false),
		(UserInterfaceStates.InGameBoosterShop, typeof(RYUIScreenInGameBoosterShop), false, false),
		(UserInterfaceStates.SpecialOfferBundle, typeof(RYUIScreenSpecialOfferBundle), false, false),
	};

	/// <summary>The screens' buttons whose handler names another word than the button field (or that the handler's name does
	/// not mark as a button's), by screen.</summary>
	static readonly Dictionary<Type, (string handler, string field)[]> s_buttonLinks = new Dictionary<Type, (string, string)[]>
	{
		[typeof(RYLevelMapScreen)] = new[]
		{
			("OnClickHealthButton", "HeartButton"), ("OnClickAdsButton", "mNativeAdsButton"), ("OnClickSpecialOffersButton", "SpecialOfferButton"),
			("OnProgressButtonClick", "mProgressButton"), ("OnClickExtraLevelButton", "mExtraLevelButton"),
			("OnCLickSubscriptionBtton", "m_subscriptionButton"), ("OnClickSpecialEventIndicatorButton", "mSpecialEventIndicator"), ("OnClickJournalButton", "m_JournalButton"),
		},
		// The daily-login screen's tap targets: the panels the code shows and hides around a claim.
		[typeof(RYUIScreenDailyLogin)] = new[]
		{
			("OnClickAnyWhere", "mOnClickAnywherePanel"), ("OnClickContinue", "mOnClickContinuePanel"), ("OnClickIntroContinue", "mOnClikIntroContinuePanel"),
		},
		// The pause menu's music and sound buttons on the game play screen, and its Upgrade chef button.
		[typeof(RYGamePlayScreen)] = new[] { ("OnClickMusicBtn", "m_pauseBtnMusic"), ("OnClickSoundBtn", "m_pauseBtnSound"), ("OnclickUpgradeChefButton", "m_chefUpgradeButton") },
		// The level-failed screen's Try Again button.
		[typeof(RYUIScreenLevelFailed)] = new[] { ("OnClickTryAgain", "m_buttonTryAgain") },
		// The terms' agree button, greyed until they are scrolled to the end in purchase mode.
		[typeof(RYUIScreenSubTandC)] = new[] { ("OnClickContinue", "m_agreeButton") },
	};

	/// <summary>A scene-wide manager on its own root object.</summary>
	static void Manager(Type type, params string[] prefabFields)
	{
		GameObject go = Create(type.Name, null, type);
		PrefabFields(go.GetComponent(type), prefabFields);
		WireAll(go);
		go.SetActive(true);
	}

	/// <summary>Registers the prefabs the game loads with Resources.Load by path.</summary>
	public static void RegisterPrefabs()
	{
		for (int w = 0; w < s_worlds.Length; w++)
			Engine.RegisterPrefab("LevelMapModels/" + s_worlds[w] + "_Level_Map", World(s_worlds[w]));
		PrefabAt("LevelMapModels/Highlight", null);
		PrefabAt("LevelMapModels/PicPrefeb", null, typeof(RYLeveMapFBPic), typeof(BoxCollider2D));
		PrefabAt("LevelMapModels/MedalParent", null, typeof(RYLevelMapMedals));
		// The gift box takes presses on itself, above its level's centre, which stays the level's.
		PrefabAt("LevelMapModels/GiftBox", g => g.GetComponent<BoxCollider2D>().size = new Vector2(1f, 0.5f), typeof(RYGiftController), typeof(BoxCollider2D));
		PrefabAt("LevelMapModels/EndClouds", null);
		PrefabAt("LevelMapModels/PayGatePrefab", null);
		PrefabAt("GridItems/pIngredientBottle", null, typeof(RYIngredientBottle));
		PrefabAt("Effects/LevelFinishEffect", null);
		PrefabAt("Effects/RecipeFinishEffect", null);
		Engine.RegisterAsset("ScriptableObjects/ApplianceDetails", ApplianceDetails);
		foreach (string chef in s_chefs)
			Engine.RegisterAsset(chef + "_SkeletonData.asset", () => ChefSkeleton(chef));
		// The special event's bundle: its icons and its level map, one cell per level of a stage.
		foreach (string icon in new[] { "level_map_icon", "level_name_panel", "info_icon" })
			Engine.RegisterAsset(icon, () => new Texture2D(2, 2) { name = icon });
		PrefabAt("LevelMap", map =>
		{
			for (int i = 0; i < LevelsPerWorld; i++)
				WireAll(Child(map, "EventLevel_" + (i + 1), typeof(RectTransform), typeof(Image), typeof(Button), typeof(RYSpecialEventLevelCell)));
		}, typeof(RySpecialEventLevelMap));
	}

	/// <summary>The chefs' skeletons in the chef bundles (RYSpineAnimationController.GetChefSpineAnimationAsset).</summary>
	static readonly string[] s_chefs = { "leo", "bob", "lily", "pops", "amy", "khufu", "cowboy", "tap_dancer", "grandma", "ballet_girl", "pirate",
		"viking", "jake", "painter", "clown", "hula", "kung_fu_master", "magician", "ninja", "rockstar", "sumowrestler", "witch", "monk", "footballer",
		"thaikhon", "zombie" };

	/// <summary>Placeholder art for a chef's skeleton: its idle and its cooking, which outlasts the chef's 1.5 s walk from its
	/// ring to the centre of the chef screen.</summary>
	static UnityEngine.Object ChefSkeleton(string chef)
	{
		Spine.Unity.SkeletonDataAsset asset = ScriptableObject.CreateInstance<Spine.Unity.SkeletonDataAsset>();
		asset.name = chef + "_SkeletonData";
		asset.GetSkeletonData(true).FindAnimation("idle");
		asset.GetSkeletonData(true).FindAnimation("cooking").Duration = 2f;
		return asset;
	}

	/// <summary>How many appliance and item slots the appliance art holds (ids in appliance_details index into them).</summary>
	const int ApplianceSlots = 64;

	/// <summary>The appliance art: sprites for each appliance base, top and centre id, and each item's sprite, animation and
	/// place (the transforms of a prefab).</summary>
	static UnityEngine.Object ApplianceDetails()
	{
		RYEnvtScriptableHolder holder = ScriptableObject.CreateInstance<RYEnvtScriptableHolder>();
		holder.name = "ApplianceDetails";
		GameObject items = PrefabAt("ScriptableObjects/ApplianceItems", p =>
		{
			for (int i = 0; i < ApplianceSlots; i++)
				Child(p, "Item_" + (i + 1)).transform.localPosition = new Vector3(0.5f + 0.2f * (i % 3), 0.3f, 0f);
		});
		Func<string, Sprite[]> sprites = n => Enumerable.Range(0, ApplianceSlots).Select(i => Resources.Load<Sprite>("Appliances/" + n + "_" + i)).ToArray();
		holder.m_ItemPossition = Enumerable.Range(0, ApplianceSlots).Select(i => items.transform.GetChild(i)).ToArray();
		holder.m_Appliances_top_Sprite = sprites("top");
		holder.m_Appliances_center_Sprite = sprites("center");
		holder.m_Appliances_base_Sprite = sprites("base");
		holder.m_Items_Sprite = sprites("item");
		holder.m_ItemAnimationController = Enumerable.Range(0, ApplianceSlots).Select(i => Resources.Load<RuntimeAnimatorController>("Appliances/item_" + i)).ToArray();
		return holder;
	}

	/// <summary>The kitchen set patterns of the kitchen set prefabs bundle, by the pattern ids of the kitchen set config:
	/// a SetManager with one stand per cell of a 6 x 6 block of the 32-unit environment grid, each with its tint.</summary>
	static void KitchenPatterns()
	{
		foreach (object set in RYConfigManager.SharedInstance().KITCHEN_SET.Values)
			foreach (object pattern in ((set as IDictionary)?["kitchen_set"] as IEnumerable) ?? new object[0])
				if ((pattern as IDictionary)?["pattern_id"] is string id)
					Engine.RegisterPrefab(id, () =>
					{
						GameObject go = new GameObject(id, typeof(SetManager));
						SetManager manager = go.GetComponent<SetManager>();
						manager.kitchensets = Enumerable.Range(0, 36).Select(i => Child(go, "Stand_" + i).transform).ToArray();
						for (int i = 0; i < manager.kitchensets.Length; i++)
							manager.kitchensets[i].localPosition = new Vector3(32f * (i % 6), 0f, 32f * (i / 6));
						manager.colorList = Enumerable.Repeat(Color.white, manager.kitchensets.Length).ToArray();
						return go;
					});
	}

	/// <summary>A world of the level map: its level cells (sprite, collider for taps, RYLevelController) and their number texts.</summary>
	static Func<GameObject> World(string city)
	{
		return () =>
		{
			GameObject world = new GameObject(city + "_Level_Map", typeof(RYChunkController));
			GameObject canvas = Child(world, "Canvas", typeof(RectTransform));
			var cells = new RYLevelController[LevelsPerWorld];
			var texts = new TMPro.TextMeshProUGUI[LevelsPerWorld];
			for (int i = 0; i < LevelsPerWorld; i++)
			{
				GameObject cell = Child(world, "Level_" + (i + 1), typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(RYLevelController));
				cell.transform.localPosition = LevelCellPosition(i);
				cells[i] = cell.GetComponent<RYLevelController>();
				texts[i] = Child(canvas, "LevelText_" + (i + 1), typeof(RectTransform), typeof(TMPro.TextMeshProUGUI)).GetComponent<TMPro.TextMeshProUGUI>();
				texts[i].gameObject.SetActive(false);
			}
			RYChunkController chunk = world.GetComponent<RYChunkController>();
			Set(chunk, "m_levelCells", cells);
			Set(chunk, "m_levelTexts", texts);
			Set(chunk, "m_parentCanvas", canvas.transform);
			return world;
		};
	}

	/// <summary>One screen: the screen component (with the CanvasGroup it requires) on a RectTransform, wired, with its
	/// state, type and whether it is destroyed on close. A kept screen is an inactive object of the scene under root,
	/// the others are prefabs.</summary>
	static RYUserInterface Screen(Transform root, UserInterfaceStates state, Type t, bool full, bool keep)
	{
		Action<GameObject> build = p =>
		{
			if (t == typeof(RYLevelMapScreen))
			{
				GameObject chunks = Child(p, "ChunkManager", typeof(RYChunkManager));
				chunks.GetComponent<RYChunkManager>().totalTintColors = Enumerable.Repeat(Color.white, 23).ToArray();
				WireAll(chunks);
			}
			RYUserInterface ui = (RYUserInterface)p.GetComponent(t);
			HandlerButtons(ui, p, s_buttonLinks.GetValueOrDefault(t, new (string, string)[0]));
			if (ui is RYUIScreenLevelFailed || ui is RYUIScreenFBLogin)
			{
				// The level-failed and sign-in screens' close is their own (OnBackButtonClick): it ends the level, or hands
				// the level map's start-up checks on.
				Button close = p.transform.Find("OnCloseButtonClick").GetComponent<Button>();
				close.onClick.RemoveAllListeners();
				close.onClick.AddListener(ui.OnBackButtonClick);
			}
			if (ui is RYUIScreenFBLogin)
			{
				GameObject connect = Child(p, "m_connectObj", typeof(RectTransform), typeof(Image));
				Set(ui, "m_connectObj", connect);
				ArgumentButton(connect, ui, "OnClickFBConnect", 0);
			}
			if (ui is RYUIScreenFBInBox)
				PrefabFields(ui, "m_cellPrefab");
			if (ui is RYUIScreenSubTandC)
				Set(ui, "m_scroolbar", ScrollDrag.Add(Child(p, "m_scroolbar", typeof(RectTransform), typeof(Scrollbar)), ui, "OnScrollingStarted", "OnScrollValueChanges"));
			if (ui is RYUIScreenDailyLogin)
			{
				Set(ui, "mCellPrefab", Prefab("mCellPrefab", typeof(RYDailyLoginCell)));
				Set(ui, "mGiantCellPrefab", Prefab("mGiantCellPrefab", typeof(RYDailyLoginCell)));
				foreach (var link in s_buttonLinks[t])
					((GameObject)Field(ui, link.field).GetValue(ui)).SetActive(false);
			}
			if (ui is RYAchievementUIScreen)
				Set(ui, "m_achievementCellPrefab", PrefabAt("__scene/RYAchievementCell", c => HandlerButtons(c.GetComponent<RYAchievementCell>(), c), typeof(RectTransform), typeof(RYAchievementCell), typeof(PlaceNamedButtons)).GetComponent<RYAchievementCell>());
			if (ui is RYChefDescriptionScreen chefScreen)
			{
				Rings(p, ui);
				ChefUpgrade(p, chefScreen);
			}
			if (ui is RYGamePlayScreen play)
			{
				Set(play, "mBoosterTrayImage", Child(p, "mBoosterTrayImage", typeof(RectTransform), typeof(Image)));
				// The Upgrade chef button's text is on the button.
				Set(play, "m_chefUpgradeButtonText", Child((GameObject)Field(play, "m_chefUpgradeButton").GetValue(play), "m_chefUpgradeButtonText", typeof(RectTransform), typeof(TMPro.TextMeshProUGUI)).GetComponent<TMPro.TextMeshProUGUI>());
				Slots(play, 3, "textObjective_Count", "objGoals", "objGoalsBorder", "objGoalsBase", "BaseGoals", "CompleateImg");
				Set(play, "pBoosterpanel", Prefab("pBoosterpanel", typeof(SpriteRenderer)));
				PrefabFields(play, "pBoosterUsageWhitePanel");
				BoosterTray(p, play);
			}
			Set(ui, "mUserIntefaceState", state);
			Set(ui, "mUserInterfaceType", full ? UserInterfaceType.CompleteUI : UserInterfaceType.BackgroundVisiblePopUp);
			Set(ui, "mShouldDestroyOnClose", !keep);
		};
		GameObject go = keep ? Create(t.Name, root, typeof(RectTransform), t) : PrefabAt("__scene/" + state + "/" + t.Name, build, typeof(RectTransform), t);
		if (keep)
		{
			build(go);
			WireAll(go);
		}
		return (RYUserInterface)go.GetComponent(t);
	}

	/// <summary>The in-game booster tray: a ScrollView whose pool is one RYInGameUI per in-game booster (picker, colour
	/// bomb, swapper, magic wand), each with its visual (CanvasGroup) and icon as first children. The game gives the
	/// places of the pool the unlocked boosters in turn (RYGamePlayScreen.InitializeBoosters), so they are named by place.</summary>
	static void BoosterTray(GameObject screen, RYGamePlayScreen play)
	{
		GameObject tray = Child(screen, "m_scrollView", typeof(RectTransform), typeof(FancyScrollView.ScrollPositionController), typeof(ScrollView));
		InGameUIDisplay[] boosters = { InGameUIDisplay.ePicker, InGameUIDisplay.eColorBomb, InGameUIDisplay.eSwapper, InGameUIDisplay.eMagicWand };
		for (int i = 0; i < boosters.Length; i++)
		{
			GameObject cell = Child(tray, "InGameBooster_" + i, typeof(RectTransform), typeof(RYInGameUI));
			Child(Child(cell, "Visual", typeof(RectTransform), typeof(CanvasGroup)), "Icon", typeof(RectTransform), typeof(Image));
			RYInGameUI ui = cell.GetComponent<RYInGameUI>();
			ui.m_currentInGameType = boosters[i];
			((Button)Add(cell, typeof(Button))).onClick.AddListener(ui.OnBooster_PickerClicked);
			WireAll(cell);
		}
		play.m_scrollView = tray.GetComponent<ScrollView>();
		play.m_scrollController = tray.GetComponent<FancyScrollView.ScrollPositionController>();
		Set(play.m_scrollView, "scrollPositionController", play.m_scrollController);
		WireAll(tray);
	}

	/// <summary>The chef rings of the chef screen sit three levels below it (RYRingController looks the screen up as its
	/// parent's parent's parent): screen / view / content / ring, each ring with its special tag's shine two levels down.</summary>
	static void Rings(GameObject screen, RYUserInterface ui)
	{
		GameObject content = Child(Child(screen, "RingsView", typeof(RectTransform)), "Content", typeof(RectTransform));
		var rings = new RYRingController[DefaultArrayLength];
		for (int i = 0; i < rings.Length; i++)
		{
			GameObject ring = Child(content, "Ring_" + i, typeof(RectTransform), typeof(RYRingController));
			GameObject tag = Child(ring, "m_SpecialTagObj", typeof(RectTransform));
			Child(Child(tag, "Shine", typeof(RectTransform)), "ShineImage", typeof(RectTransform), typeof(Image));
			rings[i] = ring.GetComponent<RYRingController>();
			((Button)Add(ring, typeof(Button))).onClick.AddListener(rings[i].OnClickedChefSelectButton);
			Set(rings[i], "m_SpecialTagObj", tag);
			// The chef leaves its ring, which hides itself while the chef moves on: the chef is the ring's sibling.
			Set(rings[i], "m_ChefSpineObj", Child(content, "ChefSpine_" + i, typeof(RectTransform), typeof(Spine.Unity.SkeletonGraphic), typeof(RYChefUI)));
			Set(rings[i], "m_NameBar", Child(ring, "m_NameBar", typeof(RectTransform), typeof(Image)));
			Set(rings[i], "m_SpecialTagText", Child(tag, "m_SpecialTagText", typeof(RectTransform), typeof(TMPro.TextMeshProUGUI), typeof(RYTMPCurvedText)).GetComponent<TMPro.TextMeshProUGUI>());
			WireAll(ring);
		}
		Set(ui, "m_rings", rings);
	}

	/// <summary>The chef upgrade view of the chef screen: its score panels are images, its upgrade button has an animator;
	/// its upgrade, chef box and info buttons.</summary>
	static void ChefUpgrade(GameObject screen, RYChefDescriptionScreen chefScreen)
	{
		GameObject view = Child(screen, "mChefUpgradeUI", typeof(RectTransform), typeof(RYChefUpgradeUI));
		RYChefUpgradeUI upgrade = view.GetComponent<RYChefUpgradeUI>();
		foreach (string panel in new[] { "mScorePanelBig", "mScorePanelSmall" })
			Set(upgrade, panel, Child(view, panel, typeof(RectTransform), typeof(Image)));
		WireAll(view);
		// The meter's evolve levels and each one's upgrade steps are numbered from 1, as the chef's levels they stand for.
		EvolveLevel[] levels = (EvolveLevel[])Field(upgrade, "mChefEvolveLevels").GetValue(upgrade);
		for (int i = 0; i < levels.Length; i++)
		{
			levels[i].mEvolveLevel = i + 1;
			for (int j = 0; j < levels[i].mUpgradeLevel.Length; j++)
				levels[i].mUpgradeLevel[j].mUpgradeLevel = j + 1;
		}
		Add(upgrade.GetUpgradeButton().gameObject, typeof(Animator));
		upgrade.GetUpgradeButton().onClick.AddListener(upgrade.OnClickUpgradeButtonClick);
		upgrade.GetChefBoxButton().onClick.AddListener(upgrade.OnClickChefBoxButton);
		((Button)Add(Child(view, "InfoButton", typeof(RectTransform)), typeof(Button))).onClick.AddListener(upgrade.OnInfoButtonClicked);
		chefScreen.mChefUpgradeUI = upgrade;
	}

	/// <summary>The scene: cameras, touch input, the scene-wide managers, the game scene manager with the board, and
	/// the UI root that opens the level map at start.</summary>
	public static void Build()
	{
		List<GameObject> kept = Engine.LiveObjects.ToList();
		RegisterPrefabs();
		KitchenPatterns();

		GameObject camera = Create("Main Camera", null, typeof(Camera));
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0f, 0f, -10f);
		camera.SetActive(true);
		// The player's picture waits at the envt camera's corner anchor: beside the level the camera looks at, between its neighbours.
		Root("EnvtCamera", typeof(Camera), typeof(RYEnvtCamController)).transform.Find("mPicObjAnchor").localPosition = new Vector3(0.6f, 0.75f, 0f);
		Root("UserTouch", typeof(RYUserTouch));
		new GameObject("Player").tag = "Player";
		Manager(typeof(RYCellDisplayManager), "m_RayEffect");
		Manager(typeof(RYEnergyController));
		Manager(typeof(RYLevelMapDataManager));
		Manager(typeof(Almevia.SpineController.RYSpineAnimationController), "mSpineChefModel", "mSpineRecipeModel", "mSpineGoalRecipe");

		RYGameSceneManager manager = BuildGameSceneManager();
		Set(manager, "mGamePlayScreen", BuildUserInterface());
		foreach (GameObject root in Engine.LiveObjects.Where(g => g.transform.parent == null).Except(kept).ToList())
		{
			BackReferences(root);
			Fill(root);
			Companions(root);
		}
	}

	static RYGameSceneManager BuildGameSceneManager()
	{
		GameObject go = Create("RYGameSceneManager", null, typeof(RYGameSceneManager));
		go.tag = "GameSceneManager";
		RYGameSceneManager manager = go.GetComponent<RYGameSceneManager>();

		GameObject board = Create("mGridManager", go.transform, typeof(RYGridManager));
		RYGridManager grid = board.GetComponent<RYGridManager>();
		grid.m_baseHeight = BoardCellHeight;
		Set(grid, "m_gridLocalPosition", BoardPosition);
		grid.p_cell = Prefab("p_cell", typeof(RYCell));
		grid.p_gridTile = Prefab("p_gridTile", typeof(SpriteRenderer));
		Set(grid, "p_colorCandy", Prefab("p_colorCandy", typeof(SpriteRenderer)));
		Wire(grid, board, 1);
		Unwire(grid, "m_currentGrid", "m_currentGridParent", "m_currentGridBackground", "magicalHatSelectedCells");
		Set(grid.mLargeBlockerObjectManager, "pLargeBlockerPrefab", Prefab("pLargeBlockerPrefab", typeof(RYLargeBlocker)));
		manager.mGridManager = grid;
		board.SetActive(true);

		GameObject envt = Create("mEnvtSystem", go.transform, typeof(RYEnvtSystem));
		RYEnvtSystem system = envt.GetComponent<RYEnvtSystem>();
		system.m_KitchenSet = Prefab("m_KitchenSet", typeof(RYKitchenSetManager));
		system.goalBarPrefeb = Prefab("goalBarPrefeb", typeof(RYGoalBarController));
		Set(system, "envtScriptableHolder", Resources.Load("ScriptableObjects/ApplianceDetails"));
		Wire(system, envt, 1);
		manager.mEnvtSystem = system;
		envt.SetActive(true);

		Wire(manager, go, 0);
		Unwire(manager, "mChefController", "mRecipeController", "mGamePlayScreen", "mPooledObjectsForConnection");
		go.SetActive(true);
		return manager;
	}

	/// <summary>The tutorial layer: its chef stands in a chef holder, on the holder's base, as the board's chefs do; a tap
	/// on its dialogue is the tap on the step's prompt.</summary>
	static void TutorialLayer(RYTutorialInterface tutorials)
	{
		RYChefHolder holder = Child(tutorials.gameObject, "ChefHolder", typeof(RYChefHolder)).GetComponent<RYChefHolder>();
		holder.mChefModel = tutorials.mChefModel;
		tutorials.mChefModel.transform.SetParent(holder.transform, false);
		WireAll(holder.gameObject);
		GameObject dialogue = (GameObject)Field(tutorials, "m_dialogue").GetValue(tutorials);
		((Button)Add(dialogue, typeof(Button))).onClick.AddListener(tutorials.OnClickTutorialPrompt);
	}

	/// <summary>The shared dialogue's buttons, each in its own panel under the panel's main object: its close (OnCloseButtonClick
	/// takes an argument, so it is linked here); its Continue (m_continueButton), or else an OK button that holds its OK text,
	/// for OnOKButtonClick, as is the collect button of a Continue panel's reward; the quit panel's OK text (Play on) is on its
	/// close, beside End game (OnEndGameClick); the no-network panel's Retry is OnNetworkRetryClicked.</summary>
	static void DialogueButtons(RYSimpleDialogue dialogue)
	{
		Func<object, string, object> part = (o, name) => o?.GetType().GetField(name)?.GetValue(o);
		Action<object, string, Component, UnityEngine.Events.UnityAction> textButton = (group, handler, text, action) =>
		{
			if (text == null)
				return;
			Button button = Child((GameObject)part(group, "mMainObject"), handler, typeof(RectTransform), typeof(Image), typeof(Button)).GetComponent<Button>();
			button.onClick.AddListener(action);
			text.transform.SetParent(button.transform, false);
		};
		foreach (object panel in dialogue.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
			.Select(f => f.GetValue(dialogue)).Where(v => part(v, "mMainObject") != null && v.GetType().IsNested))
		{
			Button close = (Button)part(panel, "mCloseButton"), next = (Button)part(panel, "m_continueButton");
			close?.onClick.AddListener(() => dialogue.OnCloseButtonClick(false));
			Component ok = (Component)part(panel, "mOkButtonText");
			if (next != null)
			{
				next.onClick.AddListener(dialogue.OnOKButtonClick);
				ok.transform.SetParent(next.transform, false);
				object rewards = part(panel, "mRewardsDeatils");
				textButton(rewards, "OnOKButtonClick", (Component)part(rewards, "mRewardTextinGreen"), dialogue.OnOKButtonClick);
			}
			else if (part(panel, "mEndGameText") is Component endGame)
			{
				ok.transform.SetParent(close.transform, false);
				textButton(panel, "OnEndGameClick", endGame, dialogue.OnEndGameClick);
			}
			else
				textButton(panel, "OnOKButtonClick", ok, dialogue.OnOKButtonClick);
			textButton(panel, "OnNetworkRetryClicked", (Component)part(panel, "mRetry"), dialogue.OnNetworkRetryClicked);
		}
	}

	/// <summary>The UI root with its screens; returns the game play screen.</summary>
	static RYGamePlayScreen BuildUserInterface()
	{
		GameObject go = Create("UI", null, typeof(RectTransform), typeof(RYUserInterfaceManager));
		RYUserInterfaceManager manager = go.GetComponent<RYUserInterfaceManager>();
		GameObject screens = Create("Screens", go.transform, typeof(RectTransform));
		screens.SetActive(true);
		RYUserInterface[] list = s_screens.Select(s => Screen(screens.transform, s.state, s.screen, s.full, s.keep)).ToArray();
		Set(manager, "mUserInterfacePrefabs", list);
		Set(manager, "mUserInterfaceRoot", screens.transform);
		Set(manager, "mStartUserInterface", UserInterfaceStates.LevelMap);
		Wire(manager, go, 0);
		RYSimpleDialogue dialogue = manager.mSimpleDialogue;
		DialogueButtons(dialogue);
		// The slide-in panel's object runs its slide (RYSimpleDialogue takes it with GetComponent).
		object slideDialogue = Field(dialogue, "SlideDialogue").GetValue(dialogue);
		GameObject slide = (GameObject)Field(slideDialogue, "mMainObject").GetValue(slideDialogue);
		Wire(Add(slide, typeof(RYSlidingAnimationWithBob)), slide, 1);
		TutorialLayer(manager.mTutorials);
		// Closed until the game opens them: the dialogue, the tutorial layer, the progress editor and the pop-up background.
		foreach (string field in new[] { "mSimpleDialogue", "mTutorials", "mProgressEditUI", "mPopUpBackground" })
			((Component)Field(manager, field).GetValue(manager)).gameObject.SetActive(false);
		go.SetActive(true);
		return list.OfType<RYGamePlayScreen>().Single();
	}
}
