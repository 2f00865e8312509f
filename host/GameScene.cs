// The game scene (RYGameScene1) as the engine would load it, and the prefabs the game loads from Resources by
// path: the cameras, the game scene manager with its board, the UI root with RYUserInterfaceManager and one
// prefab per screen, and the level map's worlds. Game classes are looked up by name, so that the start still
// builds while a class of the game is left out of the build.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class GameScene
{
	static readonly Assembly s_game = typeof(RYFirstSceneManager).Assembly;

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
	static readonly (string state, string screen, bool full, bool keep)[] s_screens =
	{
		("LevelMap", "RYLevelMapScreen", true, true),
		("GameScene", "RYGamePlayScreen", true, true),
		("TeamSelectionWithGoal", "RYTeamSelectionUserInterface", false, false),
		("OutOfMovesPopUp", "RYUIScreenOutOfMoves", false, false),
		("LevelFail", "RYUIScreenLevelFailed", false, false),
		("EndGamePopUp", "RYPauseScreen", false, false),
		("NewWorldUnlocked", "RYNewWorldUnlockScreen", true, false),
		("SpecialEventScreen", "RYUIScreenSpecialEvent", true, false),
		("ChefDescriptionScreen", "RYChefDescriptionScreen", false, false),
		("NewChefOpenScreen", "RYSubscriptionChefBonus", false, false),
		("Settings", "RYUIScreenSettings", false, false),
		("Language", "RYUIScreenLanguage", false, false),
		("ChefJournal", "RYUIJournal", false, false),
		("DailyLoginScreen", "RYUIScreenDailyLogin", false, false),
		("Annoucements", "RYUIAnnoucements", false, false),
		("FBMessageInBox", "RYUIScreenFBInBox", false, false),
		("FBLoginLevelMap", "RYUIScreenFBLogin", false, false),
		("FBInviteDialogue", "RYUIScreenInviteDialogue", false, false),
		("GiftFromUsRewardCredit", "RYUIScreenGiftFromUsRewardCredit", false, false),
		("AdsDisplayPopUp", "RYAdsDisplayPopUp", false, false),
		("SubscriptionInfo", "RYUIScreenSubscriptionInfo", false, false),
		("SubscriptionAllScreen", "RYUIScreenSubTandC", false, false),
	};

	static Type G(string name)
	{
		return s_game.GetType(name);
	}

	static Type[] Types(params string[] names)
	{
		return names.Select(G).Where(t => t != null).ToArray();
	}

	static Component C(GameObject go, string type)
	{
		Type t = G(type);
		return t == null ? null : go.GetComponent(t);
	}

	const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

	/// <summary>The field of target's class or its bases.</summary>
	static FieldInfo Field(Component target, string field)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
			if (t.GetField(field, Declared) is FieldInfo f)
				return f;
		throw new MissingFieldException(target.GetType().Name, field);
	}

	/// <summary>The fields of c declared by the game's classes (c's class and its game base classes).</summary>
	static IEnumerable<FieldInfo> GameFields(Component c)
	{
		for (Type t = c.GetType(); t != null && t.Assembly == s_game; t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(Declared))
				yield return f;
	}

	static bool Serialized(FieldInfo f)
	{
		return f.IsPublic || f.IsDefined(typeof(SerializeField));
	}

	static IEnumerable<Component> GameComponents(GameObject root)
	{
		return root.GetComponentsInChildren<Component>(true).Where(c => c.GetType().Assembly == s_game).ToList();
	}

	/// <summary>Sets a field when the component exists; a string given for an enum field names the enum value.</summary>
	static void Set(Component target, string field, object value)
	{
		if (target == null)
			return;
		FieldInfo f = Field(target, field);
		f.SetValue(target, value is string s && f.FieldType.IsEnum ? Enum.Parse(f.FieldType, s) : value);
	}

	static void Wire(GameObject go)
	{
		foreach (Component c in go.GetComponents<Component>())
			SceneBuilder.Wire(c, go, 0);
	}

	/// <summary>Fields the game fills itself at run time hold nothing in the scene: undoes what wiring put there.</summary>
	static void Unwire(Component target, params string[] fields)
	{
		if (target == null)
			return;
		foreach (string field in fields)
		{
			object cur = Field(target, field).GetValue(target);
			foreach (object o in cur is IEnumerable e && !(cur is Component) ? e.Cast<object>() : new[] { cur })
			{
				GameObject go = o is Component c && c != null ? c.gameObject : o as GameObject;
				if (go != null && go != target.gameObject)
					UnityEngine.Object.DestroyImmediate(go);
			}
			SceneBuilder.Set(target, field, null);
		}
	}

	/// <summary>The buttons the inspector would have linked to the handlers of target (public, no arguments, named
	/// On…Click/Button/Btn/Tap): one Button per handler, named after it, under parent. A listener bound to a prefab's
	/// component moves to the clone's component when the prefab is instantiated.</summary>
	public static void HandlerButtons(Component target, GameObject parent)
	{
		if (target == null)
			return;
		foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
		{
			string n = m.Name;
			if (m.ReturnType != typeof(void) || m.GetParameters().Length > 0 || m.DeclaringType.Assembly != s_game || !n.StartsWith("On", StringComparison.OrdinalIgnoreCase)
				|| !new[] { "Click", "Button", "Btn", "Tap" }.Any(w => n.Contains(w)) || parent.transform.Find(n) != null)
				continue;
			// A Button field named in the handler's name (SettingButton for OnClickSettingButton) is that handler's button.
			FieldInfo field = GameFields(target).FirstOrDefault(f => f.FieldType == typeof(Button) && Serialized(f) && f.Name.TrimStart('m', '_').Length >= 4
				&& n.IndexOf(f.Name.TrimStart('m', '_'), StringComparison.OrdinalIgnoreCase) >= 0);
			Button button = field?.GetValue(target) as Button;
			if (button == null)
			{
				button = Child(parent, field?.Name ?? n, typeof(RectTransform), typeof(Image), typeof(Button)).GetComponent<Button>();
				field?.SetValue(target, button);
			}
			button.onClick.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, m));
		}
	}

	/// <summary>Gives a serialized array of objects n empty slots, for Fill to fill (what the inspector shows as its size).</summary>
	static void Slots(Component target, int n, params string[] fields)
	{
		foreach (string field in fields)
			Set(target, field, Array.CreateInstance(Field(target, field).FieldType.GetElementType(), n));
	}

	/// <summary>Fills the empty slots of serialized arrays of objects (sized in the class or by Slots) with new children,
	/// in every game component under root, as wiring does for arrays that hold nothing.</summary>
	static void Fill(GameObject root)
	{
		foreach (Component c in GameComponents(root))
			foreach (FieldInfo f in GameFields(c))
				{
					Type e = f.FieldType.IsArray ? f.FieldType.GetElementType() : null;
					if (e == null || !typeof(UnityEngine.Object).IsAssignableFrom(e) || e.IsAbstract || !Serialized(f) || !(f.GetValue(c) is Array a))
						continue;
					for (int i = 0; i < a.Length; i++)
					{
						if (a.GetValue(i) is UnityEngine.Object o && o)
							continue;
						if (e != typeof(GameObject) && !typeof(Component).IsAssignableFrom(e))
						{
							a.SetValue(Resources.Load(f.Name + "_" + i, e), i);
							continue;
						}
						GameObject go = Child(c.gameObject, f.Name + "_" + i, e == typeof(Transform) || e == typeof(GameObject) ? Type.EmptyTypes : new[] { e });
						a.SetValue(e == typeof(GameObject) ? go : (object)go.GetComponent(e), i);
						Wire(go);
					}
				}
	}

	/// <summary>A field of a game class that one of the object's ancestors has is a link up to that ancestor (the chef
	/// upgrade view's description screen is the screen it is in), not a new object: wiring made one, undo it.</summary>
	static void BackReferences(GameObject root)
	{
		foreach (Component c in GameComponents(root))
			foreach (FieldInfo f in GameFields(c))
				{
					if (!c || f.FieldType.Assembly != s_game || !(f.GetValue(c) is Component v) || !v || v.transform.parent != c.transform || v.name != f.Name)
						continue;
					Component up = null;
					for (Transform t = c.transform; t != null && up == null; t = t.parent)
						up = t.GetComponent(f.FieldType);
					if (up != null)
					{
						f.SetValue(c, up);
						UnityEngine.Object.DestroyImmediate(v.gameObject);
					}
				}
	}

	/// <summary>Components that game classes take from their own object (GetComponent on themselves), by game base class.</summary>
	static readonly (string owner, Type companion)[] s_companions =
	{
		("RYSpineAnimationModel", typeof(Spine.Unity.SkeletonAnimation)),
		("RYHintBobController", typeof(Spine.Unity.SkeletonAnimation)),
		("RYIngredientPieceNew", typeof(Spine.Unity.SkeletonAnimation)),
		("RYSpineAnimationUIModel", typeof(Spine.Unity.SkeletonGraphic)),
		("RYSpineUIAnimationModel", typeof(Spine.Unity.SkeletonGraphic)),
		("RYContextGoalSpine", typeof(Spine.Unity.SkeletonGraphic)),
		("RYJournalSpine", typeof(Spine.Unity.SkeletonGraphic)),
		("cellSpinAnimationModel", typeof(MeshRenderer)),
		("RYChefAnimation", typeof(MeshRenderer)),
		("RYMoveWater", typeof(MeshRenderer)),
		("RYTMPCurvedText", typeof(TMPro.TextMeshProUGUI)),
		("SkillCardStars", typeof(Image)),
		("RYChefUpgradeUI", typeof(RectTransform)),
		("RYScoreAnimation", typeof(RectTransform)),
		("RYAchievementPanel", typeof(RectTransform)),
		("RYDailyLoginCell", typeof(RectTransform)),
	};

	/// <summary>Adds to every object under root (active or not) the components its game classes take from their own object,
	/// and gives each Spine component its data asset; then does the same in the prefabs the game components reference.</summary>
	public static void Companions(GameObject root)
	{
		Companions(root, new HashSet<GameObject>());
	}

	static void Companions(GameObject root, HashSet<GameObject> seen)
	{
		while (root.transform.parent != null)
			root = root.transform.parent.gameObject;
		if (!seen.Add(root))
			return;
		foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
		{
			foreach (var (owner, companion) in s_companions)
				if (G(owner) is Type o && t.GetComponent(o) != null && t.GetComponent(companion) == null)
					t.gameObject.AddComponent(companion);
			// A Spine component always has its skeleton data asset (blank art, named after the object).
			Spine.Unity.SkeletonDataAsset data = Resources.Load<Spine.Unity.SkeletonDataAsset>(t.name + "_SkeletonData");
			foreach (Spine.Unity.SkeletonRenderer r in t.GetComponents<Spine.Unity.SkeletonRenderer>().Where(r => r.skeletonDataAsset == null))
				r.skeletonDataAsset = data;
			foreach (Spine.Unity.SkeletonGraphic g in t.GetComponents<Spine.Unity.SkeletonGraphic>().Where(g => g.skeletonDataAsset == null))
				g.skeletonDataAsset = data;
			foreach (Component c in t.GetComponents<Component>().Where(c => c.GetType().Assembly == s_game))
				foreach (FieldInfo f in GameFields(c))
				{
					object v = f.GetValue(c);
					foreach (object o in v is IEnumerable e && !(v is Component) && !(v is string) ? e.Cast<object>() : new[] { v })
					{
						GameObject go = o is Component oc && oc ? oc.gameObject : o as GameObject;
						if (go)
							Companions(go, seen);
					}
				}
		}
	}

	/// <summary>Fields that hold a prefab the code instantiates (named without "prefab", so wiring would not make one).</summary>
	static void PrefabFields(Component target, params string[] fields)
	{
		if (target == null)
			return;
		foreach (string field in fields)
		{
			Type t = Field(target, field).FieldType;
			GameObject asset = t == typeof(GameObject) ? SceneBuilder.Prefab(field) : SceneBuilder.Prefab(field, t);
			SceneBuilder.Set(target, field, t == typeof(GameObject) ? asset : (object)asset.GetComponent(t));
		}
	}

	/// <summary>A GameObject field holding a prefab with the given components.</summary>
	static void PrefabField(Component target, string field, params string[] components)
	{
		if (target != null)
			SceneBuilder.Set(target, field, SceneBuilder.Prefab(field, Types(components)));
	}

	/// <summary>A scene-wide manager on its own root object.</summary>
	static void Manager(string type, params string[] prefabFields)
	{
		GameObject go = SceneBuilder.Create(type.Split('.').Last(), null, Types(type));
		PrefabFields(C(go, type), prefabFields);
		Wire(go);
		go.SetActive(true);
	}

	/// <summary>A prefab registered at path: build adds what the code looks up, then the rest is wired.</summary>
	static GameObject Prefab(string path, Action<GameObject> build, params Type[] components)
	{
		Engine.RegisterPrefab(path, () =>
		{
			GameObject go = new GameObject(path.Split('/').Last(), components);
			build?.Invoke(go);
			Wire(go);
			BackReferences(go);
			Fill(go);
			Companions(go);
			return go;
		});
		return (GameObject)Resources.Load(path);
	}

	static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	/// <summary>Registers the prefabs the game loads with Resources.Load by path.</summary>
	public static void RegisterPrefabs()
	{
		for (int w = 0; w < s_worlds.Length; w++)
			Engine.RegisterPrefab("LevelMapModels/" + s_worlds[w] + "_Level_Map", World(s_worlds[w]));
		Prefab("LevelMapModels/Highlight", null);
		Prefab("LevelMapModels/PicPrefeb", null, Types("RYLeveMapFBPic"));
		Prefab("LevelMapModels/MedalParent", null, Types("RYLevelMapMedals"));
		Prefab("LevelMapModels/GiftBox", null, Types("RYGiftController"));
		Prefab("LevelMapModels/EndClouds", null);
		Prefab("LevelMapModels/PayGatePrefab", null);
		Prefab("GridItems/pIngredientBottle", null, Types("RYIngredientBottle"));
		Prefab("Effects/LevelFinishEffect", null);
		Prefab("Effects/RecipeFinishEffect", null);
		Engine.RegisterAsset("ScriptableObjects/ApplianceDetails", ApplianceDetails);
	}

	/// <summary>How many appliance and item slots the appliance art holds (ids in appliance_details index into them).</summary>
	const int ApplianceSlots = 64;

	/// <summary>The appliance art: sprites for each appliance base, top and centre id, and each item's sprite, animation and
	/// place (the transforms of a prefab).</summary>
	static UnityEngine.Object ApplianceDetails()
	{
		Type t = G("RYEnvtScriptableHolder");
		if (t == null)
			return null;
		ScriptableObject holder = ScriptableObject.CreateInstance(t);
		holder.name = "ApplianceDetails";
		GameObject items = Prefab("ScriptableObjects/ApplianceItems", p =>
		{
			for (int i = 0; i < ApplianceSlots; i++)
				Child(p, "Item_" + (i + 1)).transform.localPosition = new Vector3(0.5f + 0.2f * (i % 3), 0.3f, 0f);
		});
		Func<string, Sprite[]> sprites = n => Enumerable.Range(0, ApplianceSlots).Select(i => Resources.Load<Sprite>("Appliances/" + n + "_" + i)).ToArray();
		SceneBuilder.Set(holder, "m_ItemPossition", Enumerable.Range(0, ApplianceSlots).Select(i => items.transform.GetChild(i)).ToArray());
		SceneBuilder.Set(holder, "m_Appliances_top_Sprite", sprites("top"));
		SceneBuilder.Set(holder, "m_Appliances_center_Sprite", sprites("center"));
		SceneBuilder.Set(holder, "m_Appliances_base_Sprite", sprites("base"));
		SceneBuilder.Set(holder, "m_Items_Sprite", sprites("item"));
		SceneBuilder.Set(holder, "m_ItemAnimationController", Enumerable.Range(0, ApplianceSlots).Select(i => Resources.Load<RuntimeAnimatorController>("Appliances/item_" + i)).ToArray());
		return holder;
	}

	/// <summary>The kitchen set patterns of the kitchen set prefabs bundle, by the pattern ids of the kitchen set config:
	/// a SetManager with one stand per cell of a 6 x 6 block of the 32-unit environment grid, each with its tint.</summary>
	static void KitchenPatterns()
	{
		Type config = G("RYConfigManager");
		object sets = config?.GetProperty("KITCHEN_SET")?.GetValue(config.GetMethod("SharedInstance").Invoke(null, null));
		foreach (object set in (sets as IDictionary)?.Values ?? new object[0])
			foreach (object pattern in ((set as IDictionary)?["kitchen_set"] as IEnumerable) ?? new object[0])
				if ((pattern as IDictionary)?["pattern_id"] is string id)
					Engine.RegisterPrefab(id, () =>
					{
						GameObject go = new GameObject(id, Types("SetManager"));
						Component manager = C(go, "SetManager");
						if (manager != null)
						{
							Transform[] stands = Enumerable.Range(0, 36).Select(i => Child(go, "Stand_" + i).transform).ToArray();
							for (int i = 0; i < stands.Length; i++)
								stands[i].localPosition = new Vector3(32f * (i % 6), 0f, 32f * (i / 6));
							SceneBuilder.Set(manager, "kitchensets", stands);
							SceneBuilder.Set(manager, "colorList", Enumerable.Repeat(Color.white, stands.Length).ToArray());
						}
						return go;
					});
	}

	/// <summary>A world of the level map: its level cells (sprite, collider for taps, RYLevelController) and their number texts.</summary>
	static Func<GameObject> World(string city)
	{
		return () =>
		{
			GameObject world = new GameObject(city + "_Level_Map", Types("RYChunkController"));
			GameObject canvas = Child(world, "Canvas", typeof(RectTransform));
			Type cellType = G("RYLevelController");
			Array cells = Array.CreateInstance(cellType, LevelsPerWorld);
			var texts = new TMPro.TextMeshProUGUI[LevelsPerWorld];
			for (int i = 0; i < LevelsPerWorld; i++)
			{
				GameObject cell = Child(world, "Level_" + (i + 1), typeof(SpriteRenderer), typeof(BoxCollider2D), cellType);
				cell.transform.localPosition = LevelCellPosition(i);
				cells.SetValue(cell.GetComponent(cellType), i);
				texts[i] = Child(canvas, "LevelText_" + (i + 1), typeof(RectTransform), typeof(TMPro.TextMeshProUGUI)).GetComponent<TMPro.TextMeshProUGUI>();
				texts[i].gameObject.SetActive(false);
			}
			Component chunk = C(world, "RYChunkController");
			Set(chunk, "m_levelCells", cells);
			Set(chunk, "m_levelTexts", texts);
			Set(chunk, "m_parentCanvas", canvas.transform);
			return world;
		};
	}

	/// <summary>One screen prefab: the screen component (with the CanvasGroup it requires) on a RectTransform, wired,
	/// with its state, type and whether it is destroyed on close.</summary>
	static Component Screen(string state, string screen, bool full, bool keep)
	{
		Type t = G(screen);
		if (t == null)
			return null;
		GameObject go = Prefab("__scene/" + screen, p =>
		{
			if (screen == "RYLevelMapScreen")
			{
				GameObject chunks = Child(p, "ChunkManager", Types("RYChunkManager"));
				Component manager = C(chunks, "RYChunkManager");
				Set(manager, "totalTintColors", Enumerable.Repeat(Color.white, 23).ToArray());
				Wire(chunks);
			}
			Component ui = p.GetComponent(t);
			HandlerButtons(ui, p);
			if (screen == "RYChefDescriptionScreen")
				Rings(p, ui);
			if (screen == "RYGamePlayScreen")
			{
				Set(ui, "mBoosterTrayImage", Child(p, "mBoosterTrayImage", typeof(RectTransform), typeof(Image)));
				Slots(ui, 3, "textObjective_Count", "objGoals", "objGoalsBorder", "objGoalsBase", "BaseGoals", "CompleateImg");
				PrefabFields(ui, "pBoosterpanel", "pBoosterUsageWhitePanel");
				BoosterTray(p, ui);
			}
			Set(ui, "mUserIntefaceState", state);
			Set(ui, "mUserInterfaceType", full ? "CompleteUI" : "BackgroundVisiblePopUp");
			Set(ui, "mShouldDestroyOnClose", !keep);
		}, typeof(RectTransform), t);
		return go.GetComponent(t);
	}

	/// <summary>The in-game booster tray: a ScrollView whose pool is one RYInGameUI per in-game booster (picker, colour
	/// bomb, swapper, magic wand), each with its visual (CanvasGroup) and icon as first children.</summary>
	static void BoosterTray(GameObject screen, Component ui)
	{
		GameObject tray = Child(screen, "m_scrollView", new[] { typeof(RectTransform), typeof(FancyScrollView.ScrollPositionController) }.Concat(Types("ScrollView")).ToArray());
		Component view = C(tray, "ScrollView");
		Component controller = tray.GetComponent<FancyScrollView.ScrollPositionController>();
		foreach (string booster in new[] { "ePicker", "eColorBomb", "eSwapper", "eMagicWand" })
		{
			GameObject cell = Child(tray, "InGameBooster_" + booster.Substring(1), Types("RYInGameUI").Prepend(typeof(RectTransform)).ToArray());
			Child(Child(cell, "Visual", typeof(RectTransform), typeof(CanvasGroup)), "Icon", typeof(RectTransform), typeof(Image));
			Set(C(cell, "RYInGameUI"), "m_currentInGameType", booster);
			Wire(cell);
		}
		Set(view, "scrollPositionController", controller);
		Set(ui, "m_scrollView", view);
		Set(ui, "m_scrollController", controller);
		Wire(tray);
	}

	/// <summary>The chef rings of the chef screen sit three levels below it (RYRingController looks the screen up as its
	/// parent's parent's parent): screen / view / content / ring, each ring with its special tag's shine two levels down.</summary>
	static void Rings(GameObject screen, Component ui)
	{
		Type t = G("RYRingController");
		GameObject content = Child(Child(screen, "RingsView", typeof(RectTransform)), "Content", typeof(RectTransform));
		Array rings = Array.CreateInstance(t, SceneBuilder.DefaultArrayLength);
		for (int i = 0; i < rings.Length; i++)
		{
			GameObject ring = Child(content, "Ring_" + i, typeof(RectTransform), t);
			GameObject tag = Child(ring, "m_SpecialTagObj", typeof(RectTransform));
			Child(Child(tag, "Shine", typeof(RectTransform)), "ShineImage", typeof(RectTransform), typeof(Image));
			Component rc = ring.GetComponent(t);
			Set(rc, "m_SpecialTagObj", tag);
			Set(rc, "m_ChefSpineObj", Child(ring, "m_ChefSpineObj", new[] { typeof(RectTransform), typeof(Spine.Unity.SkeletonGraphic) }.Concat(Types("RYChefUI")).ToArray()));
			Set(rc, "m_NameBar", Child(ring, "m_NameBar", typeof(RectTransform), typeof(Image)));
			Set(rc, "m_SpecialTagText", Child(tag, "m_SpecialTagText", new[] { typeof(RectTransform), typeof(TMPro.TextMeshProUGUI) }.Concat(Types("RYTMPCurvedText")).ToArray()).GetComponent<TMPro.TextMeshProUGUI>());
			rings.SetValue(ring.GetComponent(t), i);
			Wire(ring);
		}
		Set(ui, "m_rings", rings);
	}

	/// <summary>The scene: cameras, touch input, the scene-wide managers, the game scene manager with the board, and
	/// the UI root that opens the level map at start.</summary>
	public static void Build()
	{
		List<GameObject> kept = Engine.LiveObjects.ToList();
		RegisterPrefabs();
		KitchenPatterns();

		GameObject camera = SceneBuilder.Create("Main Camera", null, typeof(Camera));
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0f, 0f, -10f);
		camera.SetActive(true);
		SceneBuilder.Root("EnvtCamera", Types("RYEnvtCamController").Prepend(typeof(Camera)).ToArray());
		SceneBuilder.Root("UserTouch", Types("RYUserTouch"));
		new GameObject("Player").tag = "Player";
		Manager("RYCellDisplayManager", "m_RayEffect");
		Manager("RYEnergyController");
		Manager("RYLevelMapDataManager");
		Manager("Almevia.SpineController.RYSpineAnimationController", "mSpineChefModel", "mSpineRecipeModel", "mSpineGoalRecipe");

		BuildGameSceneManager();
		BuildUserInterface();
		foreach (GameObject root in Engine.LiveObjects.Where(g => g.transform.parent == null).Except(kept).ToList())
		{
			BackReferences(root);
			Fill(root);
			Companions(root);
		}
	}

	static void BuildGameSceneManager()
	{
		GameObject go = SceneBuilder.Create("RYGameSceneManager", null, Types("RYGameSceneManager"));
		go.tag = "GameSceneManager";
		Component manager = C(go, "RYGameSceneManager");

		GameObject board = SceneBuilder.Create("mGridManager", go.transform, Types("RYGridManager"));
		Component grid = C(board, "RYGridManager");
		if (grid != null)
		{
			Set(grid, "m_baseHeight", BoardCellHeight);
			Set(grid, "m_gridLocalPosition", BoardPosition);
			Set(grid, "p_cell", SceneBuilder.Prefab("p_cell", Types("RYCell")));
			Set(grid, "p_gridTile", SceneBuilder.Prefab("p_gridTile", typeof(SpriteRenderer)));
			Set(grid, "p_colorCandy", SceneBuilder.Prefab("p_colorCandy", typeof(SpriteRenderer)));
			SceneBuilder.Wire(grid, board, 1);
			Unwire(grid, "m_currentGrid", "m_currentGridParent", "m_currentGridBackground", "mLargeBlockerObjectManager", "magicalHatSelectedCells");
			Set(manager, "mGridManager", grid);
		}
		board.SetActive(true);
		GameObject envt = SceneBuilder.Create("mEnvtSystem", go.transform, Types("RYEnvtSystem"));
		Component system = C(envt, "RYEnvtSystem");
		PrefabField(system, "m_KitchenSet", "RYKitchenSetManager");
		PrefabField(system, "goalBarPrefeb", "RYGoalBarController");
		if (system != null)
		{
			SceneBuilder.Set(system, "envtScriptableHolder", Resources.Load("ScriptableObjects/ApplianceDetails"));
			SceneBuilder.Wire(system, envt, 1);
			Set(manager, "mEnvtSystem", system);
		}
		envt.SetActive(true);
		if (manager != null)
		{
			SceneBuilder.Wire(manager, go, 0);
			Unwire(manager, "mChefController", "mRecipeController", "mGamePlayScreen", "mPooledObjectsForConnection");
		}
		go.SetActive(true);
	}

	static void BuildUserInterface()
	{
		GameObject go = SceneBuilder.Create("UI", null, Types("RYUserInterfaceManager").Prepend(typeof(RectTransform)).ToArray());
		Component manager = C(go, "RYUserInterfaceManager");
		if (manager == null)
		{
			go.SetActive(true);
			return;
		}
		GameObject screens = SceneBuilder.Create("Screens", go.transform, typeof(RectTransform));
		screens.SetActive(true);
		FieldInfo prefabs = Field(manager, "mUserInterfacePrefabs");
		Component[] list = s_screens.Select(s => Screen(s.state, s.screen, s.full, s.keep)).Where(c => c != null).ToArray();
		Array array = Array.CreateInstance(prefabs.FieldType.GetElementType(), list.Length);
		Array.Copy(list, array, list.Length);
		Set(manager, "mUserInterfacePrefabs", array);
		Set(manager, "mUserInterfaceRoot", screens.transform);
		Set(manager, "mStartUserInterface", "LevelMap");
		SceneBuilder.Wire(manager, go, 0);
		if (Field(manager, "mSimpleDialogue").GetValue(manager) is Component dialogue)
			HandlerButtons(dialogue, dialogue.gameObject);
		// Closed until the game opens them: the dialogue, the tutorial layer, the progress editor and the pop-up background.
		foreach (string field in new[] { "mSimpleDialogue", "mTutorials", "mProgressEditUI", "mPopUpBackground" })
			if (Field(manager, field).GetValue(manager) is Component c && c != null)
				c.gameObject.SetActive(false);
		go.SetActive(true);
	}
}
