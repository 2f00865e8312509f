/*
 * Builds and runs the kitchen scene beside the match board. It loads pattern prefabs from asset
 * bundles, places them on a six-column grid, and keeps two kitchen-set instances that take turns
 * as the current and the next recipe station. StartEnvtSystem reads the level config and loads the
 * bundles; SetUpKitchenSet then builds the per-recipe appliance lists, finds the stand positions,
 * places both sets and creates the goal bar. During play, SetHealthPoint fills the current
 * recipe's bar frame by frame, and a recipe finishes only once the bar is full and the
 * chop-animation event has also arrived. The loaders append to shared lists without clearing them,
 * so resetValue must run before the system is started again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Almevia;

/// <summary>
/// MonoBehaviour that owns the kitchen-set instances, the goal bar and the background tints, and is
/// driven from outside through its public methods and the chop-animation event.
/// </summary>
public class RYEnvtSystem : MonoBehaviour {
	/// <summary>
	/// Kitchen-set managers destroyed by resetValue and whose flames ResetAllFlames turns off.
	/// </summary>
	private List<RYKitchenSetManager> mKitchenSetGenerated = new List<RYKitchenSetManager>();

	[SerializeField]
	private RYEnvtScriptableHolder envtScriptableHolder;
	public GameObject m_KitchenSet;
	public GameObject goalBarPrefeb;

	/// <summary>
	/// Target alpha for the background tint, in the 0 to 255 range and divided by 255 where it is
	/// applied; resetValue sets it to 160 for later runs.
	/// </summary>
	private int AlphaValue = 96;

	/// <summary>
	/// Health points gathered for the current recipe. When a fill passes the maximum, the excess
	/// stays here as the start of the next recipe.
	/// </summary>
	private float currentHealth;

	private GameObject GoalBar;
	private RYGoalBarController ryGoalBarController;

	/// <summary>
	/// Elapsed time of the current background cross-fade in UpdateAlpha.
	/// </summary>
	private float totalTime;
	/// <summary>
	/// Health added per frame while the bar animates; SetHealthPoint sets it and updateHealth
	/// passes it to IncreaseHealthBar.
	/// </summary>
	private float inTimeHealth;
	/// <summary>
	/// Two-flag handshake with isChopAnimCompleate: ChopAnimationComplete finishes a recipe only
	/// when both flags are set, so the bar filling and the chop event can arrive in either order.
	/// </summary>
	private bool isGoalBarFull;
	private bool isChopAnimCompleate;
	/// <summary>
	/// True while IncreaseHealthBar is still moving toward its target. While it is true,
	/// ChopAnimationComplete keeps a chop completion that arrives early.
	/// </summary>
	private bool isLoop;

	/// <summary>
	/// Index into ApplinceCenterIdList for the recipe now on the current set. It decides whether
	/// the flame is lit.
	/// </summary>
	private int compleateRecipeIndex;

	/// <summary>
	/// Five parallel per-recipe lists filled by SetLocalApplianceData: one entry per appliance,
	/// plus a final empty entry whose center id is -100.
	/// </summary>
	private List<int> ApplinceBaseIdList = new List<int>();
	private List<int> ApplinceTopIdList = new List<int>();
	private List<int> ApplinceCenterIdList = new List<int>();
	private List<List<int>> ApplinceLeftItemList = new List<List<int>>();
	private List<List<int>> ApplinceRightItemList = new List<List<int>>();

	/// <summary>
	/// PatternNameList and PatternLocation are parallel, one entry per pattern in the level's
	/// "kitchen_set" config.
	/// </summary>
	private List<string> PatternNameList = new List<string>();
	private List<int> PatternLocation = new List<int>();
	/// <summary>
	/// Grid numbers from the level's "path" config; SetLocalApplianceData picks from them in a
	/// back-and-forth order.
	/// </summary>
	private List<int> defaultStandList = new List<int>();
	/// <summary>
	/// Grid number of the stand for each recipe entry, including the final empty entry.
	/// </summary>
	private List<int> CameraMoveList = new List<int>();
	private List<GameObject> PatternListResource = new List<GameObject>();
	private List<GameObject> PatternList = new List<GameObject>();
	private List<SetManager> setManagerList = new List<SetManager>();
	/// <summary>
	/// World positions of the stands, matched from CameraMoveList against the pattern instances.
	/// TintColorList runs parallel to it.
	/// </summary>
	private List<Vector3> KitchenStandList = new List<Vector3>();
	private List<Color> TintColorList = new List<Color>();
	private Color currentFloorColor;
	private Color nextFloorColor;

	private GameObject currentSet;
	private GameObject nextSet;
	private RYKitchenSetManager currentManager;
	private RYKitchenSetManager nextManager;

	/// <summary>
	/// Offset subtracted from a stand position to get the camera position for that stand.
	/// </summary>
	private Vector3 camDistance;

	private int totalKitchenSet;
	/// <summary>
	/// Index of the next recipe entry to load into a set. It never goes past totalKitchenSet - 1.
	/// </summary>
	private int currentKitchenSetIndex;

	/// <summary>
	/// Background wall renderers of the two sets. EventCompleateCameraMove swaps them so that
	/// AlphaBg_1 always belongs to the current set.
	/// </summary>
	private SpriteRenderer AlphaBg_1;
	private SpriteRenderer AlphaBg_2;

	/// <summary>
	/// Whether the current recipe uses the goal bar. Basket recipes and health -999 turn it off,
	/// and health points are then not accumulated.
	/// </summary>
	private bool isShowHealthBar = false;

	private int count;

	public RYEnvtSystem() { }

	public void setEvents()
	{
		// Removing before adding keeps a single subscription however many times setEvents is
		// called.
		GameEventManager.Instance.EventChopAnimationComplete -= EventChopAnimationComplete;
		GameEventManager.Instance.EventChopAnimationComplete += EventChopAnimationComplete;
	}

	/// <summary>
	/// Reads the first six characters as RR GG BB hex pairs with full alpha; for example "FF8000"
	/// gives (255,128,0,255). A leading '#' or a string shorter than six characters makes Substring
	/// or byte.Parse throw.
	/// </summary>
	Color HexToColor(string hex)
	{
		byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
		byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
		byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
		return new Color32(r, g, b, 255);
	}

	public void UpdateRecipieHealth(int health, Almevia.RecipeComplexityLevel eComplexityLevel, Almevia.RecipeType eRecipeType)
	{
		// Basket recipes and the value -999 hide the bar; any other recipe sets the new maximum
		// and shows the bar after a delay.
		if (eRecipeType != Almevia.RecipeType.eBasket && currentManager != null && health != -999)
		{
			currentManager.SetMaxHealth(health);
			ryGoalBarController.SetGoalBarScale(eComplexityLevel, eRecipeType);
			isShowHealthBar = true;
			// When CanShowDummyRecipe is true the coroutine runs its fill logic but keeps the bar
			// hidden.
			StartCoroutine(showHealthBar(isShowHealthBar, RYGamePlayer.SharedInstance().CanShowDummyRecipe));
		}
		else
		{
			isShowHealthBar = false;
			GoalBar.SetActive(isShowHealthBar);
		}
	}

	public void ChangerecipiesHealthAfterChefUpgrade(int recipeHealth)
	{
		if (currentManager != null)
		{
			currentManager.SetMaxHealth(recipeHealth);
		}
	}

	/// <summary>
	/// Reads the current level's kitchen-set entry from the config dictionary and appends to
	/// defaultStandList, PatternNameList and PatternLocation without clearing them first.
	/// </summary>
	void LoadValidKitchenList()
	{
		string levelKitchenSetName = RYGridConfigManger.Instance().getCurrentLevelKitchenSet();
		// An empty level kitchen-set name falls back to the "101" entry; a name missing from
		// KITCHEN_SET makes the dictionary lookup throw.
		if (string.IsNullOrEmpty(levelKitchenSetName)) levelKitchenSetName = "101";

		Dictionary<string, object> gameData = RYConfigManager.SharedInstance().KITCHEN_SET;
		gameData = gameData[levelKitchenSetName] as Dictionary<string, object>;

		// Values come back as boxed objects, so Convert.ToInt32 is used to handle whichever
		// numeric type the parser produced.
		List<object> pathList = gameData["path"] as List<object>;
		int count;
		for (count = 0; count < pathList.Count; count++)
		{
			defaultStandList.Add(System.Convert.ToInt32(pathList[count]));
		}

		List<object> KitchenSetList = gameData["kitchen_set"] as List<object>;
		for (int i = 0; i < KitchenSetList.Count; i++)
		{
			gameData = KitchenSetList[i] as Dictionary<string, object>;
			string p_names = gameData["pattern_id"] as string;
			int g_index = System.Convert.ToInt32(gameData["grid_index"]);

			PatternNameList.Add(p_names);
			PatternLocation.Add(g_index);
		}
	}

	/// <summary>
	/// Recursively sets the shader on this object and every descendant. It changes sharedMaterial,
	/// so every other renderer using the same material asset changes as well.
	/// </summary>
	void ChangeShaderForGameObject(GameObject g)
	{
		if (g != null)
		{
			SpriteRenderer r1 = g.GetComponent<SpriteRenderer>();
			if (r1 != null && r1.sharedMaterial != null)
			{
				r1.sharedMaterial.shader = Shader.Find("Sprites/Default");
			}

			int count = g.transform.childCount;
			for (int i = 0; i < count; i++)
			{
				ChangeShaderForGameObject(g.transform.GetChild(i).gameObject);
			}
		}
	}

	/// <summary>
	/// Queues one bundle download per pattern. The callback passed in runs only when the load for
	/// the last index finishes; loads for other indices never report. If the bundle is already
	/// cached it is loaded from the cache without downloading.
	/// </summary>
	void LoadFromResorce(System.Action<bool> inLoaded)
	{
		// Must come first: the loop below iterates over the names this call appends.
		LoadValidKitchenList();

		for (int i = 0; i < PatternNameList.Count; i++)
		{
			var path = $"KitchenSetPrefabs/{PatternNameList[i]}";
			int index = i;
			GameObject finalPrefab = null;

			{
				// Every pattern uses the same bundle path; only the asset name taken from
				// PatternNameList differs per iteration.
				string currentUrl = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(AlmeviaAssetBundleType.ekitchensetprefabs);

				// A failed download (resp false) ends that pattern's chain, so no completion call
				// is made for it.
				if (false == RYAssetBundleManager.SharedInstance().checkIfAssetAvailable(currentUrl, 12))
				{

					RYAssetBundleManager.SharedInstance().downloadAssetBundles(AlmeviaAssetBundleType.ekitchensetprefabs, 12, currentUrl, null, delegate (bool resp){
						if (resp) {
							RYAssetBundleManager.SharedInstance().loadCachedAssetBundleFromStream (currentUrl, AlmeviaAssetBundleType.ekitchensetprefabs, (bool obj) => {
								finalPrefab = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle (AlmeviaAssetBundleType.ekitchensetprefabs, PatternNameList [index])as GameObject;

								LoadFromDownloadedAsset (PatternNameList [index], finalPrefab, (bool data) => {
									// The lambda captures index, a copy of i made for this
									// iteration, so it keeps this pattern's position when the
									// callback runs.
									if(null != inLoaded && index == PatternNameList.Count - 1)
									{
										inLoaded(true);
									}
								});
							}, null);
						}

					},true);

				}
				else
				{
					RYAssetBundleManager.SharedInstance().loadCachedAssetBundleFromStream (currentUrl, AlmeviaAssetBundleType.ekitchensetprefabs, (bool obj) => {
						finalPrefab = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle (AlmeviaAssetBundleType.ekitchensetprefabs, PatternNameList [index])as GameObject;

						LoadFromDownloadedAsset (PatternNameList [index], finalPrefab, (bool data) => {
							if(null != inLoaded && index == PatternNameList.Count - 1)
							{
								inLoaded(true);
							}
						});
					}, null);
				}

			}

		}
	}

	/// <summary>
	/// Adds the prefab to PatternListResource when it was found in the kitchen-set bundle.
	/// Otherwise it tries the level-map bundles After100, After180, After300 and After380 in that
	/// order, stopping at the first one that yields a prefab by this name. If all four fail, or a
	/// URL is empty, inLoaded is never called.
	/// </summary>
	void LoadFromDownloadedAsset(string patterName, GameObject finalPrefab, System.Action<bool> inLoaded)
	{
		if (finalPrefab != null)
		{
			PatternListResource.Add(finalPrefab);
			if (inLoaded != null) inLoaded(true);
		}
		else
		{
			string url = RYAssetBundleManager.SharedInstance().GetURLForAsset(AlmeviaAssetBundleType.eLevelMapBundle, AlmeviaAssetBundle.eAssetBundleAfter100);
			if (!string.IsNullOrEmpty(url))
			{
				RYAssetBundleManager.SharedInstance().loadCachedAssetBundle(url, AlmeviaAssetBundle.eAssetBundleAfter100, (status) =>
				{
					finalPrefab = RYAssetBundleManager.SharedInstance().getPrefebByName(patterName, AlmeviaAssetBundle.eAssetBundleAfter100);
					if (finalPrefab != null)
					{
						PatternListResource.Add(finalPrefab);
						if (inLoaded != null) inLoaded(true);
					}
					else
					{
						url = RYAssetBundleManager.SharedInstance().GetURLForAsset(AlmeviaAssetBundleType.eLevelMapBundle, AlmeviaAssetBundle.eAssetBundleAfter180);
						if (!string.IsNullOrEmpty(url))
						{
							RYAssetBundleManager.SharedInstance().loadCachedAssetBundle(url, AlmeviaAssetBundle.eAssetBundleAfter180, (resp180) =>
							{
								finalPrefab = RYAssetBundleManager.SharedInstance().getPrefebByName(patterName, AlmeviaAssetBundle.eAssetBundleAfter180);
								if (finalPrefab != null)
								{
									PatternListResource.Add(finalPrefab);
									if (inLoaded != null) inLoaded(true);
								}
								else
								{
									if (finalPrefab == null)
									{
										url = RYAssetBundleManager.SharedInstance().GetURLForAsset(AlmeviaAssetBundleType.eLevelMapBundle, AlmeviaAssetBundle.eAssetBundleAfter300);
										if (!string.IsNullOrEmpty(url))
										{
											RYAssetBundleManager.SharedInstance().loadCachedAssetBundle(url, AlmeviaAssetBundle.eAssetBundleAfter300, (resp300) =>
											{
												finalPrefab = RYAssetBundleManager.SharedInstance().getPrefebByName(patterName, AlmeviaAssetBundle.eAssetBundleAfter300);
												if (finalPrefab != null)
												{
													PatternListResource.Add(finalPrefab);
													if (inLoaded != null) inLoaded(true);
												}
												else
												{
													if (finalPrefab == null)
													{
														url = RYAssetBundleManager.SharedInstance().GetURLForAsset(AlmeviaAssetBundleType.eLevelMapBundle, AlmeviaAssetBundle.eAssetBundleAfter380);
														if (!string.IsNullOrEmpty(url))
														{
															RYAssetBundleManager.SharedInstance().loadCachedAssetBundle(url, AlmeviaAssetBundle.eAssetBundleAfter380, (resp380) =>
															{
																finalPrefab = RYAssetBundleManager.SharedInstance().getPrefebByName(patterName, AlmeviaAssetBundle.eAssetBundleAfter380);
																if (finalPrefab != null)
																{
																	PatternListResource.Add(finalPrefab);
																	if (inLoaded != null) inLoaded(true);
																}
															});
														}
													}
												}
											});
										}


									}
								}
							});
						}
					}
				});
			}
		}


	}

	/// <summary>
	/// Turns a grid number into a world position on a six-column grid of 32-unit cells. For
	/// example, 14 gives x = 2 and z = 2, so the position is (64, 0, 64).
	/// </summary>
	Vector3 getVector3Possition(int locationNo)
	{
		//border
		int x = locationNo % 6;
		int z = locationNo / 6;
		Vector3 possition = new Vector3(x * 32f, 0f, z * 32f);
		return possition;
	}

	/// <summary>
	/// Inverse of getVector3Possition. A cell spans 32 units centred on its grid point, so 16 is
	/// added before dividing. For example, (64, y, 64) gives x = (80/32) = 2 and z = 2, so the
	/// result is 2*6 + 2 = 14. The int cast truncates toward zero.
	/// </summary>
	int getGridNo(Vector3 standPos)
	{
		//border
		//1 left bottom conrner border grid is considered at 0,0
		int x = (int)((standPos.x - -16f) / 32f);
		int z = (int)((standPos.z - -16f) / 32f);
		//border
		int pos = z * 6 + x;
		return pos;
	}

	/// <summary>
	/// Entry point for a level; setup continues asynchronously once the pattern bundles report
	/// loaded.
	/// </summary>
	public void StartEnvtSystem()
	{
		// resetValue clears this reference, so the asset is reloaded from Resources on the next
		// start.
		if (envtScriptableHolder == null)
			envtScriptableHolder = Resources.Load("ScriptableObjects/ApplianceDetails") as RYEnvtScriptableHolder;

		// Waits for the load callback because SetUpKitchenSet instantiates from
		// PatternListResource.
		LoadFromResorce((status) =>
		{
			SetUpKitchenSet();
		});
	}

	/// <summary>
	/// Runs after the pattern prefabs have loaded. It fills the appliance lists, instantiates the
	/// patterns at their grid cells, and finds a stand position and tint for each recipe. It then
	/// places the current set on the first stand and the next set on the second, loads their recipe
	/// data, and creates the goal bar hidden.
	/// </summary>
	private void SetUpKitchenSet()
	{
		setEvents();

		GameEventManager.Instance.onUpdateRemainingMoves(RYGamePlayer.SharedInstance().REMAINING_MOVES);
		GameEventManager.Instance.onInitializeObjectives(RYGamePlayer.SharedInstance().GOAL_DETAILS);

		SetLocalApplianceData();

		// Includes the empty entry that SetLocalApplianceData appends at the end.
		totalKitchenSet = ApplinceBaseIdList.Count;
		currentKitchenSetIndex = 0;

		for (int i = 0; i < PatternListResource.Count; i++)
		{
			Vector3 possition = getVector3Possition(PatternLocation[i]);
			// Keeps the prefab's own height and takes only x and z from the grid cell.
			possition = new Vector3(possition.x, PatternListResource[i].transform.position.y, possition.z);

			PatternList.Add(Object.Instantiate(PatternListResource[i], possition, PatternListResource[i].transform.rotation) as GameObject);

			setManagerList.Add(PatternList[i].GetComponent<SetManager>());
		}

		{
			bool isContinue = false;
			// For each recipe's grid number, finds the first kitchenset transform in any pattern
			// whose position maps to that number. Setting k and j to their limits leaves both
			// inner loops after the first match. A grid number with no match adds no stand, so
			// KitchenStandList can be shorter than CameraMoveList.
			for (int i = 0; i < CameraMoveList.Count; i++)
			{
				for (int j = 0; j < PatternList.Count; j++)
				{
					for (int k = 0; k < setManagerList[j].kitchensets.Length; k++)
					{
						if (CameraMoveList[i] == getGridNo(setManagerList[j].kitchensets[k].position))
						{
							KitchenStandList.Add(setManagerList[j].kitchensets[k].position);
							TintColorList.Add(setManagerList[j].colorList[k]);
							k = setManagerList[j].kitchensets.Length;
							isContinue = true;
						}
					}
					if (isContinue)
					{
						isContinue = false;
						j = PatternList.Count;
					}
				}
			}

			camDistance = new Vector3(0, -1.3f, 9.6f);

			currentSet = CreateKitchenSet();
			currentManager = currentSet.GetComponent<RYKitchenSetManager>();
			// Stand 0 holds the current set; SetKitchenSetPossition advances this index for the
			// next set, so it always points at the stand of the next set.
			applincePossitonIndex = 0;
			Vector3 m_pos = KitchenStandList[applincePossitonIndex];
			currentSet.transform.position = m_pos;

			Vector3 m_CamPos = m_pos - camDistance;
			RYEnvtCamController.SharedInstance().setEnvtCamPossition(m_CamPos);

			updateKitchenSet(currentManager, ApplinceBaseIdList[currentKitchenSetIndex],
							ApplinceTopIdList[currentKitchenSetIndex], ApplinceCenterIdList[currentKitchenSetIndex],
							ApplinceLeftItemList[currentKitchenSetIndex], ApplinceRightItemList[currentKitchenSetIndex]);

			currentManager.setAllOrderLayer();

			// compleateRecipeIndex is 0 here, either from a fresh instance or from resetValue.
			// Center ids -1, -100 and 1 leave the flame off.
			int appliancesCenterIndex = ApplinceCenterIdList[compleateRecipeIndex];
			if (appliancesCenterIndex == -1 || appliancesCenterIndex == -100 || appliancesCenterIndex == 1)
			{
				currentManager.SetActiveFlame(false);
			}
			else
			{
				currentManager.SetActiveFlame(true);
			}
			// Moves on to the entry the next set will show.
			increasekitchenSetIndex();
			//
			currentFloorColor = TintColorList[applincePossitonIndex];
			AlphaBg_1 = currentManager.getBgWallSpriteRenderer();
			// The current set's background starts at full tint, AlphaValue/255, and the next set's
			// starts transparent; UpdateAlpha later cross-fades between them.
			AlphaBg_1.color = new Color(currentFloorColor.r, currentFloorColor.g, currentFloorColor.b, AlphaValue / 255f);

			nextSet = CreateKitchenSet();
			nextManager = nextSet.GetComponent<RYKitchenSetManager>();
			// Advances applincePossitonIndex to stand 1, or wraps to 0 when there is only one
			// stand.
			SetKitchenSetPossition(nextSet);

			updateKitchenSet(nextManager, ApplinceBaseIdList[currentKitchenSetIndex],
							ApplinceTopIdList[currentKitchenSetIndex], ApplinceCenterIdList[currentKitchenSetIndex],
							ApplinceLeftItemList[currentKitchenSetIndex], ApplinceRightItemList[currentKitchenSetIndex]);

			nextManager.setAllOrderLayer();
			// The flame on the next set stays off until EventCompleateCameraMove makes it the
			// current set.
			nextManager.SetActiveFlame(false);

			increasekitchenSetIndex();
			//
			nextFloorColor = TintColorList[applincePossitonIndex];
			AlphaBg_2 = nextManager.getBgWallSpriteRenderer();
			AlphaBg_2.color = new Color(nextFloorColor.r, nextFloorColor.g, nextFloorColor.b, 0);
			currentHealth = 0;
			// The goal bar is a separate scene object created from the prefab, and resetValue
			// destroys it.
			GoalBar = Object.Instantiate(goalBarPrefeb, goalBarPrefeb.transform.position, goalBarPrefeb.transform.rotation) as GameObject;
			isShowHealthBar = false;
			GoalBar.SetActive(isShowHealthBar);
			ryGoalBarController = GoalBar.GetComponent<RYGoalBarController>();
			// The setup above depends on this index still being 0; resetting it here keeps the
			// recipe count starting from the first entry.
			compleateRecipeIndex = 0;
		}
	}

	public int GetApplinceOrderLayer()
	{
		return currentManager.GetTopApplinceOrder();
	}

	/// <summary>
	/// Brings the system back to its state before StartEnvtSystem: it unsubscribes from the chop
	/// event, clears every list the loaders append to, destroys the instantiated patterns, both
	/// sets and the goal bar, and resets the camera. The kitchen-set name counter is not reset, so
	/// later names keep counting up.
	/// </summary>
	public void resetValue()
	{

		GameEventManager.Instance.EventChopAnimationComplete -= EventChopAnimationComplete;

		ApplinceBaseIdList.Clear();
		ApplinceTopIdList.Clear();
		ApplinceCenterIdList.Clear();
		ApplinceLeftItemList.Clear();
		ApplinceRightItemList.Clear();
		defaultStandList.Clear();
		PatternNameList.Clear();
		PatternLocation.Clear();
		CameraMoveList.Clear();
		PatternListResource.Clear();
		for (int i = 0; i < PatternList.Count; i++)
		{
			Object.Destroy(PatternList[i]);
		}

		PatternList.Clear();
		setManagerList.Clear();
		KitchenStandList.Clear();
		TintColorList.Clear();

		totalKitchenSet = 0;
		compleateRecipeIndex = 0;
		currentKitchenSetIndex = 0;
		currentManager = null;
		Object.Destroy(currentSet);
		nextManager = null;
		Object.Destroy(nextSet);
		currentHealth = 0;
		ryGoalBarController = null;
		Object.Destroy(GoalBar);
		totalTime = 0;
		inTimeHealth = 0;
		// Later fades use 160/255 as their target alpha instead of the initial 96.
		AlphaValue = 160;
		isGoalBarFull = false;
		isChopAnimCompleate = false;
		isLoop = false;
		AlphaBg_1 = null;
		AlphaBg_2 = null;
		envtScriptableHolder = null;
		RYEnvtCamController.SharedInstance().setEnvtCamPossition(Vector3.zero);
		RYEnvtCamController.SharedInstance().ResetEnvtCamera();

		for(int i=0;i<mKitchenSetGenerated.Count;++i)
		{
			Object.Destroy (mKitchenSetGenerated[i].gameObject);
		}
		mKitchenSetGenerated.Clear ();
	}

	/// <summary>
	/// Returns size values from [Min, Max), each new value redrawn until it matches none already
	/// stored. SetLocalApplianceData calls it with Min = 1 and Max = size + 1, which gives an
	/// ordering of 1..size.
	/// </summary>
	int[] UniqeRandomArray(int size, int Min, int Max)
	{
		int[] array = new int[size];
		int m_rand;
		for (int i = 0; i < size; i++)
		{
			m_rand = Random.Range(Min, Max);
			for (int j = i; j >= 0; j--)
			{
				if (array[j] == m_rand)
				{
					m_rand = Random.Range(Min, Max);
					j = i;
				}
			}
			array[i] = m_rand;
		}

		return array;
	}

	/// <summary>
	/// For each appliance the player has, appends its base, top and center ids and its left and
	/// right item ids, and chooses a stand grid number. It then appends a final empty entry whose
	/// center id -100 marks the last recipe.
	/// </summary>
	void SetLocalApplianceData()
	{
		List<int> applianceData = RYGamePlayer.SharedInstance().ApplianceList;
		for (int i = 0; i < applianceData.Count; i++)
		{
			int baseIndex = System.Convert.ToInt32(RYApplianceDetailManager.SharedInstance().GetApplianceDataFromParam(applianceData[i], ApplianceParam.eApplianceBaseId));
			int topIndex = System.Convert.ToInt32(RYApplianceDetailManager.SharedInstance().GetApplianceDataFromParam(applianceData[i], ApplianceParam.eApplianceTopId));
			int centerIndex = System.Convert.ToInt32(RYApplianceDetailManager.SharedInstance().GetApplianceDataFromParam(applianceData[i], ApplianceParam.eApplianceCenterId));

			List<int> leftItem = RYApplianceDetailManager.SharedInstance().GetApplianceItems(applianceData[i], ApplianceItemType.eLeftItems);
			List<int> rightItem = RYApplianceDetailManager.SharedInstance().GetApplianceItems(applianceData[i], ApplianceItemType.eRightItems);
			// Explicit left and right lists are used only when both are present and non-empty;
			// otherwise both sides are rebuilt.
			if (leftItem == null || leftItem.Count == 0 || rightItem == null || rightItem.Count == 0)
			{
				List<int> allItem = RYApplianceDetailManager.SharedInstance().GetApplianceItems(applianceData[i], ApplianceItemType.eAllItems);
				// With at least six items, six distinct positions are drawn. For example, with 8
				// items the first three shuffled positions fill the left side and the next three
				// fill the right side, each taken from allItem after converting from 1-based to
				// 0-based.
				if (allItem.Count >= 6)
				{
					int len = allItem.Count;
					int[] itemIndexArray = new int[len];
					itemIndexArray = UniqeRandomArray(len, 1, len + 1);
					leftItem = new List<int>();
					leftItem.Add(allItem[itemIndexArray[0] - 1]);
					leftItem.Add(allItem[itemIndexArray[1] - 1]);
					leftItem.Add(allItem[itemIndexArray[2] - 1]);
					rightItem = new List<int>();
					rightItem.Add(allItem[itemIndexArray[3] - 1]);
					rightItem.Add(allItem[itemIndexArray[4] - 1]);
					rightItem.Add(allItem[itemIndexArray[5] - 1]);
				}
				else
				{
					// With fewer than six items, fixed item ids are used for both sides.
					leftItem = new List<int>();
					leftItem.Add(14);
					leftItem.Add(15);
					leftItem.Add(16);
					rightItem = new List<int>();
					rightItem.Add(20);
					rightItem.Add(21);
					rightItem.Add(19);
				}
			}

			ApplinceBaseIdList.Add(baseIndex);
			ApplinceTopIdList.Add(topIndex);
			ApplinceCenterIdList.Add(centerIndex);
			ApplinceLeftItemList.Add(leftItem);
			ApplinceRightItemList.Add(rightItem);

			// With at least two stands, the stand for recipe i bounces across the path; with one
			// stand, every recipe uses it.
			if (defaultStandList.Count - 1 > 0)
			{
				GetAFunction(defaultStandList.Count - 1, i);
			}
			else
			{
				aIndex = 0;
			}
			CameraMoveList.Add(defaultStandList[aIndex]);
		}

		// The last entry has no center and no items. updateKitchenSet treats -100 as the last
		// recipe, and the flame checks treat it as unlit.
		int empty_baseIndex = 0;
		int empty_topIndex = 0;
		int empty_centerIndex = -100;
		List<int> empty_leftItem = new List<int>();
		List<int> empty_rightItem = new List<int>();

		ApplinceBaseIdList.Add(empty_baseIndex);
		ApplinceTopIdList.Add(empty_topIndex);
		ApplinceCenterIdList.Add(empty_centerIndex);
		ApplinceLeftItemList.Add(empty_leftItem);
		ApplinceRightItemList.Add(empty_rightItem);

		if (defaultStandList.Count - 1 > 0)
		{
			GetAFunction(defaultStandList.Count - 1, applianceData.Count);
		}
		else
		{
			aIndex = 0;
		}
		CameraMoveList.Add(defaultStandList[aIndex]);
	}

	/// <summary>
	/// Result holder for GetAFunction, read right after each call.
	/// </summary>
	int aIndex;
	/// <summary>
	/// Reflects i twice off countLessOne, giving a back-and-forth walk over the path. With
	/// countLessOne = 3, i = 0..6 gives 0,1,2,3,2,1,0. A result still above countLessOne is
	/// reflected again; for example i = 10 gives 7, which recurses with 7 and ends at 2.
	/// </summary>
	void GetAFunction(int countLessOne, int i)
	{
		aIndex = GetDiff(i, countLessOne);
		aIndex = GetDiff(aIndex, countLessOne);
		if (aIndex > countLessOne)
		{
			GetAFunction(countLessOne, aIndex);
		}
	}

	/// <summary>
	/// Absolute difference of a and b.
	/// </summary>
	int GetDiff(int a, int b)
	{
		int c = a - b;
		if (c < 0)
		{
			c = -c;
		}
		return c;
	}

	/// <summary>
	/// Stops at the last entry, so once the list is used up every later refill repeats the final
	/// empty entry.
	/// </summary>
	private void increasekitchenSetIndex()
	{
		if (currentKitchenSetIndex < totalKitchenSet - 1)
		{
			currentKitchenSetIndex++;
		}
	}

	public GameObject getCurrentKitchenSet()
	{
		return currentSet;
	}

	public GameObject getNextKitchenSet()
	{
		return nextSet;
	}

	/// <summary>
	/// Runs after a 1.2 s delay. It shows the bar, takes the absolute value of any carried-over
	/// health, and either draws the partial fill or, when the carried health already reaches the
	/// maximum, finishes the recipe at once. With isShow false it clears the bar to zero and hides
	/// it.
	/// </summary>
	IEnumerator showHealthBar(bool isShow, bool isDummy = false)
	{
		if (isShow)
		{
			yield return new WaitForSeconds(1.2f);
			try
			{
				GoalBar.SetActive(isShow && !isDummy);
				currentHealth = Mathf.Abs(currentHealth);
				ryGoalBarController.UpdateHitPointAnimationText(currentHealth, currentManager.GetMaxHealth());
				// Example: 30 of 100 health with a max scale of 2 gives currentScore 30 and a bar
				// value of 0.6.
				if (currentHealth < currentManager.GetMaxHealth())
				{
					float currentScore = ((currentHealth * 100) / currentManager.GetMaxHealth());
					float currentvalue = ryGoalBarController.GetMaxScale() * currentScore / 100;
					ryGoalBarController.updateGoalBar(currentvalue);
					ryGoalBarController.updateGoalBarAlpha(currentvalue);
					GameEventManager.Instance.onEventCompleateEnvtScene(mHideOverlay);
				}
				else
				{
					GameEventManager.Instance.onEventGoalBarFull();
					// The excess over the maximum carries to the next recipe; for example, 130 of
					// 100 leaves 30.
					currentHealth = currentHealth - currentManager.GetMaxHealth();
					ryGoalBarController.updateGoalBar(ryGoalBarController.GetMaxScale());
					GameEventManager.Instance.onEventSmokeChange(50f);
					isShowHealthBar = false;
					GoalBar.SetActive(isShowHealthBar);

					currentManager.SetActiveFlame(false);
					GameEventManager.Instance.onEventFinishRecipie();

					if (RYGamePlayer.SharedInstance().isGoalCleared())
					{
						if (!RYGamePlayer.SharedInstance().LEVEL_COMPLETE_SHOWN)
						{
							RYEffectManager.SharedInstance().createLevelFinishAnimation(getCurrentKitchenSet().transform.position);
						}
					}
					else
					{
						RYEffectManager.SharedInstance().createRecipeFinishAnimation(getCurrentKitchenSet().transform.position);
					}
				}

			}
			catch
			{
				// Any exception in the block above is caught and only logged, so the bar can stay
				// half-updated.
				RYUtilities.LogText("Almevia : Unity Reporting : RyEnvtSystem : showHealthBar 1: NullReferenceException");
			}
		}
		else
		{
			try
			{
				{
					ryGoalBarController.updateGoalBar(0);
					ryGoalBarController.UpdateHitPointAnimationText(0, currentManager.GetMaxHealth());
					GoalBar.SetActive(isShow);
				}
			}
			catch
			{
				RYUtilities.LogText("Almevia : Unity Reporting : showHealthBar 2: NullReferenceException");
			}

		}
		yield return null;
	}

	public GameObject GetGoadBarGameObject()
	{
		return GoalBar;
	}

	/// <summary>
	/// These public helpers act on currentManager and throw if it is null, for example before setup
	/// finishes or after resetValue.
	/// </summary>
	public void AdjustFlame(bool isAdjust)
	{
		currentManager.FlameReposition(isAdjust);
	}

	/// <summary>
	/// Basket cutscenes clear the center appliance and the flame; otherwise the first center sprite
	/// is shown with the flame lit.
	/// </summary>
	public void UpdateKetchenSetForCutscean(bool isBasket)
	{
		if (isBasket)
		{
			currentManager.setAppliancesCenter(null);
			currentManager.SetActiveFlame(false);
		}
		else
		{
			currentManager.setAppliancesCenter(envtScriptableHolder.m_Appliances_center_Sprite[0]);
			currentManager.SetActiveFlame(true);
		}
	}

	/// <summary>
	/// Switches the current set's base and top to fixed sprite indices at the start and end of the
	/// cutscene.
	/// </summary>
	public void UpdateKetchenSetForGingiManCutscene(bool isCutsceneStart)
	{
		if (isCutsceneStart)
		{
			currentManager.setAppliancesBase(envtScriptableHolder.m_Appliances_base_Sprite[0]);
			currentManager.setAppliancesTop(envtScriptableHolder.m_Appliances_top_Sprite[0]);
		}
		else
		{
			currentManager.setAppliancesBase(envtScriptableHolder.m_Appliances_base_Sprite[2]);
			currentManager.setAppliancesTop(envtScriptableHolder.m_Appliances_top_Sprite[1]);
		}
	}

	public void SetActiveStatusOfItems(bool isActive)
	{
		currentManager.SetActiveStatusOfItems(isActive);
	}

	/// <summary>
	/// Loads one recipe entry into a set. Base, top and center ids index the sprite arrays
	/// directly, and a negative center id shows no center, with -100 also marking the set as the
	/// last recipe. Item ids are 1-based; for example, id 14 uses index 13 for position, sprite and
	/// animation. Each side has six slots, and slots beyond the list are cleared.
	/// </summary>
	void updateKitchenSet(RYKitchenSetManager kitchenManager, int appliancesBaseIndex, int appliancesTopIndex, int appliancesCenterIndex, List<int> leftItemIndex, List<int> rightItemIndex)
	{
		kitchenManager.SetAsLastRecipe(false);
		kitchenManager.setAppliancesBase(envtScriptableHolder.m_Appliances_base_Sprite[appliancesBaseIndex]);
		kitchenManager.setAppliancesTop(envtScriptableHolder.m_Appliances_top_Sprite[appliancesTopIndex]);
		if (appliancesCenterIndex < 0)
		{
			kitchenManager.setAppliancesCenter(null);

			if (appliancesCenterIndex == -100)
			{
				kitchenManager.SetAsLastRecipe(true);
			}
		}
		else
		{
			kitchenManager.setAppliancesCenter(envtScriptableHolder.m_Appliances_center_Sprite[appliancesCenterIndex]);
		}

		for (int i = 0; i < 6; i++)
		{
			if (i < leftItemIndex.Count)
			{
				int sprite_index = leftItemIndex[i] - 1;
				Vector3 itemPossition;

				Vector3 oldPossition = envtScriptableHolder.m_ItemPossition[sprite_index].transform.localPosition;

				// Left items mirror the stored position across x; right items use it unchanged.
				itemPossition = new Vector3(-oldPossition.x, envtScriptableHolder.m_ItemPossition[sprite_index].transform.localPosition.y, envtScriptableHolder.m_ItemPossition[sprite_index].transform.localPosition.z);
				kitchenManager.setLeftItemPossition(i, itemPossition);
				kitchenManager.setLeftItemSprite(i, envtScriptableHolder.m_Items_Sprite[sprite_index]);
				kitchenManager.setItemAnimation(i, envtScriptableHolder.m_ItemAnimationController[sprite_index], true);
			}
			else
			{
				kitchenManager.setLeftItemSprite(i, null);
				kitchenManager.setItemAnimation(i, null, true);
			}
		}

		for (int i = 0; i < 6; i++)
		{
			if (i < rightItemIndex.Count)
			{
				int sprite_index = rightItemIndex[i] - 1;
				kitchenManager.setRightItemPossition(i, envtScriptableHolder.m_ItemPossition[sprite_index].transform.localPosition);
				kitchenManager.setRightItemSprite(i, envtScriptableHolder.m_Items_Sprite[sprite_index]);
				kitchenManager.setItemAnimation(i, envtScriptableHolder.m_ItemAnimationController[sprite_index], false);
			}
			else
			{
				kitchenManager.setRightItemSprite(i, null);
				kitchenManager.setItemAnimation(i, null, false);
			}
		}
	}

	public void ResetAllFlames()
	{
		if (null != mKitchenSetGenerated && mKitchenSetGenerated.Count > 0)
		{
			for (int i = 0; i < mKitchenSetGenerated.Count; ++i)
			{
				mKitchenSetGenerated[i].SetActiveFlame(false);
			}
		}
	}
	/// <summary>
	/// Clones the kitchen-set template at the template's own position; callers place it afterwards.
	/// Names run KitchenSet_0, KitchenSet_1 and onward.
	/// </summary>
	GameObject CreateKitchenSet()
	{
		GameObject kitchenSet = Object.Instantiate(m_KitchenSet, m_KitchenSet.transform.position, m_KitchenSet.transform.rotation) as GameObject;
		kitchenSet.name = "KitchenSet_" + count++;
		return kitchenSet;
	}

	/// <summary>
	/// Uses the stand of the next set, so the camera is aimed at the station the player moves to.
	/// </summary>
	Vector3 getKetchenSetCameraPossition()
	{
		Vector3 camPos = KitchenStandList[applincePossitonIndex] - camDistance;
		return camPos;
	}

	int applincePossitonIndex;
	/// <summary>
	/// Moves a set to the following stand, wrapping to 0 past the end. For example, with 3 stands
	/// the index goes 1, 2, 0, 1.
	/// </summary>
	void SetKitchenSetPossition(GameObject kitcheSet)
	{
		applincePossitonIndex++;
		if (applincePossitonIndex >= KitchenStandList.Count)
		{
			applincePossitonIndex = 0;
		}
		kitcheSet.transform.position = KitchenStandList[applincePossitonIndex];
	}

	/// <summary>
	/// Swaps the roles of the two sets. The old current set becomes the next one, is moved to the
	/// following stand, and is refilled with the entry at currentKitchenSetIndex before that index
	/// advances.
	/// </summary>
	private void updateNewData()
	{
		// Resets animations on the set that is leaving, before the references swap.
		currentManager.resetAnimation();
		GameObject tempKitchen = currentSet;
		currentSet = nextSet;
		nextSet = tempKitchen;
		tempKitchen = null;

		RYKitchenSetManager kitchenManager = currentManager;
		currentManager = nextManager;
		nextManager = kitchenManager;
		kitchenManager = null;

		SetKitchenSetPossition(nextSet);
		updateKitchenSet(nextManager, ApplinceBaseIdList[currentKitchenSetIndex],
			ApplinceTopIdList[currentKitchenSetIndex], ApplinceCenterIdList[currentKitchenSetIndex],
			ApplinceLeftItemList[currentKitchenSetIndex], ApplinceRightItemList[currentKitchenSetIndex]);
		nextManager.setAllOrderLayer();
		increasekitchenSetIndex();
	}

	/// <summary>
	/// Called once the camera has arrived. It refreshes sort orders, swaps the background renderers
	/// to match the swapped sets, and takes the next tint from the new next stand. It then lights
	/// the flame for the next recipe, unless the arrived set is the last one.
	/// </summary>
	public void EventCompleateCameraMove()
	{
		currentManager.setAllOrderLayer();
		nextManager.setAllOrderLayer();

		SpriteRenderer temp = AlphaBg_1;
		AlphaBg_1 = AlphaBg_2;
		AlphaBg_2 = temp;

		nextFloorColor = TintColorList[applincePossitonIndex];
		if (currentManager.IsLastRecipe())
		{
			//goal recipe cutsceans
			currentManager.SetActiveFlame(false);
			GameEventManager.Instance.onEventCompleateEnvtScene(mHideOverlay);
			
		}
		else
		{
			// Advances to the recipe now on screen; the same center id rule as in setup decides
			// the flame.
			compleateRecipeIndex++;
			int appliancesCenterIndex = ApplinceCenterIdList[compleateRecipeIndex];
			if (appliancesCenterIndex == -1 || appliancesCenterIndex == -100 || appliancesCenterIndex == 1)
			{
				currentManager.SetActiveFlame(false);
			}
			else
			{
				currentManager.SetActiveFlame(true);
			}
		}
	}
	public void StartUpdating()
	{
		updateNewData();
	}

	public void PlayItemAnimation()
	{
		if (currentManager != null)
		{
			currentManager.StartItemAnimation();
		}
	}

	/// <summary>
	/// Stored from the latest SetHealthPoint call and passed on with every scene-complete event.
	/// </summary>
	bool mHideOverlay;
	/// <summary>
	/// Adds score health for a match. With the bar active it sets the combo tier, starts a
	/// frame-by-frame fill that finishes in about inTime seconds, and raises the smoke. Without the
	/// bar it reports the health as filled at once. Encouragement text is checked in both cases.
	/// </summary>
	public void SetHealthPoint(int score, float inTime, int matchCount, bool hideOverlay, bool isInGameBoosterUsed, float multiplerCombo)
	{
		bool isHealthBarIsFilled = false;
		mHideOverlay = hideOverlay;
		if (isShowHealthBar)
		{
			List<int> comboLength = RYConfigManager.SharedInstance().comboMultiplierLengths();

			// Tiers are checked from highest to lowest. For example, with lengths [4,6,9] a
			// 7-match gives tier 1, and a 3-match gives -1, meaning no combo.
			if (comboLength.Count >= 3 && matchCount >= comboLength[2])
			{
				ryGoalBarController.SetComboAnimData(2, multiplerCombo);
			}
			else if (comboLength.Count >= 2 && matchCount >= comboLength[1])
			{
				ryGoalBarController.SetComboAnimData(1, multiplerCombo);
			}
			else if (comboLength.Count >= 1 && matchCount >= comboLength[0])
			{
				ryGoalBarController.SetComboAnimData(0, multiplerCombo);
			}
			else
			{
				ryGoalBarController.SetComboAnimData(-1, multiplerCombo);
			}

			RYGamePlayer.SharedInstance().removeHealthPointsFromRecipeSequence(score);

			if ((currentHealth + score) >= currentManager.GetMaxHealth())
			{
				isHealthBarIsFilled = true;
			}

			float totalCooktimeIncrement;
			float increment = score;
			totalCooktimeIncrement = currentHealth + increment;
			// A zero duration becomes 0.1 s so the division below stays finite.
			if (inTime == 0)
			{
				inTime = 0.1f;
			}

			// Uses this frame's deltaTime for every later frame. For example, score 50, inTime 1
			// and deltaTime 0.02 give 1 health per frame, about 50 frames in all.
			inTimeHealth = increment / inTime * Time.deltaTime;
			// The target is truncated to an int, so fractional health is dropped from it.
			StartCoroutine(updateHealth((int)totalCooktimeIncrement));
			GameEventManager.Instance.onEventSmokeChange(100f);
		}
		else
		{
			GameEventManager.Instance.onEventRecipeHealthFilled(true);
		}

		displayEncouragingText(matchCount, RYGamePlayer.SharedInstance().TOTAL_RECIPES_COMPLETED_THIS_TURN, isInGameBoosterUsed);
	}

	void displayEncouragingTextSubConditons(int completedDishCount, bool isInGameBoosterUsed)
	{
		Dictionary<string, object> encouragementTextAnimConfig = new Dictionary<string, object>();
		bool isCollecting = RYGamePlayer.SharedInstance().isStarOrGingyGettingCollected;
		float delaySecond = isCollecting ? 1.7f: 0f;
	}

	/// <summary>
	/// Skips all text while the previous move showed text and no more than the configured interval
	/// of moves has passed. Otherwise, 15+ matches and 8+ matches each pick between two lines,
	/// switching to the alternate line when the first line's voice-over was the last one played.
	/// For 8+ matches, an even or odd move count picks which pair is used.
	/// </summary>
	void displayEncouragingText(int matchCount, int completedDishCount, bool isInGameBoosterUsed)
	{
		List<int> comboLength = RYConfigManager.SharedInstance().comboMultiplierLengths();

		if (RYGamePlayer.SharedInstance().IS_ENCOURAGEMENT_TEXT_SHOWN_FOR_PREVIOUS_MOVE && RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE - RYGamePlayer.SharedInstance().MOVE_AT_WHICH_ENCOURAGEMENT_TEXT_SHOWN <= RYConfigManager.SharedInstance().MovesIntervalForEncouragement())
		{

		}
		else
		{
			if (matchCount >= 15)
			{
				if (RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER != AudioClips.VO_AWESOME)
				{
					RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER = AudioClips.VO_AWESOME;
					RYGameSceneManager.SharedInstance().mGridManager.AnimateTextEffect(RYLocalizationManager.SharedInstance().getLocalizedString("match_15_plus"), AudioClips.VO_AWESOME);
				}
				else
				{
					RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER = AudioClips.VO_WELLDONE;
					RYGameSceneManager.SharedInstance().mGridManager.AnimateTextEffect(RYLocalizationManager.SharedInstance().getLocalizedString("match_15_plus_alternate"), AudioClips.VO_WELLDONE);
				}
				return;
			}
			else if (matchCount >= 8)
			{
				if (RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE % 2 == 0)
				{
					if (RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER != AudioClips.VO_TASTY)
					{
						RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER = AudioClips.VO_TASTY;
						RYGameSceneManager.SharedInstance().mGridManager.AnimateTextEffect(RYLocalizationManager.SharedInstance().getLocalizedString("match_8_plus"), AudioClips.VO_TASTY);
					}
					else
					{
						RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER = AudioClips.VO_NICEMOVE;
						RYGameSceneManager.SharedInstance().mGridManager.AnimateTextEffect(RYLocalizationManager.SharedInstance().getLocalizedString("match_8_plus_alternate"), AudioClips.VO_NICEMOVE);
					}
				}
				else
				{
					if (RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER != AudioClips.VO_GOODJOB)
					{
						RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER = AudioClips.VO_GOODJOB;
						RYGameSceneManager.SharedInstance().mGridManager.AnimateTextEffect(RYLocalizationManager.SharedInstance().getLocalizedString("match_8_plus_good_job"), AudioClips.VO_GOODJOB);
					}
					else
					{
						RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER = AudioClips.VO_WELLDONE;
						RYGameSceneManager.SharedInstance().mGridManager.AnimateTextEffect(RYLocalizationManager.SharedInstance().getLocalizedString("match_8_plus_good_job_alternate"), AudioClips.VO_WELLDONE);
					}
				}
				return;
			}
			else
			{
				displayEncouragingTextSubConditons(completedDishCount, isInGameBoosterUsed);
			}
		}
	}

	/// <summary>
	/// WaitUntil checks its predicate once per frame, so IncreaseHealthBar runs every frame until
	/// it returns false; health filled is then reported.
	/// </summary>
	IEnumerator updateHealth(int NewHealth)
	{
		yield return new WaitUntil(() => !IncreaseHealthBar(inTimeHealth, NewHealth));
		GameEventManager.Instance.onEventRecipeHealthFilled(true);
		yield return null;
	}

	/// <summary>
	/// Adds fillSpeed and redraws. Below the maximum it either keeps looping or snaps to NewHealth
	/// once reached. At or past the maximum it marks the bar full, carries NewHealth - max into
	/// currentHealth, and tries to finish the recipe. Returns whether another frame is needed.
	/// </summary>
	bool IncreaseHealthBar(float fillSpeed, float NewHealth)
	{
		currentHealth += fillSpeed;
		ryGoalBarController.UpdateHitPointAnimationText(currentHealth, currentManager.GetMaxHealth());
		if (currentHealth < currentManager.GetMaxHealth())
		{
			//display goal bar
			if (currentHealth >= NewHealth)
			{
				float currentScore = ((NewHealth * 100) / currentManager.GetMaxHealth());
				float currentvalue = ryGoalBarController.GetMaxScale() * currentScore / 100;
				ryGoalBarController.updateGoalBar(currentvalue);

				isLoop = false;
				isChopAnimCompleate = false;
				currentHealth = NewHealth;
				GameEventManager.Instance.onEventCompleateEnvtScene(mHideOverlay);
				GameEventManager.Instance.onEventSmokeChange(50f);

				ryGoalBarController.StartComboAnim();
			}
			else
			{
				float currentScore = ((currentHealth * 100) / currentManager.GetMaxHealth());
				float currentvalue = ryGoalBarController.GetMaxScale() * currentScore / 100;
				ryGoalBarController.updateGoalBar(currentvalue);
				isLoop = true;
			}
		}
		else
		{
			GameEventManager.Instance.onEventGoalBarFull();
			isLoop = false;
			isGoalBarFull = true;
			// Example: NewHealth 130 with max 100 leaves 30 for the next recipe.
			currentHealth = NewHealth - currentManager.GetMaxHealth();
			ryGoalBarController.updateGoalBar(ryGoalBarController.GetMaxScale());
			// Finishes the recipe only if the chop event has already arrived; otherwise
			// EventChopAnimationComplete finishes it later.
			ChopAnimationComplete();
		}

		ryGoalBarController.FadeHitPointAnim(isLoop);
		return isLoop;
	}

	/// <summary>
	/// With the bar active it records the chop and tries to finish. Without the bar it plays the
	/// level-finish effect when the goal is cleared and not yet shown, or else reports the scene as
	/// complete.
	/// </summary>
	void EventChopAnimationComplete()
	{
		if (isShowHealthBar)
		{
			isChopAnimCompleate = true;
			ChopAnimationComplete();
			if (RYGamePlayer.SharedInstance().CanShowDummyRecipe && RYGamePlayer.SharedInstance().isGoalCleared() && !RYGamePlayer.SharedInstance().LEVEL_COMPLETE_SHOWN)
			{
				RYEffectManager.SharedInstance().createLevelFinishAnimation(getCurrentKitchenSet().transform.position);
			}
		}
		else
		{
			if (RYGamePlayer.SharedInstance().isGoalCleared())
			{
				if (!RYGamePlayer.SharedInstance().LEVEL_COMPLETE_SHOWN)
				{
					RYEffectManager.SharedInstance().createLevelFinishAnimation(getCurrentKitchenSet().transform.position);
				}
			}
			else
			{
				GameEventManager.Instance.onEventCompleateEnvtScene(mHideOverlay);	
			}
		}
	}

	/// <summary>
	/// Moves the camera to the next set's stand over 0.7 s and starts the background cross-fade for
	/// half that time. The coroutine is started by name, so renaming UpdateAlpha stops it.
	/// </summary>
	public void MoveCameraToNextRecipe()
	{
		float t = 0.7f;
		RYEnvtCamController.SharedInstance().startMoveCamera(getKetchenSetCameraPossition(), t);
		StartCoroutine("UpdateAlpha", t / 2f);
	}

	/// <summary>
	/// Completes a recipe once both isGoalBarFull and isChopAnimCompleate are set: it clears both,
	/// hides the bar, turns off the flame, and plays the level- or recipe-finish effect.
	/// </summary>
	void ChopAnimationComplete()
	{
		if (isGoalBarFull && isChopAnimCompleate)
		{
			isGoalBarFull = false;
			isChopAnimCompleate = false;

			GameEventManager.Instance.onEventSmokeChange(50f);
			isShowHealthBar = false;

			StartCoroutine(showHealthBar(isShowHealthBar, false));

			currentManager.SetActiveFlame(false);
			GameEventManager.Instance.onEventFinishRecipie();

			if (RYGamePlayer.SharedInstance().isGoalCleared())
			{
				if (!RYGamePlayer.SharedInstance().LEVEL_COMPLETE_SHOWN)
				{
					RYEffectManager.SharedInstance().createLevelFinishAnimation(getCurrentKitchenSet().transform.position);
				}
			}
			else
			{
				RYEffectManager.SharedInstance().createRecipeFinishAnimation(getCurrentKitchenSet().transform.position);
			}

		}
		else if (!isLoop)
		{
			// A chop that arrives while the bar is neither full nor still filling is dropped.
			isChopAnimCompleate = false;
		}
	}

	/// <summary>
	/// Fades the next set's background in and the current set's out over alphaTime. For example,
	/// with AlphaValue 96 and alphaTime 0.35, at 0.175 s both have alpha 48/255. It ends with the
	/// next background at AlphaValue/255 and the current background at 0, and stops on any
	/// exception.
	/// </summary>
	IEnumerator UpdateAlpha(float alphaTime)
	{
		totalTime = 0;
		bool isLooping = true;
		Color tempColor = Color.white;
		while (isLooping)
		{
			try
			{
				totalTime = totalTime + Time.deltaTime;
				if (totalTime < alphaTime)
				{
					float tempAlpha = (AlphaValue / alphaTime) * totalTime;

					tempColor.r = nextFloorColor.r;
					tempColor.g = nextFloorColor.g;
					tempColor.b = nextFloorColor.b;
					tempColor.a = tempAlpha / 255f;
					AlphaBg_2.color = tempColor;

					tempAlpha = AlphaValue - tempAlpha;
					tempColor.r = currentFloorColor.r;
					tempColor.g = currentFloorColor.g;
					tempColor.b = currentFloorColor.b;
					tempColor.a = tempAlpha / 255f;
					AlphaBg_1.color = tempColor;
				}
				else
				{
					tempColor.r = nextFloorColor.r;
					tempColor.g = nextFloorColor.g;
					tempColor.b = nextFloorColor.b;
					tempColor.a = (AlphaValue / 255f);
					AlphaBg_2.color = tempColor;

					tempColor.r = currentFloorColor.r;
					tempColor.g = currentFloorColor.g;
					tempColor.b = currentFloorColor.b;
					tempColor.a = 0;
					AlphaBg_1.color = tempColor;
					isLooping = false;
				}
			}
			catch
			{
				RYUtilities.LogText("Almevia : Unity Reporting : RyEnvtSystem : UpdateAlpha : NullReferenceException");
				isLooping = false;
			}
			yield return null;
		}
		yield return null;
	}

	/// <summary>
	/// Previews the bar after adding score, without changing currentHealth, and caps the preview at
	/// the maximum scale. For example, 40 + 30 of 100 with a max scale of 2 gives 1.4. Exceptions
	/// are swallowed.
	/// </summary>
	public void setHealthPointAlpha(int score)
	{
		try
		{
			if (isShowHealthBar)
			{
				if (currentManager != null)
				{
					if ((currentHealth + score) < currentManager.GetMaxHealth())
					{
						float currentScore = (((currentHealth + score) * 100) / currentManager.GetMaxHealth());
						float currentvalue = ryGoalBarController.GetMaxScale() * currentScore / 100;
						ryGoalBarController.updateGoalBarAlpha(currentvalue);
					}
					else
					{
						ryGoalBarController.updateGoalBarAlpha(ryGoalBarController.GetMaxScale());

					}
				}
			}
		}
		catch
		{
		}
	}
}
