/*
 * Builds and streams a scrolling level map from chunk prefabs, after first making sure the asset
 * bundles the player needs are on the device. StartGame walks the list of bundle URLs one at a
 * time through CheckForAllLink: cached level-map bundles are loaded into the prefab table, and
 * missing ones are downloaded. It then chains the recipe, blocker and context-spine downloads
 * before LoadGame builds the map; a failure raises a dialogue, and closing that dialogue restarts
 * StartGame. Once the map is built, the camera's z position drives UpdateChunks, which keeps the
 * current chunk and its neighbours instantiated, retints the screen and announces city names. The
 * class also places profile pictures, medals, pay gates and gift boxes on level cells, moves the
 * glow pointer to the newest level, and runs a one-second coroutine that keeps the timed gift in
 * sync; ResetValues tears everything down, either partly for a rebuild or fully, including the
 * shared instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using Almevia;
using Almevia.UserInterface;
using DG.Tweening;
using SimpleDiskUtils;

public class RYChunkManager : MonoBehaviour {

	public Sprite lockSprite;
	public Sprite unlockSprite;
	public Sprite MedalSpriteGlow;
	public Sprite MedalSpriteDull;

	/// <summary>
	/// Indexed by the same slot as totalChunksPrefebs; RepossitionTotalChunksPrefebs copies entries
	/// into finalTintColors in display order through CityOrderInLocal.
	/// </summary>
	public Color[] totalTintColors;
	public UnityEngine.UI.Image tintImg;

	/// <summary>
	/// Sized to m_totlalMaxLevelMaps in OnEnable. Slots 0–4 come from Resources, and slots 5–8,
	/// 9–14, 15–18 and 19–22 are filled by the CacheAssetBundleAfter* loaders; a slot whose bundle
	/// was not loaded stays null.
	/// </summary>
	[NonSerialized]
	public GameObject[] totalChunksPrefebs;

	[NonSerialized]
	public GameObject currentlevelAnimation;

	[NonSerialized]
	public RYLeveMapFBPic FBPicPrefeb;

	[NonSerialized]
	public RYLevelMapMedals MedalPrefeb;

	[NonSerialized]
	public RYGiftController giftBoxObj;

	[NonSerialized]
	public GameObject EndCloudsPrefab;

	[NonSerialized]
	public GameObject paygate;

	/// <summary>
	/// The prefab and tint tables reordered into display order, indexed by chunk index rather than
	/// by prefab slot.
	/// </summary>
	GameObject[] finalChunksPrefebs;
	Color[] finalTintColors;

	/// <summary>
	/// Maps a city id taken from the config's display order to a slot in totalChunksPrefebs and
	/// totalTintColors; for example, id 4 reads slot 8 and id 5 reads slot 4.
	/// </summary>
	int[] CityOrderInLocal = { 0, 1, 2, 3, 8, 4, 6, 5, 7, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22 };

	/// <summary>
	/// Live chunk instances, indexed by chunk index. Normally only the current chunk and its two
	/// neighbours hold objects; chunks that have scrolled away keep a reference to their destroyed
	/// object.
	/// </summary>
	RYChunkController[] totalChunks;
	/// <summary>
	/// The three-chunk window: prevChunkIndex can be -1 and nextChunkIndex can equal
	/// totalLevelsCount, so every use checks it against those bounds first.
	/// </summary>
	int currentChunkIndex;
	int nextChunkIndex;
	int prevChunkIndex;
	/// <summary>
	/// Levels per chunk, used to turn a global level number into a chunk index and a local number
	/// from 1 to 20.
	/// </summary>
	int totalLevelsInOneChunk = 20;

	/// <summary>
	/// Spacing of chunks along z: chunk i is placed at z = i * 69, so chunk 2 starts at 138.
	/// </summary>
	float ChunkLenght = 69f;
	/// <summary>
	/// Distance the camera sits behind a level along z when it focuses on that level.
	/// </summary>
	float defaultDistancePos = 7.5f;

	static RYChunkManager m_globalManger;

	int lastUnlockLevel;
	/// <summary>
	/// Holds -1, or the chunk whose next-city name and tint have already fired, so the announcement
	/// plays once each time the camera nears the end of that chunk.
	/// </summary>
	int oncesChunkIndex = -1;
	/// <summary>
	/// The z span of the current chunk; UpdateChunks shifts the chunk window when the camera leaves
	/// it.
	/// </summary>
	float MinRange, MaxRange;
	/// <summary>
	/// Facebook id to picture object, covering friends' pictures and the player's own; a friend id
	/// maps to at most one picture.
	/// </summary>
	Dictionary<string, GameObject> m_FBId_Prefeb_Data = new Dictionary<string, GameObject>();

	GameObject m_GlowParticalObject;
	SpriteRenderer m_LevelGameObject;
	List<int> cityDisplayOrder = new List<int>();

	bool mContextSpineAbove300BundleDownloaded;
	/// <summary>
	/// Re-armed when the camera returns to the middle of a chunk; lets the first city's name replay
	/// when the camera is back at the start of chunk 0.
	/// </summary>
	bool once;
	bool isAlreadyLoaded;
	bool isLoadLevelMap;
	/// <summary>
	/// The level cell whose medals were hidden for animation by CreateMedals; animateMedals plays
	/// them before the pointer moves.
	/// </summary>
	RYLevelController lastMedalHolderCell;
	/// <summary>
	/// Camera target and duration stored by setCamMoveData and replayed when the pointer tween
	/// starts in ParticalMoveStart.
	/// </summary>
	Vector3 CamMoveData_camPos;
	float CamMoveDataInTime;
	/// <summary>
	/// Records an UpdateLevelPointer call made before the map was built; CheckForLoadOld and
	/// waitingFunction replay it after LoadGame.
	/// </summary>
	bool isAlredyUpdatePointerCalled;
	bool isCalledFromFB;
	List<RYFriendLevelInfo> friendsLevelInfo;
	RYLeveMapFBPic myProfilePrefeb;
	string myFbId;
	bool isVeryFirstLaunch;
	bool isCrossLastLevel;
	RYAssetData currentBundleType;
	string currentUrl;
	/// <summary>
	/// Position in ryAssetData during the bundle walk; it is reset to 0 when the walk ends or
	/// restarts.
	/// </summary>
	int BundleIndex;
	List<RYAssetData> ryAssetData;
	RYGiftController TimedGiftController;
	Dictionary<string, GameObject> giftDictionary;
	bool isProfilePicMoving;
	bool isGiftClamScreenOpen;
	GameObject endCloudObj;
	bool isLevelClickAlow;
	BundleLoadingFailedReasion bundleLoadFailedReasion;
	/// <summary>
	/// Callback kept from the first StartGame call that supplied one, so a retry with the same
	/// callback still reports success once the map is built.
	/// </summary>
	System.Action<bool> mCallback;
	float mCurrentlyDownloadedRecipesCount;
	float mTotalRecipesToDownloadCount;
	float mCurrentlyDownloadedBlockersCount;
	float mTotalBlockersToDownloadCount;
	/// <summary>
	/// Total shown in the download counter: the level-map URLs plus one each for pending recipe,
	/// blocker and context-spine downloads.
	/// </summary>
	int mTotalAssetBundleToDownload;
	/// <summary>
	/// Duration for pointer and camera moves. It is 7 during the first-launch glide; SetGlowSize
	/// hides the glow while it is above 2, and removeExtraChunk sets it back to 2.
	/// </summary>
	float inTime = 2f;
	int m_totlalMaxLevelMaps = 23;
	/// <summary>
	/// Counts chunks, not levels: it is multiplied by totalLevelsInOneChunk to get the last level
	/// shown. It starts at 5 for the built-in prefabs and is raised by each bundle loader.
	/// </summary>
	int totalLevelsCount = 5;
	/// <summary>
	/// -1 when no timed gift is shown; otherwise the level whose gift sits beside the camera.
	/// </summary>
	int TimedGiftLevelNo = -1;
	Coroutine mEveryOneSecRoutine;

	/// <summary>
	/// Cached wait objects, reused by the coroutines so that each yield does not allocate a new
	/// instruction.
	/// </summary>
	WaitForSeconds mWait01 = new WaitForSeconds(0.1f);
	WaitForSeconds mWait02 = new WaitForSeconds(0.2f);
	WaitForSeconds mWait03 = new WaitForSeconds(0.3f);
	WaitForSeconds mWait04 = new WaitForSeconds(0.4f);
	WaitForSeconds mWait1Sec = new WaitForSeconds(1f);

	/// <summary>
	/// The last loading failure. When the dialogue closes, EventOnSimpleDialogueClose restarts
	/// StartGame only for the two failure values.
	/// </summary>
	enum BundleLoadingFailedReasion
	{
		eNone = 0,
		eInternetProblem = 1,
		eLowMemoryProblem = 2,
	}

	/// <summary>
	/// Registers the shared instance, loads the built-in prefabs and sizes the tables. Slots 5 to
	/// 22 are filled later by the bundle loaders, so LoadGame must not run before the required
	/// bundles have been walked.
	/// </summary>
	public void OnEnable()
	{
		m_globalManger = this;

		levelMapScreen = transform.parent.gameObject.GetComponent<RYLevelMapScreen>();

		totalChunksPrefebs = new GameObject[m_totlalMaxLevelMaps];
		totalChunksPrefebs[0] = Resources.Load("LevelMapModels/France_Level_Map") as GameObject;
		totalChunksPrefebs[1] = Resources.Load("LevelMapModels/Egypt_Level_Map") as GameObject;
		totalChunksPrefebs[2] = Resources.Load("LevelMapModels/Europe_Level_Map") as GameObject;
		totalChunksPrefebs[3] = Resources.Load("LevelMapModels/Barcelona_Level_Map") as GameObject;
		totalChunksPrefebs[4] = Resources.Load("LevelMapModels/China_Level_Map") as GameObject;

		currentlevelAnimation = Resources.Load("LevelMapModels/Highlight") as GameObject;
		FBPicPrefeb = (Resources.Load("LevelMapModels/PicPrefeb") as GameObject).GetComponent<RYLeveMapFBPic>();
		MedalPrefeb = (Resources.Load("LevelMapModels/MedalParent") as GameObject).GetComponent<RYLevelMapMedals>();
		giftBoxObj = (Resources.Load("LevelMapModels/GiftBox") as GameObject).GetComponent<RYGiftController>();

		EndCloudsPrefab = Resources.Load("LevelMapModels/EndClouds") as GameObject;

		totalChunks = new RYChunkController[totalChunksPrefebs.Length];
		cityDisplayOrder = new List<int>();
		m_FBId_Prefeb_Data = new Dictionary<string, GameObject>();

		// Target local positions for the three medals, in order left, centre and right, used by
		// animateMedals after a level is finished.
		medal_LocalPos = new Vector3[3];
		medal_LocalPos[0] = new Vector3(-62f, -62f, 0f);
		medal_LocalPos[1] = new Vector3(0f, -74, 0f);
		medal_LocalPos[2] = new Vector3(62f, -62f, 0f);
	}

	void AssetBundleLoadingInProgress(float value)
	{
		levelMapScreen.EventProgressLoadingBar(value);
	}
	/// <summary>
	/// Completion callback for downloadAssetBundles. A level-map bundle must also be loaded into
	/// the prefab table before the walk moves on; other bundle types just advance BundleIndex.
	/// </summary>
	void AssetBundleLoadSuccess(bool isSuccess)
	{
		if (isSuccess)
		{
			if (currentBundleType.BUNDLE_TYPE == AlmeviaAssetBundleType.eLevelMapBundle)
			{
				loadFromAssetAsync(delegate (bool status)
				{
					BundleIndex++;
					CheckForAllLink();
				});
			}
			else
			{
				BundleIndex++;
				CheckForAllLink();
			}
			
		}
		else
		{
			// The progress bar is reset before the dialogue appears; the retry is driven by
			// EventOnSimpleDialogueClose reading bundleLoadFailedReasion.
			levelMapScreen.EventProgressLoadingBar(0f);
			bundleLoadFailedReasion = BundleLoadingFailedReasion.eInternetProblem;
			// A failed special-event bundle shows no dialogue and no retry; loading moves on to the
			// next bundle.
			if (currentBundleType.BUNDLE_TYPE != AlmeviaAssetBundleType.eSpecialEventAssetBundle)
			{
				displayCheckYourMobileDataorProxy();
			}
			else
			{
				bundleLoadFailedReasion = BundleLoadingFailedReasion.eNone;
				BundleIndex++;
				CheckForAllLink();
			}
		}
	}

	/// <summary>
	/// Stops the loading chain; the retry happens once the player dismisses the low-memory
	/// dialogue.
	/// </summary>
	void AssetBundleLoadFailedLowMemory()
	{
		levelMapScreen.EventProgressLoadingBar(0f);
		bundleLoadFailedReasion = BundleLoadingFailedReasion.eLowMemoryProblem;
		displayLowMemoryWarningDialogue();
	}

	/// <summary>
	/// Shows the shared failure dialogue; its close event is what triggers the retry.
	/// </summary>
	void displayCheckYourMobileDataorProxy()
	{
		Dictionary<string, object> dataValue = new Dictionary<string, object>();
		dataValue["alert_type"] = SimpleAlertTypes.eCommonFailure;
		dataValue["title"] = "no_mobile_data_proxy_title";
		dataValue["desc"] = "no_mobile_data_proxy_desc";
		RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dataValue);
	}

	void displayLowMemoryWarningDialogue()
	{
		Dictionary<string, object> dataValue = new Dictionary<string, object>();
		dataValue["alert_type"] = SimpleAlertTypes.eLowMemoryWarning;
		dataValue["title"] = "low_memory_title";
		dataValue["desc"] = "low_memory_desc";
		RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dataValue);
	}

	void loadFromAsset()
	{
	}

	/// <summary>
	/// Dispatches on currentBundleType.BUNDLE_ID, so the caller must set currentBundleType and
	/// currentUrl before calling; each branch fills its group of prefab slots and then calls
	/// inLoadedCallback with true.
	/// </summary>
	void loadFromAssetAsync(System.Action<bool> inLoadedCallback)
	{
		if (currentBundleType.BUNDLE_ID == AlmeviaAssetBundle.eAssetBundleAfter100)
		{
			CacheAssetBundleAfter100(delegate (bool cached100)
			{
				if (inLoadedCallback != null)
				{
					inLoadedCallback(true);
				}
			});
		}
		else if (currentBundleType.BUNDLE_ID == AlmeviaAssetBundle.eAssetBundleAfter180)
		{
			CacheAssetBundleAfter180(delegate (bool cached180) {

				if (inLoadedCallback != null)
				{
					inLoadedCallback(true);
				}
			});
		}
		else if (currentBundleType.BUNDLE_ID == AlmeviaAssetBundle.eAssetBundleAfter300)
		{
			CacheAssetBundleAfter300(delegate (bool cached300) {

				if (inLoadedCallback != null)
				{
					inLoadedCallback(true);
				}
			});
		}
		else if (currentBundleType.BUNDLE_ID == AlmeviaAssetBundle.eAssetBundleAfter380)
		{
			CacheAssetBundleAfter380(delegate (bool cached380) {

				if (inLoadedCallback != null)
				{
					inLoadedCallback(true);
				}
			});
		}

	}

	/// <summary>
	/// Loads the cached bundle at currentUrl, puts its four maps into slots 5–8 and raises the
	/// chunk count to 23 - 14 = 9, which shows levels 1 to 180.
	/// </summary>
	void CacheAssetBundleAfter100(System.Action<bool> inLoadedCallback)
	{
		
		RYAssetBundleManager.SharedInstance().loadCachedAssetBundle(currentUrl, AlmeviaAssetBundle.eAssetBundleAfter100, delegate (bool status)
			{
		
				GameObject Level101Map = RYAssetBundleManager.SharedInstance().getPrefebByName("Carnival_Level_Map", AlmeviaAssetBundle.eAssetBundleAfter100);
				GameObject Level120Map = RYAssetBundleManager.SharedInstance().getPrefebByName("Huwai_Level_Map", AlmeviaAssetBundle.eAssetBundleAfter100);
				GameObject Level140Map = RYAssetBundleManager.SharedInstance().getPrefebByName("Japan_Level_Map", AlmeviaAssetBundle.eAssetBundleAfter100);
				GameObject MexicoLevelMap = RYAssetBundleManager.SharedInstance().getPrefebByName("Mexico_Level_Map", AlmeviaAssetBundle.eAssetBundleAfter100);

				totalChunksPrefebs[5] = Level101Map;
				totalChunksPrefebs[6] = Level120Map;
				totalChunksPrefebs[7] = Level140Map;
				totalChunksPrefebs[8] = MexicoLevelMap;

				totalLevelsCount = m_totlalMaxLevelMaps -14; //9

				if (inLoadedCallback != null)
				{
					inLoadedCallback(true);
				}
				
			});
		
	}

	/// <summary>
	/// Puts six maps into slots 9–14 and raises the chunk count to 23 - 8 = 15, which shows levels
	/// up to 300.
	/// </summary>
	void CacheAssetBundleAfter180(System.Action<bool> inLoadedCallback)
	{
		
		RYAssetBundleManager.SharedInstance().loadCachedAssetBundle(currentUrl, AlmeviaAssetBundle.eAssetBundleAfter180, delegate (bool status)
			{
				
				GameObject Level180MapOne = RYAssetBundleManager.SharedInstance().getPrefebByName("Brazil_Level_Map", AlmeviaAssetBundle.eAssetBundleAfter180);

				GameObject Level180MapTwo = RYAssetBundleManager.SharedInstance().getPrefebByName("Indian_Level_Map", AlmeviaAssetBundle.eAssetBundleAfter180);

				GameObject Level180MapThree = RYAssetBundleManager.SharedInstance().getPrefebByName("Winter_Level_Map", AlmeviaAssetBundle.eAssetBundleAfter180);

				GameObject Level180MapFour = RYAssetBundleManager.SharedInstance().getPrefebByName("Thailand_Level_Map", AlmeviaAssetBundle.eAssetBundleAfter180);

				GameObject Level180MapFive = RYAssetBundleManager.SharedInstance().getPrefebByName("Jungle_Level_Map", AlmeviaAssetBundle.eAssetBundleAfter180);

				GameObject Level180MapSix = RYAssetBundleManager.SharedInstance().getPrefebByName("Tribal_Level_Map", AlmeviaAssetBundle.eAssetBundleAfter180);

		
				totalChunksPrefebs[9] = Level180MapOne;
				totalChunksPrefebs[10] = Level180MapTwo;
				totalChunksPrefebs[11] = Level180MapThree;
				totalChunksPrefebs[12] = Level180MapFour;
				totalChunksPrefebs[13] = Level180MapFive;
				totalChunksPrefebs[14] = Level180MapSix;

				totalLevelsCount = m_totlalMaxLevelMaps - 8;   //15

				if (inLoadedCallback != null)
				{
					inLoadedCallback(true);
				}
				
		});
		
	}

	/// <summary>
	/// Puts four maps into slots 15–18, then sizes the map from the configured level total, capped
	/// at 19 chunks.
	/// </summary>
	void CacheAssetBundleAfter300(System.Action<bool> inLoadedCallback)
	{
		
		RYAssetBundleManager.SharedInstance().loadCachedAssetBundle(currentUrl, AlmeviaAssetBundle.eAssetBundleAfter300, delegate (bool status)
			{
		
				GameObject lava_levelMap =  RYAssetBundleManager.SharedInstance().getPrefebByName("Lava_Level_Map", AlmeviaAssetBundle.eAssetBundleAfter300);

				GameObject turkey_levelMap = RYAssetBundleManager.SharedInstance().getPrefebByName("Turkey_Level_Map_New", AlmeviaAssetBundle.eAssetBundleAfter300);

				GameObject modern_japan_levelMap = RYAssetBundleManager.SharedInstance().getPrefebByName("Modern_Japan_Level_Map", AlmeviaAssetBundle.eAssetBundleAfter300);

				GameObject russia_levelMap = RYAssetBundleManager.SharedInstance().getPrefebByName("Russia_Level_Map", AlmeviaAssetBundle.eAssetBundleAfter300);

				totalChunksPrefebs[15] = lava_levelMap;
				totalChunksPrefebs[16] = turkey_levelMap;
				totalChunksPrefebs[17] = modern_japan_levelMap;
				totalChunksPrefebs[18] = russia_levelMap;

				float totalLevel = RYConfigManager.SharedInstance().getTotalLevelCount();
				// Example: 350 levels / 19 = 18.42, rounded up to 19 chunks; 300 levels gives
				// 15.79, rounded up to 16.
				float factorOfChunk = totalLevel / 19;
				int chunkNeeded = Convert.ToInt32(Mathf.Ceil(factorOfChunk));

				totalLevelsCount = Mathf.Min(chunkNeeded, m_totlalMaxLevelMaps - 4);  // 19

				if (inLoadedCallback != null)
				{
					inLoadedCallback(true);
				}
		});
	}

	/// <summary>
	/// Puts the last four maps into slots 19–22 and sizes the map from the level total at 20 levels
	/// per chunk, capped at all 23 slots.
	/// </summary>
	void CacheAssetBundleAfter380(System.Action<bool> inLoadedCallback)
	{
		
		RYAssetBundleManager.SharedInstance().loadCachedAssetBundle(currentUrl, AlmeviaAssetBundle.eAssetBundleAfter380, delegate (bool status)
			{
				GameObject london_levelMap = RYAssetBundleManager.SharedInstance().getPrefebByName("London_Level_Map", AlmeviaAssetBundle.eAssetBundleAfter380);

				GameObject dubai_levelMap = RYAssetBundleManager.SharedInstance().getPrefebByName("Dubai_Level_Map", AlmeviaAssetBundle.eAssetBundleAfter380);

				GameObject australia_levelMap = RYAssetBundleManager.SharedInstance().getPrefebByName("Australia_Level_Map", AlmeviaAssetBundle.eAssetBundleAfter380);

				GameObject peru_levelMap = RYAssetBundleManager.SharedInstance().getPrefebByName("Peru_Level_Map", AlmeviaAssetBundle.eAssetBundleAfter380);

				totalChunksPrefebs[19] = london_levelMap;
				totalChunksPrefebs[20] = dubai_levelMap;
				totalChunksPrefebs[21] = australia_levelMap;
				totalChunksPrefebs[22] = peru_levelMap;

				float totalLevel = RYConfigManager.SharedInstance().getTotalLevelCount();
				// Example: 430 levels / 20 = 21.5, rounded up to 22 chunks; 500 levels would give
				// 25, capped at 23.
				float factorOfChunk = totalLevel / 20;
				int chunkNeeded = Convert.ToInt32(Mathf.Ceil(factorOfChunk));

				totalLevelsCount = Mathf.Min(chunkNeeded, m_totlalMaxLevelMaps);
				if (inLoadedCallback != null)
				{
					inLoadedCallback(true);
				}
		});
	}

	/// <summary>
	/// Returns the instance registered in OnEnable; after a full ResetValues this is null until the
	/// component is enabled again, and the only effect here is a log line.
	/// </summary>
	public static RYChunkManager SharedInstance()
	{
		if (m_globalManger == null)
		{
			RYUtilities.LogText("ChunkManager is null");
		}
		return m_globalManger;
	}

	/// <summary>
	/// Builds the display-order tables for every chunk up to totalLevelsCount from the config's
	/// city order, translating each city id through CityOrderInLocal; the chunk index becomes the
	/// index into the final tables.
	/// </summary>
	void RepossitionTotalChunksPrefebs()
	{
		cityDisplayOrder = RYConfigManager.SharedInstance().getCitiesDisplayOrder();
		GameObject[] chunksPrefebs = new GameObject[totalChunksPrefebs.Length];
		Color[] tintsColor = new Color[totalTintColors.Length];
		for (int i = 0; i < totalLevelsCount; i++)
		{
			if( i < cityDisplayOrder.Count )
			{
				// Example: if display slot 4 holds city id 4, chunk 4 takes the prefab and tint
				// stored at slot 8.
				chunksPrefebs[i] = totalChunksPrefebs[CityOrderInLocal[cityDisplayOrder[i]]];
				tintsColor[i] = totalTintColors[CityOrderInLocal[cityDisplayOrder[i]]];
			}
			else
			{
				chunksPrefebs[i] = totalChunksPrefebs[cityDisplayOrder[0]];
				tintsColor[i] = totalTintColors[cityDisplayOrder[0]];
			}
		}

		finalChunksPrefebs = chunksPrefebs;
		finalTintColors = tintsColor;
	}

	/// <summary>
	/// Requests friends' levels asynchronously. If the map is already built when the reply arrives,
	/// the friend pictures of the current chunk are rebuilt; otherwise CreateChunk places them as
	/// chunks are created.
	/// </summary>
	void InitializeFBIdwithLevelNoDis()
	{
		RYSocialItemManager.SharedInstance().GetFriendsLevels(delegate (bool status, List<RYFriendLevelInfo> resp)
			{
				if (status)
				{
					friendsLevelInfo = resp;
					if (isAlreadyLoaded && friendsLevelInfo != null)
					{
						clearFBIdDictonary();                           // clear all the previous user fb data
						createFbProfilePic(currentChunkIndex);
					}
				}
			});

	}

	/// <summary>
	/// Called when the gift claim screen closes; only acts if this class opened the screen, and
	/// then checks whether the newest level starts a new world.
	/// </summary>
	public void EventAfterGiftClameClosed()
	{
		if (isGiftClamScreenOpen)
		{
			isGiftClamScreenOpen = false;
			if (CheckForNewWorldOpen(lastUnlockLevel))
			{
				StartCoroutine(showNewWorldScreen());
			}
		}
	}

	/// <summary>
	/// Re-registers the player's own picture and rebuilds friend pictures for the current chunk
	/// only; neighbouring chunks keep the pictures they already had.
	/// </summary>
	public void UpdateFbData()
	{
		UpdateMyFBData();

		if (friendsLevelInfo != null)
		{
			clearFBIdDictonary();                           // clear all the previous user fb data
			createFbProfilePic(currentChunkIndex);
		}
	}

	/// <summary>
	/// Ignored unless the level map is the current UI. On the level map it refreshes Facebook
	/// pictures when the player is logged in, and after a loading failure it restarts StartGame.
	/// </summary>
	void EventOnSimpleDialogueClose(int data)
	{
		if (RYUserInterfaceManager.SharedInstance().CURRENT_UI != null &&
			RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE == UserInterfaceStates.LevelMap)
		{

			if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN && RYFacebookManager.SharedInstance().CurrentUser != null)
			{
				UpdateFbData();
			}

			if (bundleLoadFailedReasion == BundleLoadingFailedReasion.eInternetProblem || bundleLoadFailedReasion == BundleLoadingFailedReasion.eLowMemoryProblem)
			{
				StartCoroutine(WaitToRecallStartGame());
			}
		}
	}

	/// <summary>
	/// Short delay so that the dialogue has finished closing before the loading chain starts again
	/// with the stored callback.
	/// </summary>
	IEnumerator WaitToRecallStartGame()
	{
		yield return mWait02;
		StartCoroutine(StartGame(mCallback));
	}

	/// <summary>
	/// Drops the event subscriptions added by StartGame; ResetValues drops the same four.
	/// </summary>
	void OnDisable()
	{
		GameEventManager.Instance.EventOnSimpleDialogueClose  -= EventOnSimpleDialogueClose;
		RYFacebookManager.SharedInstance().OnProfilePicReceivedDelegate -= OnProfilePicReceivedDelegate;
		GameEventManager.Instance.EventTimerGiftSystemStarted -= EventTimerGiftSystemStarted;
		GameEventManager.Instance.EventOfferPackShow -= EventOfferPackShow;
	}

	/// <summary>
	/// Entry point for showing the map: subscribes to events, clears the failure reason and starts
	/// either the URL walk or, when there are no URLs, the recipe and blocker chain. The work is
	/// started synchronously, and the coroutine yields only once afterwards.
	/// </summary>
	public IEnumerator StartGame(System.Action<bool> inCallback)
	{		
		RYEnvtCamController.SharedInstance().setCameraActiveState(true);
		giftDictionary = new Dictionary<string, GameObject>();
		if (inCallback != null)
		{
			mCallback = inCallback;
		}
		// Removing each handler before adding it keeps a single subscription when StartGame runs
		// again on a retry.
		GameEventManager.Instance.EventOnSimpleDialogueClose -= EventOnSimpleDialogueClose;
		GameEventManager.Instance.EventOnSimpleDialogueClose += EventOnSimpleDialogueClose;
		RYFacebookManager.SharedInstance().OnProfilePicReceivedDelegate -= OnProfilePicReceivedDelegate;
		RYFacebookManager.SharedInstance().OnProfilePicReceivedDelegate += OnProfilePicReceivedDelegate;
		GameEventManager.Instance.EventTimerGiftSystemStarted -= EventTimerGiftSystemStarted;
		GameEventManager.Instance.EventTimerGiftSystemStarted += EventTimerGiftSystemStarted;
		GameEventManager.Instance.EventOfferPackShow -= EventOfferPackShow;
		GameEventManager.Instance.EventOfferPackShow += EventOfferPackShow;
		bundleLoadFailedReasion = BundleLoadingFailedReasion.eNone;
		ryAssetData = RYAssetBundleManager.SharedInstance().GetUrlForDownloadingAsset();
		if (ryAssetData == null || ryAssetData.Count == 0)
		{
			CheckForLoad();
		}
		else
		{
			BundleIndex = 0;
			CheckForAllLink(true);
		}
		yield return null;
	}
    /// <summary>
    /// Picks the level window passed to the config. A player at level 100 or below gets (1, 0);
    /// levels 101–180 get (1, 180); 181–300 get (180, 300); 301–380 get (300, 380); 381–400 get
    /// (380, 400); and above 400 get (400, 480). Example: level 250 queries (180, 300).
    /// </summary>
    List<Almevia.RecipeType> getUnAvailableRecipesList()
    {
        int currentLevel = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
        int levelRange = 0;
        int minRange = 1;
        if (currentLevel > 100)
        {
            levelRange = 180;
        }
        if (currentLevel > 180)
        {
            levelRange = 300;
            minRange = 180;
        }
        if (currentLevel > 300)
        {
            levelRange = 380;
            minRange = 300;
        }
        if (currentLevel > 380)
        {
            levelRange = 400;
            minRange = 380;
        }
        if (currentLevel > 400)
        {
            levelRange = 480;
            minRange = 400;
        }
        List<RecipeType> recipesForThisLevel = RYConfigManager.SharedInstance().GetUnAvailableRecipes(minRange,levelRange);

        return recipesForThisLevel;
    }

    /// <summary>
    /// First step of the post-URL chain: sums the sizes of the recipe bundles not yet on the
    /// device, checks disk space, downloads them, and then continues to the blockers. The disk
    /// check also runs when the list is empty, with a requirement of 0.
    /// </summary>
    public void DownloadRecipeAssetBundles()
    {
        float requiredMemory = 0;
        List<RecipeType> recipesForThisLevel = getUnAvailableRecipesList();
	 	mTotalRecipesToDownloadCount = recipesForThisLevel.Count;
        for (int i = 0; i < recipesForThisLevel.Count; i++)
        {
            double sizeInMb = System.Convert.ToDouble(RYConfigManager.SharedInstance().GetRecipesBundleDetails(recipesForThisLevel[i], RecipeBundleDetails.eSize));
            requiredMemory += (float)sizeInMb;
        }
        if (!CheckForSufficientMemory(requiredMemory))
        {
            AssetBundleLoadFailedLowMemory();
        }
        else
        if (recipesForThisLevel.Count > 0)
        {
            RYAssetBundleManager.SharedInstance().LoadAllRequiredRecipeTypeBundles(recipesForThisLevel, delegate (bool val)
            {
                if (val)
                {
                    DownloadBlockersAssetBundles();
                }
                else
                {
                    RYUtilities.LogWarning("Recipe skeleton data missing");
                    bundleLoadFailedReasion = BundleLoadingFailedReasion.eInternetProblem;
                    displayCheckYourMobileDataorProxy();
                }
            }, DownloadProgressUpdateForRecipeAssets);
        }
        else
        {
            DownloadBlockersAssetBundles();
        }
    }


    /// <summary>
    /// Same pattern for ingredient blockers, using the same level windows up to (380, 400); on
    /// success it continues to the context-spine bundle.
    /// </summary>
    public void DownloadBlockersAssetBundles()
    {
        float requiredMemory = 0;
        int currentLevel = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
        int levelRange = 0;
        int minRange = 1;
        if (currentLevel > 100)
        {
            levelRange = 180;  
        }
        if (currentLevel > 180)
        {
            levelRange = 300;
            minRange = 180;
        }
        if (currentLevel > 300)
        {
            levelRange = 380;
            minRange = 300;
        }
        if (currentLevel > 380)
        {
            levelRange = 400;
            minRange = 380;
        }
        List<IngredientBlockers> blockersForThisLevel = RYConfigManager.SharedInstance().GetUnAvailableBlockers(minRange,levelRange);
		mTotalBlockersToDownloadCount = blockersForThisLevel.Count;
        for (int i = 0; i < blockersForThisLevel.Count; i++)
        {
            double sizeInMb = System.Convert.ToDouble(RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(blockersForThisLevel[i], RecipeBundleDetails.eSize));
            requiredMemory += (float)sizeInMb;
        }
        if (!CheckForSufficientMemory(requiredMemory))
        {
            AssetBundleLoadFailedLowMemory();
        }
        else
        if (blockersForThisLevel.Count > 0)
        {
            RYAssetBundleManager.SharedInstance().LoadAllRequiredIngredientBlockerBundles(blockersForThisLevel, delegate (bool val)
            {
                if (val)
                {
                    LoadContextSpineAbove300Bundle();
                }
                else
                {
                    RYUtilities.LogWarning("asset bundle didnt download");
                    bundleLoadFailedReasion = BundleLoadingFailedReasion.eInternetProblem;
                    displayCheckYourMobileDataorProxy();
                }
            }, DownloadProgressUpdateForBlockersAssets);
        }
        else
        {
            LoadContextSpineAbove300Bundle();
        }
    }

    /// <summary>
    /// Runs only once at least 100 levels are completed; below that it goes straight to building
    /// the map.
    /// </summary>
    void LoadContextSpineAbove300Bundle()
    {
        if (Convert.ToInt32(RYUserConfigManager.SharedInstance().LevelProgress.Count) >= 100)
        {
            float requiredMemory = 0;
            string localContextPath = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(AlmeviaAssetBundleType.eContextSpineAbove300);
            int localContextVersion = Convert.ToInt32(RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(AlmeviaAssetBundleType.eContextSpineAbove300, RecipeBundleDetails.eVersion));
            bool localContextIsLocalBundle = (bool) RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(AlmeviaAssetBundleType.eContextSpineAbove300, RecipeBundleDetails.eBundle);

            double sizeInMb = System.Convert.ToDouble(RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(AlmeviaAssetBundleType.eContextSpineAbove300, RecipeBundleDetails.eSize));
            requiredMemory += (float)sizeInMb;
            if (!CheckForSufficientMemory(requiredMemory))
            {
                AssetBundleLoadFailedLowMemory();
            }
            else
            {                
                RYAssetBundleManager.SharedInstance().LoadRemoteBundles(AlmeviaAssetBundleType.eContextSpineAbove300, CompletionHandlerForContextSpineNew);
            }
        }
        else
        {
            CheckForLoadOld();
        }
    }

    /// <summary>
    /// Loads the context-spine bundle from the stream or from the downloaded copy, depending on the
    /// config's bundle flag. A failed load shows the network dialogue.
    /// </summary>
    private void CompletionHandlerForContextSpineNew(bool val)
    {

        string localContextPath = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(AlmeviaAssetBundleType.eContextSpineAbove300);
        int localContextVersion = Convert.ToInt32(RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(AlmeviaAssetBundleType.eContextSpineAbove300, RecipeBundleDetails.eVersion));
        bool localContextIsLocalBundle = (bool)RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(AlmeviaAssetBundleType.eContextSpineAbove300, RecipeBundleDetails.eBundle);

        if (!localContextIsLocalBundle)
        {
            RYAssetBundleManager.SharedInstance().loadCachedAssetBundleFromStream(localContextPath, AlmeviaAssetBundleType.eContextSpineAbove300, delegate (bool obj)
            {
                mContextSpineAbove300BundleDownloaded = val;
                if (!obj)
                {
                    displayCheckYourMobileDataorProxy();
                }
            });
        }
        else
        {
            RYAssetBundleManager.SharedInstance().loadCachedAssetBundleForDownloadedAsset(localContextPath, AlmeviaAssetBundleType.eContextSpineAbove300, delegate (bool obj)
            {
                mContextSpineAbove300BundleDownloaded = val;

                if (!obj)
                {
                    displayCheckYourMobileDataorProxy();
                }
            });
        }

        // The map build starts here without waiting for either load callback above.
        CheckForLoadOld();
    }


    /// <summary>
    /// Called once per recipe bundle. It moves the bar to the fraction of recipe bundles done and
    /// the counter to one or two past the URL count.
    /// </summary>
    void DownloadProgressUpdateForRecipeAssets(AlmeviaAssetBundleType assetType, bool val)
    {
        if (val)
        {
            float progressAmount = 100;
            mCurrentlyDownloadedRecipesCount = mCurrentlyDownloadedRecipesCount + 1;
            if (mTotalRecipesToDownloadCount == 0)
            {

            }
            else
            {
                progressAmount = mCurrentlyDownloadedRecipesCount / mTotalRecipesToDownloadCount;
            }
            AssetBundleLoadingInProgress(progressAmount);
            // Example: 3 URLs and 4 recipe bundles; after 2 bundles the fraction is 0.5 and the
            // counter shows 4, and after all 4 it shows 5. ShowDownloadProgressCount clamps the
            // counter to the total.
            int currentLoadCount = progressAmount < 1 ? ryAssetData.Count +1 : ryAssetData.Count + 2;
            ShowDownloadProgressCount(currentLoadCount, mTotalAssetBundleToDownload);

        }

    }

    /// <summary>
    /// Blocker version of the recipe progress handler; its counter shows the URL count until all
    /// blockers are done, then one more.
    /// </summary>
    void DownloadProgressUpdateForBlockersAssets(AlmeviaAssetBundleType assetType, bool val)
    {
        if (val)
        {
            float progressAmount = 100;
            mCurrentlyDownloadedBlockersCount = mCurrentlyDownloadedBlockersCount + 1;
            if (mTotalBlockersToDownloadCount == 0)
            {

            }
            else
            {
                progressAmount = mCurrentlyDownloadedBlockersCount / mTotalBlockersToDownloadCount;
            }
            AssetBundleLoadingInProgress(progressAmount);

            int currentLoadCount = progressAmount < 1 ? ryAssetData.Count  : ryAssetData.Count + 1;
            ShowDownloadProgressCount(currentLoadCount, mTotalAssetBundleToDownload);

        }

    }

    

    /// <summary>
    /// Keeps the counter from exceeding its total, for example 6 of 5 becomes 5 of 5.
    /// </summary>
    void ShowDownloadProgressCount(int currentCount, int totalCount)
    {
        if (levelMapScreen != null)
        {
            if (currentCount > totalCount)
            {
                currentCount = totalCount;
            }
            levelMapScreen.EventToShowLoadingCount(currentCount,totalCount);

		}
    }

    /// <summary>
    /// Processes ryAssetData[BundleIndex] and re-enters itself through callbacks until the list is
    /// exhausted, then hands over to CheckForLoad. The total bundle count is recomputed on every
    /// call but stored only on the first call from StartGame.
    /// </summary>
    void CheckForAllLink(bool fromStartGame = false)
	{
        List<RecipeType> recipesForThisLevel = getUnAvailableRecipesList();

        int currentLevel = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
        int levelRange = 0;
        int minRange = 1;
        if (currentLevel > 100)
        {
            levelRange = 180;
        }
        if (currentLevel > 180)
        {
            levelRange = 300;
            minRange = 180;
        }
        if (currentLevel > 300)
        {
            levelRange = 380;
            minRange = 300;
        }
        if (currentLevel > 380)
        {
            levelRange = 400;
            minRange = 380;
        }
        List<IngredientBlockers> blockersForThisLevel = RYConfigManager.SharedInstance().GetUnAvailableBlockers(minRange,levelRange);

        // Recipes and blockers count as one download each however many bundles they hold; the
        // context spine adds one when its current version is missing and at least 100 levels are
        // completed.
        int assetBundleCountInRecipesAndBlockersBundle = 0;
        if (recipesForThisLevel.Count > 0)
        {
            assetBundleCountInRecipesAndBlockersBundle = 1;
        }
        if (blockersForThisLevel.Count > 0)
        {
            assetBundleCountInRecipesAndBlockersBundle ++;
        }

        string localContextPath = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(AlmeviaAssetBundleType.eContextSpineAbove300);
        int localContextVersion = Convert.ToInt32(RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(AlmeviaAssetBundleType.eContextSpineAbove300, RecipeBundleDetails.eVersion));

        if (!RYAssetBundleManager.SharedInstance().checkIfAssetAvailable(localContextPath, localContextVersion))
        {
            if (RYUserConfigManager.SharedInstance().LevelProgress.Count >= 100)
            {
                assetBundleCountInRecipesAndBlockersBundle ++;
            }
        }

        
        // save the count
        if (fromStartGame)
        {
            // Example: 2 URLs plus pending recipes and blockers gives a counter total of 4.
            mTotalAssetBundleToDownload = assetBundleCountInRecipesAndBlockersBundle + ryAssetData.Count;
        }

		// currentUrl is set before any load, because the CacheAssetBundleAfter* loaders read it.
		if (BundleIndex < ryAssetData.Count)
		{
			currentUrl = ryAssetData[BundleIndex].BUNDLE_URL;
			// A cached level-map bundle is loaded into the prefab table; a cached bundle of any
			// other type is simply skipped.
			if (RYAssetBundleManager.SharedInstance().checkIfAssetAvailable(ryAssetData[BundleIndex].BUNDLE_URL, 1))
			{
                if (ryAssetData[BundleIndex].BUNDLE_TYPE == AlmeviaAssetBundleType.eLevelMapBundle)
                {
                    currentBundleType = ryAssetData[BundleIndex];

                    if (fromStartGame)
                    {
                        levelMapScreen.ShowSplashScreenInLevelMap(true, true,false);
                    }
                    else
                    {
                        levelMapScreen.ShowSplashScreenInLevelMap(true, false,false);
                    }

                    loadFromAssetAsync(delegate (bool status)
                    {
                        BundleIndex++;
                        CheckForAllLink();
                    });
                }
                else
				{
					BundleIndex++;
					CheckForAllLink();
				}
            }
			else
			{
                // Missing bundle: the splash shows its download state, and after the disk-space
                // check the download's progress and completion go to AssetBundleLoadingInProgress
                // and AssetBundleLoadSuccess.
                currentBundleType = ryAssetData[BundleIndex];
                levelMapScreen.ShowSplashScreenInLevelMap(true, false,true);

                if (CheckForSufficientMemory(ryAssetData[BundleIndex].BUNDLE_SIZE))
                {
                    RYAssetBundleManager.SharedInstance().downloadAssetBundles(AlmeviaAssetBundleType.eLevelMapBundle, 1, ryAssetData[BundleIndex].BUNDLE_URL, AssetBundleLoadingInProgress, AssetBundleLoadSuccess);
                    if (ryAssetData.Count > 1)
                    {
                        ShowDownloadProgressCount(BundleIndex + 1, mTotalAssetBundleToDownload);
                    }
                    else
                    {
                        ShowDownloadProgressCount(1, mTotalAssetBundleToDownload);
                    }
                }
                else
                {
                    AssetBundleLoadFailedLowMemory();
                }
            }
        }
		else
		{
			// All URLs are handled; BundleIndex is reset so that a later StartGame walks the list
			// from the start.
			BundleIndex = 0;
			CheckForLoad();
		}
	}

	/// <summary>
	/// Compares the requirement, rounded up to a whole number, with the value from
	/// DiskUtils.CheckAvailableSpace(true); for example, 12.3 becomes 13 and passes only if at
	/// least 13 is available.
	/// </summary>
	bool CheckForSufficientMemory(float requiredMemory)
	{
		bool status = true;
		int memoryNeededInByte = Mathf.CeilToInt(requiredMemory);

		int availableMemory = DiskUtils.CheckAvailableSpace(true);
		if (availableMemory < memoryNeededInByte)
		{
			status = false;
		}
		return status;
	}

	/// <summary>
	/// Start of the recipe, blocker and context-spine chain, which ends in CheckForLoadOld.
	/// </summary>
	void CheckForLoad()
	{
        DownloadRecipeAssetBundles();
	}

	/// <summary>
	/// Builds the map once per load cycle; the isAlreadyLoaded guard makes repeated calls return
	/// without doing anything. After a Facebook-triggered reload the build runs in waitingFunction
	/// behind a staged progress bar.
	/// </summary>
	void CheckForLoadOld()
	{
		if (!isAlreadyLoaded)
		{
			if (isCalledFromFB)
			{
				isCalledFromFB = false;
				StartCoroutine(waitingFunction());
			}
			else
			{
				levelMapScreen.ShowSplashScreenInLevelMap(true, false,false);
				LoadGame();
				isAlreadyLoaded = true;
				levelMapScreen.ShowSplashScreenInLevelMap(false, false,false);

				if (isAlredyUpdatePointerCalled)
				{
					UpdateLevelPointer();
				}
				if (mCallback != null)
				{
					mCallback(true);
				}
			}
		}

	}

	/// <summary>
	/// Rebuilds the map after a Facebook progress change: the partial reset keeps the prefab
	/// tables, and the flag routes the next build through waitingFunction.
	/// </summary>
	public void UpdateFBProgressLevels()
	{
		isCalledFromFB = true;
		ResetValues(true);
		if (RYUtilities.IS_LOW_END)
		{
			Resources.UnloadUnusedAssets();
		}
		RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.LevelMap, null);
	}

	/// <summary>
	/// Instantiates everything the map needs, decides the camera's opening position and starts the
	/// gift coroutine. It expects the prefab tables to be filled and finalChunksPrefebs to be
	/// rebuilt here before CreateChunk runs.
	/// </summary>
	void LoadGame()
	{
		//New Clouds
		Vector3 pos = EndCloudsPrefab.transform.position;
		// The end clouds sit past the last chunk; for example, with 15 chunks they are pushed 15 *
		// 69 = 1035 further along z.
		pos = new Vector3(pos.x, pos.y, pos.z + ((totalLevelsCount * ChunkLenght)));
		endCloudObj = Instantiate(EndCloudsPrefab, pos, EndCloudsPrefab.transform.rotation);
		myProfilePrefeb = Instantiate(FBPicPrefeb, FBPicPrefeb.transform.position, FBPicPrefeb.transform.rotation);

		myProfilePrefeb.setForMe();
		myProfilePrefeb.gameObject.SetActive(false);
		MovePicToCornar();
		InitializeFBIdwithLevelNoDis();
		isCrossLastLevel = false;
		// The newest playable level is clamped to the last level the loaded chunks can show. For
		// example, with 9 chunks, progress of 200 gives level 201, which is clamped to 180 and
		// marks the last level as passed.
		lastUnlockLevel = (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1);
		if (lastUnlockLevel > totalLevelsCount * totalLevelsInOneChunk)
		{
			lastUnlockLevel = totalLevelsCount * totalLevelsInOneChunk;
			isCrossLastLevel = true;
		}

		m_GlowParticalObject = Instantiate(currentlevelAnimation, currentlevelAnimation.transform.position, currentlevelAnimation.transform.rotation);
		m_GlowParticalObject.SetActive(false);

		RepossitionTotalChunksPrefebs();
		if (lastUnlockLevel < 1)
		{
			lastUnlockLevel = 1;
		}
		// Opens on the newest level unless the game player's LEVELMAP_LEVEL names another level;
		// the newest level is also used when LEVELMAP_LEVEL is -1 or the level just before it.
		int levelForCameraOpenning = RYGamePlayer.SharedInstance().LEVELMAP_LEVEL == -1 || RYGamePlayer.SharedInstance().LEVELMAP_LEVEL == lastUnlockLevel - 1 ? lastUnlockLevel : RYGamePlayer.SharedInstance().LEVELMAP_LEVEL;
		currentChunkIndex = getChunkIndex(levelForCameraOpenning);          // 0 1 2
		oncesChunkIndex = -1;
		nextChunkIndex = currentChunkIndex + 1;
		prevChunkIndex = currentChunkIndex - 1;
		isLoadLevelMap = true;

		// Creates the current chunk and whichever neighbours exist, so the camera never starts
		// next to an empty chunk.
		CreateChunk(currentChunkIndex, lastUnlockLevel);
		if (nextChunkIndex < totalLevelsCount)
		{
			CreateChunk(nextChunkIndex, lastUnlockLevel);
		}
		if (prevChunkIndex >= 0)
		{
			CreateChunk(prevChunkIndex, lastUnlockLevel);
		}

		RYEnvtCamController.SharedInstance().setCameraState(RYEnvtCamController.CameraState.eLevelMap,false);
		if (levelForCameraOpenning == lastUnlockLevel)
		{
			RYEnvtCamController.SharedInstance().mLastLevelPosition = GetLevelPossition(lastUnlockLevel);
		}
		m_GlowParticalObject.transform.position = RYEnvtCamController.SharedInstance().mLastLevelPosition;
		inTime = 2;

		Vector3 camPos;
		Vector3 envtPos;
		int isFirstLaunch = PlayerPrefs.GetInt("IsFirstLaunch", 1);
		// First launch with no progress: an extra chunk ahead is created, and the camera glides
		// from level 45 back to level 1 over 7 seconds before removeExtraChunk runs.
		if (isFirstLaunch == 1 && RYUserConfigManager.SharedInstance().LevelProgress.Count == 0)
		{
			isVeryFirstLaunch = true;
			CreateChunk(nextChunkIndex + 1, lastUnlockLevel);
			isFirstLaunch = 0;
			camPos = GetLevelPossition(1);
			camPos = new Vector3(camPos.x, camPos.y, -0.5f);
			envtPos = GetLevelPossition(45);
			envtPos = new Vector3(envtPos.x, envtPos.y, envtPos.z - defaultDistancePos);
			inTime = 7;
			RYEnvtCamController.SharedInstance().setEnvtCamPossition(envtPos);
			RYEnvtCamController.SharedInstance().MoveEnvtCamInLevelMap(camPos, inTime, true);
			setCamMoveData(camPos, inTime);
			Invoke("removeExtraChunk", inTime);
		}
		else
		{
			isVeryFirstLaunch = false;
			PlayerPrefs.SetInt("IsFirstLaunch", 0);
			camPos = GetLevelPossition(levelForCameraOpenning);
			camPos = new Vector3(camPos.x, camPos.y, camPos.z - defaultDistancePos);                    // -7.5f
			envtPos = camPos;
			inTime = 0;

			// After a win, or when the newest level is neither past the end nor the start of a new
			// world, the camera starts one level back so it can pan to the new level over 2
			// seconds.
			if (lastUnlockLevel > 1)
			{
				if (RYUserConfigManager.SharedInstance().animateLevelCell())
				{
					Vector3 levelpos = GetLevelPossition(levelForCameraOpenning - 1);
					if (levelpos != Vector3.zero)
					{
						envtPos = new Vector3(levelpos.x, levelpos.y, levelpos.z - defaultDistancePos);
						inTime = 2;
					}
				}
				else
				                    	if (!isCrossLastLevel && !CheckForNewWorldOpen(lastUnlockLevel))
					{
						Vector3 levelpos = GetLevelPossition(levelForCameraOpenning - 1);
						if (levelpos != Vector3.zero)
						{
							envtPos = new Vector3(levelpos.x, levelpos.y, levelpos.z - defaultDistancePos);
							inTime = 2;
						}
					}
			}
			RYEnvtCamController.SharedInstance().setEnvtCamPossition(envtPos);
			UpdateLevelCellSize(envtPos.z);
			setCamMoveData(camPos, inTime);
		}

		// The current chunk's z span feeds UpdateChunks; the camera may scroll from -5 up to 18
		// units short of the map's end.
		UpdateRange((ChunkLenght * currentChunkIndex), (ChunkLenght * (currentChunkIndex + 1)));
		RYEnvtCamController.SharedInstance().UpdateScreenRange(-5f, ((ChunkLenght * totalLevelsCount) - 18f));
		tintImg.color = finalTintColors[currentChunkIndex];
		mEveryOneSecRoutine = StartCoroutine(executeEveryOneSec());
	

	}

	/// <summary>
	/// Staged version of the build used after a Facebook refresh: the bar steps through 0.1, 0.4
	/// and 0.6 before LoadGame and reaches 1 after it, with short waits between steps.
	/// </summary>
	IEnumerator waitingFunction()
	{
		levelMapScreen.ShowSplashScreenInLevelMap(true, false,false);
		levelMapScreen.EventProgressLoadingBar(0.1f);
		yield return mWait02;

		levelMapScreen.EventProgressLoadingBar(0.4f);
		yield return mWait03;

		levelMapScreen.EventProgressLoadingBar(0.6f);
		yield return mWait03;

		LoadGame();
		isAlreadyLoaded = true;
		levelMapScreen.EventProgressLoadingBar(1f);
		yield return mWait02;

		levelMapScreen.ShowSplashScreenInLevelMap(false, false,false);
		if (isAlredyUpdatePointerCalled)
		{
			UpdateLevelPointer();
		}
		if (mCallback != null)
		{
			mCallback(true);
		}
	}

	void setCamMoveData(Vector3 camPos, float inTime)
	{
		CamMoveData_camPos = camPos;
		CamMoveDataInTime = inTime;
	}

	/// <summary>
	/// Moves or places the glow pointer on the newest level. Before the map is built it only
	/// records the request. After a win it snaps the pointer to the previous level and tweens it
	/// back to the newest one, unless the last level has been passed; otherwise it places the
	/// camera, pointer and picture directly.
	/// </summary>
	public void UpdateLevelPointer()
	{
		if (!isAlreadyLoaded)
		{
			isAlredyUpdatePointerCalled = true;
		}
		else
		{
			isAlredyUpdatePointerCalled = false;
			if (RYUserConfigManager.SharedInstance().animateLevelCell())
			{
				RYUserConfigManager.SharedInstance().setAnimateLevelCell(false);
				if (lastUnlockLevel > 1)
				{
					if (!isCrossLastLevel)
					{
						// MoveParticalObject takes the destination first: the pointer jumps to
						// this earlier level and tweens back to where LoadGame placed it.
						Vector3 pos = GetLevelPossition(lastUnlockLevel - 1);
						MoveParticalObject(m_GlowParticalObject.transform.position, pos, inTime);
					}
					else
					{
						Vector3 pos = GetLevelPossition(lastUnlockLevel);
						MoveParticalObject(m_GlowParticalObject.transform.position, pos, inTime);
					}

				}
			}
			else
			{
				// Same opening-level rule as LoadGame; a zero position means the target chunk is
				// not instantiated, so nothing is moved.
				int levelForCameraOpenning = RYGamePlayer.SharedInstance().LEVELMAP_LEVEL == -1 || RYGamePlayer.SharedInstance().LEVELMAP_LEVEL == lastUnlockLevel - 1 ? lastUnlockLevel : RYGamePlayer.SharedInstance().LEVELMAP_LEVEL;
				Vector3 camPos = GetLevelPossition(levelForCameraOpenning);
				if (camPos != Vector3.zero)
				{
					if (!isVeryFirstLaunch)
					{
						camPos = new Vector3(camPos.x, camPos.y, camPos.z - defaultDistancePos);
						Vector3 envtPos = camPos;
						inTime = 0;

						if (lastUnlockLevel > 1)
						{
							if (!isCrossLastLevel && !CheckForNewWorldOpen(lastUnlockLevel))
							{
								Vector3 levelpos = GetLevelPossition(levelForCameraOpenning - 1);
								if (levelpos != Vector3.zero)
								{
									envtPos = new Vector3(levelpos.x, levelpos.y, levelpos.z - defaultDistancePos);
									inTime = 2;
								}
							}
						}

						RYEnvtCamController.SharedInstance().setEnvtCamPossition(envtPos);
						setCamMoveData(camPos, inTime);
						RYEnvtCamController.SharedInstance().MoveEnvtCamInLevelMap(CamMoveData_camPos, CamMoveDataInTime, false);

					}
					m_GlowParticalObject.SetActive(true);
					myProfilePrefeb.gameObject.SetActive(true);
					if (m_LevelGameObject != null)
					{
						m_LevelGameObject.GetComponent<SpriteRenderer>().sprite = unlockSprite;
						m_LevelGameObject.GetComponent<RYLevelController>().SetTextEnable(true);
					}
				}
				levelMapScreen.mEventBlocker.raycastTarget = false;
			}
			// Level taps are accepted only after the pointer has been placed once.
			isLevelClickAlow = true;
		}
	}

	public bool getLevelClickAlow()
	{
		return isLevelClickAlow;
	}

	public bool IsCrossLastLevel()
	{
		return isCrossLastLevel;
	}

	/// <summary>
	/// Invoked when the first-launch glide ends: it shows the glow, sets inTime back to 2 so
	/// SetGlowSize no longer hides the glow, and clears the first-launch flag.
	/// </summary>
	public void removeExtraChunk()
	{
		inTime = 2;
		m_GlowParticalObject.SetActive(true);
		PlayerPrefs.SetInt("IsFirstLaunch", 0);
	}

	/// <summary>
	/// Moves the glow and the player's picture from prevPos to pos, keeping the picture's offset.
	/// The start is delayed until the medal animation has finished.
	/// </summary>
	void MoveParticalObject(Vector3 pos, Vector3 prevPos, float inTimeMove)
	{
		Vector3 vec = myProfilePrefeb.getMyPicPos();
		myProfilePrefeb.transform.position = prevPos + vec;
		myProfilePrefeb.gameObject.SetActive(true);
		float defaultDelay = animateMedals();
		m_GlowParticalObject.transform.position = prevPos;
		// Tweens still running from an earlier move are cancelled so the two moves cannot fight;
		// the new tweens are bound to this object.
		m_GlowParticalObject.transform.DOKill();
		myProfilePrefeb.transform.DOKill();
		m_GlowParticalObject.transform.DOMove(pos, inTimeMove).SetEase(Ease.InOutSine).SetDelay(defaultDelay).OnStart(ParticalMoveStart).OnComplete(ParticalReached).SetTarget(gameObject);
		myProfilePrefeb.transform.DOMove(pos + vec, inTimeMove).SetEase(Ease.InOutSine).SetDelay(defaultDelay).SetTarget(gameObject); ;
	}

	/// <summary>
	/// Runs when the delayed tween actually starts, so the camera move stored by setCamMoveData
	/// begins together with the pointer.
	/// </summary>
	void ParticalMoveStart()
	{
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_pointer_movement);
		isProfilePicMoving = true;
		RYEnvtCamController.SharedInstance().MoveEnvtCamInLevelMap(CamMoveData_camPos, CamMoveDataInTime, false);
		m_GlowParticalObject.SetActive(true);
		myProfilePrefeb.gameObject.SetActive(true);
	}

	/// <summary>
	/// Shows the cell's first child for a pay-gate level that is still locked and hides it
	/// otherwise; a missing cell or a cell without children is skipped.
	/// </summary>
	public void checkForShowPlayGateSprite(int lastLevel)
	{
		RYLevelController cell = GetLevelCell(lastLevel);

		if (RYPayGateManager.SharedInstance().isPayGateLevel(lastLevel) && !RYPayGateManager.SharedInstance().isPaygateUnlocked(lastLevel))
		{
            if (cell != null && cell.transform.childCount > 0)
            {
                cell.transform.GetChild(0).gameObject.SetActive(true);
            }
		}
		else
		{
            if (cell != null && cell.transform.childCount > 0)
            {
                cell.transform.GetChild(0).gameObject.SetActive(false);
            }
		}
	}

	/// <summary>
	/// Tween end. A gift on the newest level opens the claim screen; otherwise either a new world
	/// screen opens or the level map is told the move has finished. m_LevelGameObject must have
	/// been set by SetGlowData before this runs.
	/// </summary>
	void ParticalReached()
	{
		isProfilePicMoving = false;
		m_LevelGameObject.sprite = unlockSprite;
		m_LevelGameObject.GetComponent<RYLevelController>().SetTextEnable(true);
		string cur_key = lastUnlockLevel.ToString();
		if (!giftDictionary.ContainsKey(cur_key))
		{
			if (!CheckForNewWorldOpen(lastUnlockLevel))
			{
				// Any exception from the screen call is discarded, so PointerMoveCompleted below
				// still runs.
				try
				{
					if (!isCrossLastLevel)
					{
						levelMapScreen.glowMoveAnimationCompleted();
					}
				}
				catch
				{

				}
			}
			else
			{
				StartCoroutine(showNewWorldScreen());
			}
		}
		else
		{
			isGiftClamScreenOpen = true;
			RYGamePlayer.SharedInstance().CURRENT_LEVEL = lastUnlockLevel;
			showGiftClameScreen(cur_key);
		}
		levelMapScreen.PointerMoveCompleted();
	}

	/// <summary>
	/// Opens the gift only for the next unplayed level, that is completed count + 1; returns
	/// whether a gift was opened.
	/// </summary>
	public bool OpenGiftOnThatLevel(int levelNO)
	{
		bool hvGift = false;
		string cur_key = levelNO.ToString();
		if (giftDictionary.ContainsKey(cur_key) && (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1) == levelNO)
		{
			hvGift = true;
			isGiftClamScreenOpen = true;
			RYGamePlayer.SharedInstance().CURRENT_LEVEL = levelNO;
			showGiftClameScreen(cur_key);
		}
		return hvGift;
	}

	public void ForceDeleteLevel(int levelNO)
	{
		string cur_key = levelNO.ToString();
		if (giftDictionary.ContainsKey(cur_key))
		{
			giftDictionary.Remove(cur_key);
		}
	}

	void UpdateRange(float minRange, float maxRange)
	{
		MinRange = minRange;
		MaxRange = maxRange;
	}

	/// <summary>
	/// Clamps to the configured level total, then divides the zero-based level by 20: level 20
	/// gives 0, level 21 gives 1, and level 999 with a total of 450 gives 449 / 20 = 22.
	/// </summary>
	public int getChunkIndex(int levelNo)   // 45                   // 0 1 2
											// intial level = 1
	{
		// convert the recipe level into regular level for chunk generation
		int totalLevelCount = RYConfigManager.SharedInstance().getTotalLevelCount();

		levelNo = (levelNo <= totalLevelCount) ? levelNo : totalLevelCount;

		int levelNumber = levelNo - 1;                                          // 44
		int chunkIndex = levelNumber / totalLevelsInOneChunk;                   // 44 / 20 = 2

		return chunkIndex;                                                      // index 0 -> ch1, 1->ch2, 2->ch3
	}

	/// <summary>
	/// Instantiates the chunk at z = index * 69 if it is not live, then places friend pictures for
	/// it. Any exception, such as a prefab slot left null, is logged and swallowed.
	/// </summary>
	void CreateChunk(int index, int lastUnlockLevel)
	{
        try
        {
            Vector3 pos;
            pos = new Vector3(finalChunksPrefebs[index].transform.position.x, finalChunksPrefebs[index].transform.position.y, (index) * ChunkLenght);
            // Unity's equality treats a destroyed chunk as null, so a chunk destroyed by
            // UpdateChunks is created again when the camera returns to it.
            if (totalChunks[index] == null)
            {
                totalChunks[index] = Instantiate(finalChunksPrefebs[index], pos, finalChunksPrefebs[index].transform.rotation).GetComponent<RYChunkController>();
                totalChunks[index].SetChunkData(index, lastUnlockLevel, totalLevelsInOneChunk, unlockSprite);
            }

            if (friendsLevelInfo != null)
            {
                createFbProfilePic(index);
            }
        }
        catch
        {
            RYUtilities.LogText("Almevia : Unity Reporting : RYChunkManager : CreateChunk : NullReferenceException");
        }
	}

	/// <summary>
	/// Destroys and removes every friend picture but keeps the player's own entry. While myFbId is
	/// still null, nothing is removed.
	/// </summary>
	void clearFBIdDictonary()
	{
		List<string> keys = new List<string>(m_FBId_Prefeb_Data.Keys);

		foreach (string key in keys)
		{
			if (myFbId != null && !key.Equals(myFbId))
			{
				GameObject obj = m_FBId_Prefeb_Data[key];
				if (obj != null)
				{
					Destroy(obj);
				}
				m_FBId_Prefeb_Data.Remove(key);
			}
		}

	}

	List<int> AlreadyHvFriendsList = new List<int>();
	/// <summary>
	/// Places friend pictures on the levels of one chunk; for example, chunk 1 covers levels 21 to
	/// 40. Each friend goes on the level after the one they reached, and at most four pictures are
	/// placed on any level.
	/// </summary>
	void createFbProfilePic(int index)
	{
		// calculate start and end pos 
		int startPos = (index * totalLevelsInOneChunk);
		int startIndex = startPos + 1;
		int endIndex = startPos + totalLevelsInOneChunk;
		AlreadyHvFriendsList.Clear();
		for (int i = 0; i < friendsLevelInfo.Count; i++)
		{
			// set the default ference
			int count = 0;
			// check to create level
			int curKey = friendsLevelInfo[i].GetLevel + 1;
			// A friend one level past this chunk is pulled back onto its last cell; for example, a
			// friend at level 40 gives key 41, which is shown on level 40 of chunk 1.
			curKey = curKey <= endIndex ? curKey : curKey - 1;
			if (curKey >= startIndex && curKey <= endIndex)
			{
				if (AlreadyHvFriendsList.Contains(curKey))
				{
					for (int b = 0; b < AlreadyHvFriendsList.Count; b++)
					{
						if (curKey == AlreadyHvFriendsList[b])
						{
							count++;
						}
					}
					AlreadyHvFriendsList.Add(curKey);
				}
				else
				{
					AlreadyHvFriendsList.Add(curKey);
				}
				// count is the number of friends already placed on this level, so it is the
				// picture's slot: 0 is the front slot, and 1 to 3 are the back slots that
				// OnClickProfilePic fans out.
				if (count < 4)
				{
					GenerateFBPic(curKey, friendsLevelInfo[i].GetFriendId, count);
				}
			}
		}
	}


	/// <summary>
	/// Tapping the player's own picture while it is docked on the camera returns the camera to the
	/// pointer. Tapping a level with pictures toggles each back picture between its back position
	/// and a spread position.
	/// </summary>
	public void OnClickProfilePic(int levelNo, bool isMYSelf)
	{
		if (isMYSelf && myProfilePrefeb.transform.parent != null)
		{
			ResetCameraToCurrentLevel(m_GlowParticalObject.transform.position);
		}
		if (levelNo != -1)
		{
			RYLevelController tempObj = GetLevelCell(levelNo);
			RYLevelController obj = tempObj;
			GameObject[] tempObj1 = obj.GetProfilePicObj();
			if (tempObj1[1] != null)
			{
				RYLeveMapFBPic profilePicObj = tempObj1[1].GetComponent<RYLeveMapFBPic>();
				if (tempObj1[1].transform.localPosition != profilePicObj.getFriendBackPicPos())
				{
					profilePicObj.resetToPrevPos();
				}
				else
				{
					profilePicObj.MoveLeft();
				}
			}
			if (tempObj1[2] != null)
			{
				RYLeveMapFBPic profilePicObj = tempObj1[2].GetComponent<RYLeveMapFBPic>();
				if (tempObj1[2].transform.localPosition != profilePicObj.getFriendBackPicPos())
				{
					profilePicObj.resetToPrevPos();
				}
				else
				{
					profilePicObj.MoveUp();
				}
			}
			if (tempObj1[3] != null)
			{
				RYLeveMapFBPic profilePicObj = tempObj1[3].GetComponent<RYLeveMapFBPic>();
				if (tempObj1[3].transform.localPosition != profilePicObj.getFriendBackPicPos())
				{
					profilePicObj.resetToPrevPos();
				}
				else
				{
					profilePicObj.MoveLeftUp();
				}
			}
		}
	}

	/// <summary>
	/// Creates a friend picture under the level cell at scale zero; it only becomes visible once
	/// OnProfilePicReceivedDelegate scales it. Replacing a friend's earlier picture keeps one
	/// picture per friend.
	/// </summary>
	void GenerateFBPic(int levelNo, string friendId, int PosCount)
	{
		RYLevelController cell = GetLevelCell(levelNo);
		if (cell != null)
		{
			RYLevelController obj = cell;
			RYLeveMapFBPic profilePrefeb = Instantiate(FBPicPrefeb, FBPicPrefeb.transform.position, FBPicPrefeb.transform.rotation);
			profilePrefeb.transform.SetParent(cell.transform);
			profilePrefeb.setForFriends();
			profilePrefeb.setLevelNo(levelNo);
			if (PosCount == 0)
			{
				profilePrefeb.transform.position = cell.transform.position;
				profilePrefeb.transform.localPosition = profilePrefeb.getFriendFrontPicPos();
			}
			else
			{
				profilePrefeb.transform.position = cell.transform.position;
				profilePrefeb.transform.localPosition = profilePrefeb.getFriendBackPicPos();
			}

			profilePrefeb.transform.localScale = Vector3.zero;
			obj.SetProfilePic(PosCount, profilePrefeb.gameObject);
			if (m_FBId_Prefeb_Data.ContainsKey(friendId))
			{
				// delete the content of the prefeb pic
				Destroy(m_FBId_Prefeb_Data[friendId]);
				m_FBId_Prefeb_Data[friendId] = profilePrefeb.gameObject;
			}
			else
			{
				m_FBId_Prefeb_Data.Add(friendId, profilePrefeb.gameObject);
			}
			RYFacebookManager.SharedInstance().GetFacebookProfilePic(friendId);
		}
	}

	/// <summary>
	/// Applies a downloaded Facebook picture to the matching object; the sprite is set only for
	/// 200-pixel-wide textures, and only friends' pictures are scaled up from zero here.
	/// </summary>
	void OnProfilePicReceivedDelegate(string friendId, Texture2D texture)
	{
		if (friendId != null)
		{
			if (m_FBId_Prefeb_Data.ContainsKey(friendId))
			{
				GameObject profilePrefeb = m_FBId_Prefeb_Data[friendId];
				if (profilePrefeb != null)
				{
					if (texture != null)
					{
						var sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
						if (texture.width == 200)
						{
							profilePrefeb.GetComponent<RYLeveMapFBPic>().setProfilePic(sprite);
						}
						if (friendId != myFbId)
						{
							profilePrefeb.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
						}
					}
				}
			}
		}

	}

	/// <summary>
	/// Lets each live chunk resize its level cells for the camera's z position.
	/// </summary>
	public void UpdateLevelCellSize(float camZpos)
	{

		if (totalChunks != null && currentChunkIndex < totalChunks.Length)
		{
			totalChunks[currentChunkIndex].AdjustLevelCellSize(camZpos);
		}
		if (nextChunkIndex < totalLevelsCount && totalChunks != null && nextChunkIndex < totalChunks.Length)
		{
			totalChunks[nextChunkIndex].AdjustLevelCellSize(camZpos);
		}
		if (prevChunkIndex >= 0 && totalChunks != null && prevChunkIndex < totalChunks.Length)
		{
			totalChunks[prevChunkIndex].AdjustLevelCellSize(camZpos);
		}
	}

	/// <summary>
	/// Moves the camera behind the given position unless it is already moving. The duration is
	/// distance / 100 with a floor of 0.5: 30 units take 0.5 s, 120 units take 1.2 s.
	/// </summary>
	void ResetCameraToCurrentLevel(Vector3 levePos)
	{
		if (!RYEnvtCamController.SharedInstance().IsMoveInLevelMap())
		{
			Vector3 camPos = levePos;
			camPos = new Vector3(camPos.x, camPos.y, camPos.z - defaultDistancePos);
			float distance = Vector3.Distance(camPos, RYEnvtCamController.SharedInstance().getEnvtCamPossition());
			float inTime = distance / 100;
			if (inTime < 0.5f)
			{
				inTime = 0.5f;
			}

			RYEnvtCamController.SharedInstance().setEnvtCamPossition(RYEnvtCamController.SharedInstance().getEnvtCamPossition());
			setCamMoveData(camPos, inTime);
			RYEnvtCamController.SharedInstance().MoveEnvtCamInLevelMap(camPos, inTime);

		}

	}

	/// <summary>
	/// Docks the player's picture onto the camera's corner slot, unless it is already docked, the
	/// first-launch glide is running, or the picture is being tweened with the pointer.
	/// </summary>
	void MovePicToCornar()
	{
		if (myProfilePrefeb != null)
		{
			if (myProfilePrefeb.transform.parent == null)
			{
				if (!isVeryFirstLaunch && !isProfilePicMoving)
				{
					myProfilePrefeb.transform.DOKill();
					myProfilePrefeb.transform.rotation = Quaternion.Euler(new Vector3(48, 0, 0));
					myProfilePrefeb.transform.SetParent(RYEnvtCamController.SharedInstance().gameObject.transform);
					// PicPosChange moves the picture toward the slot on each step, and PicPosMoved
					// snaps it exactly onto the slot when the tween completes.
					DOTween.To(PicPosChange, 0f, 2f, 0.5f).SetTarget(myProfilePrefeb.transform).SetEase(Ease.Linear).OnComplete(PicPosMoved);
					myProfilePrefeb.transform.DOScale(new Vector3(0.6f, 0.6f, 0.6f), 0.5f);
				}

			}
		}
	}

	/// <summary>
	/// Undocks the picture from the camera and sends it back beside the glow pointer, unless it is
	/// already undocked or moving with the pointer.
	/// </summary>
	void MovePicToCenter()
	{
		if (myProfilePrefeb != null)
		{
			if (myProfilePrefeb.transform.parent != null)
			{
				if (!isProfilePicMoving)
				{
					// movethe pic obj to center
					myProfilePrefeb.transform.DOKill();
					myProfilePrefeb.transform.SetParent(null);
					Vector3 vec = myProfilePrefeb.getMyPicPos();
					myProfilePrefeb.transform.DOMove(m_GlowParticalObject.transform.position + vec, 0.5f).SetEase(Ease.OutExpo); ;
					myProfilePrefeb.transform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.5f);
				}

			}
		}
	}

	/// <summary>
	/// Tween step: moves the picture by the given fraction of its remaining distance to the
	/// camera's picture slot and holds its 48-degree tilt.
	/// </summary>
	void PicPosChange(float value)
	{
		if (myProfilePrefeb != null)
		{
			Vector3 movePos = RYEnvtCamController.SharedInstance().GetPicObjPossition() - myProfilePrefeb.transform.position;
			myProfilePrefeb.transform.position = (movePos * value) + myProfilePrefeb.transform.position;
			myProfilePrefeb.transform.rotation = Quaternion.Euler(new Vector3(48, 0, 0));
		}
	}

	void PicPosMoved()
	{
		if (myProfilePrefeb != null)
		{
			myProfilePrefeb.transform.position = RYEnvtCamController.SharedInstance().GetPicObjPossition();
			myProfilePrefeb.transform.rotation = Quaternion.Euler(new Vector3(48, 0, 0));
		}
	}


	/// <summary>
	/// Called with the camera's z position. Leaving the current chunk's span moves the window one
	/// chunk, destroying the chunk on the far side and creating the new neighbour. The last 18
	/// units of a chunk announce the next city and fade to its tint.
	/// </summary>
	public void UpdateChunks(float camZpos) // - 17   // 45
	{

		if (camZpos<MinRange || camZpos > MaxRange)
		{
			// Moving back: the next chunk is destroyed and a new previous chunk is created. The
			// method returns early if the camera is before z 0.
			if (camZpos < (currentChunkIndex * ChunkLenght))
			{
				if (camZpos<0f)
				{
					return;
				}
				isLoadLevelMap = false;
				currentChunkIndex = prevChunkIndex;
				prevChunkIndex = currentChunkIndex - 1;

				if (nextChunkIndex < totalLevelsCount)
				{
					Destroy(totalChunks[nextChunkIndex].gameObject);
				}
				if (prevChunkIndex >= 0)
				{
					CreateChunk(prevChunkIndex, lastUnlockLevel);
				}
				nextChunkIndex = currentChunkIndex + 1;
				UpdateRange((ChunkLenght * currentChunkIndex), (ChunkLenght * nextChunkIndex));                 // 0->69, 1->69*2   index -1
			}
			else
			{
				// Moving forward: the previous chunk is destroyed and a new next chunk is created.
				// The method returns early past the map's end at totalLevelsCount * 69.
				if (camZpos > (totalLevelsCount * ChunkLenght))
				{
					return;
				}
				isLoadLevelMap = false;
				currentChunkIndex = nextChunkIndex;
				nextChunkIndex = currentChunkIndex + 1;

				if (prevChunkIndex >= 0)
				{
					Destroy(totalChunks[prevChunkIndex].gameObject);
				}
				if (nextChunkIndex < totalLevelsCount)
				{
					CreateChunk(nextChunkIndex, lastUnlockLevel);
				}

				prevChunkIndex = currentChunkIndex - 1;
				UpdateRange((ChunkLenght * currentChunkIndex), (ChunkLenght * nextChunkIndex));

			}

		}
		else if (camZpos > (MaxRange - 18f))
		{
			// Example: in chunk 2 (span 138 to 207), passing z 189 plays the next city's name and
			// fades to chunk 3's tint once.
			if (oncesChunkIndex != currentChunkIndex)
			{
				oncesChunkIndex = currentChunkIndex;
				int index = currentChunkIndex + 1;
				GameEventManager.Instance.OnEventPlayCityNameAnim(GetCityTitleName(index));
				UpdateTint(index);
			}
		}
		else
		{
			// Moving back out of that last stretch restores the current chunk's tint and re-arms
			// the announcement.
			if (oncesChunkIndex == currentChunkIndex)
			{
				oncesChunkIndex = -1;
				UpdateTint(currentChunkIndex);
				once = true;
			}
			if (currentChunkIndex == 0 && camZpos < 0.5f && once)
			{
				once = false;
				GameEventManager.Instance.OnEventPlayCityNameAnim(GetCityTitleName(currentChunkIndex));
			}
		}

		// These steps run on every call, including after the window has moved; pay-gate markers
		// are refreshed for each gate level up to the current level.
		UpdateLevelCellSize(camZpos);
		CheckForGiftMove(camZpos);
		int curLevel = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
		List<int> AllPayGateLevel = RYPayGateManager.SharedInstance().PayGateLevel();
		for (int i = 0; i < AllPayGateLevel.Count; i++)
		{
			if (curLevel >= AllPayGateLevel[i])
			{
				checkForShowPlayGateSprite(AllPayGateLevel[i]);
			}
		}

	}

	/// <summary>
	/// Pulls the timed gift onto its level cell when that cell is between 1 and 20 units ahead of
	/// the camera; otherwise, or when the cell is not instantiated, the gift returns to its corner.
	/// </summary>
	void CheckForGiftMove(float camZpos)
	{
		if (TimedGiftController != null)
		{
			RYLevelController cell = GetLevelCell(TimedGiftLevelNo);
			if (cell != null)
			{
				GameObject curObj = cell.gameObject;
				float cell_z_pos = curObj.transform.position.z;

				float range_Start = camZpos + 1f;
				float range_End = camZpos + 20f;

				if (cell_z_pos > range_Start && cell_z_pos < range_End)
				{
					TimedGiftController.MoveGiftToCenter(curObj);
				}
				else
				{
					TimedGiftController.MoveGiftToCornar();
				}
			}
			else
			{
				TimedGiftController.MoveGiftToCornar();
			}

		}
	}

	void EventOfferPackShow()
	{
		if (TimedGiftController != null)
		{
			TimedGiftController.ChangeGiftPossiton();
		}
	}

	/// <summary>
	/// Uses the chunk prefab rather than the live chunk, so the gift's level can be found even when
	/// its chunk is not instantiated; the prefab position is shifted by chunkIndex * 69.
	/// </summary>
	public void OnClickTimedGift()
	{
		int chunkIndex = getChunkIndex(TimedGiftLevelNo);

		int localLevelNo = GetLocalLevelNo(TimedGiftLevelNo, chunkIndex);
		if (finalChunksPrefebs[chunkIndex] != null)
		{
			RYChunkController chunk = finalChunksPrefebs[chunkIndex].GetComponent<RYChunkController>();
			Vector3 cell_pos = chunk.GetLevelPossition(localLevelNo);
			float chunkLenDeff = chunkIndex * ChunkLenght;
			cell_pos = new Vector3(cell_pos.x, cell_pos.y, cell_pos.z + chunkLenDeff);
			ResetCameraToCurrentLevel(cell_pos);
		}


	}

	/// <summary>
	/// A chunk index beyond the display order passes -1 as the city to the config.
	/// </summary>
	public string GetCityTitleName(int cityIndex)
	{
		int city = -1;

		if (cityDisplayOrder != null && cityIndex < cityDisplayOrder.Count)
		{
			city = cityDisplayOrder[cityIndex];
		}

		string key = RYConfigManager.SharedInstance().getCityMessage(city);
		return key;
	}

	/// <summary>
	/// Kills any running tint fade before starting a one-second fade, so rapid scrolling does not
	/// stack tweens.
	/// </summary>
	void UpdateTint(int index)
	{
		DOTween.Kill(tintImg);
		float inTime = 1.0f;
		tintImg.DOColor(finalTintColors[index], inTime);
	}

	/// <summary>
	/// Returns Vector3.zero when the level's chunk is not instantiated, and callers use that as
	/// "not available". Example: level 45 is chunk 2, local 5; level 40 is chunk 1, local 20.
	/// </summary>
	Vector3 GetLevelPossition(int LevelNo)
	{
		int ChunkIndex = getChunkIndex(LevelNo);
		LevelNo = GetLocalLevelNo(LevelNo, ChunkIndex);
		LevelNo = LevelNo <= 20 ? LevelNo : 20;
		Vector3 pos = Vector3.zero;
		if (totalChunks[ChunkIndex] != null)
		{
			pos = totalChunks[ChunkIndex].GetLevelPossition(LevelNo);
		}
		return pos;
	}

	/// <summary>
	/// Returns null when the level's chunk is not instantiated.
	/// </summary>
	RYLevelController GetLevelCell(int LevelNo)
	{
		int ChunkIndex = getChunkIndex(LevelNo);
		if (totalChunks[ChunkIndex] != null)
		{
			LevelNo = GetLocalLevelNo(LevelNo, ChunkIndex);
			return totalChunks[ChunkIndex].GetLevelCell(LevelNo);
		}
		return null;
	}

	/// <summary>
	/// Example: level 45 in chunk 2 gives 45 - 40 = 5.
	/// </summary>
	int GetLocalLevelNo(int LevelNo, int ChunkIndex)
	{
		return (LevelNo - ChunkIndex * totalLevelsInOneChunk);
	}

	/// <summary>
	/// Destroys every instance the map created and drops the event subscriptions. With
	/// isFormProgressUi the prefab tables and the shared instance are kept for a rebuild; without
	/// it they are cleared, and SharedInstance returns null afterwards.
	/// </summary>
	public void ResetValues(bool isFormProgressUi = false)
	{
		isLevelClickAlow = false;
		isGiftClamScreenOpen = false;
		isProfilePicMoving = false;
		if (m_FBId_Prefeb_Data != null)
		{
			m_FBId_Prefeb_Data.Clear();
		}
		if (AlreadyHvFriendsList != null)
		{
			AlreadyHvFriendsList.Clear();
		}
		if (myProfilePrefeb != null)
		{
			Destroy(myProfilePrefeb.gameObject);
		}

		if (m_GlowParticalObject != null)
		{
			Destroy(m_GlowParticalObject);
		}

		//New Clouds
		if (endCloudObj != null)
		{
			Destroy(endCloudObj);
		}
		if (totalChunks != null)
		{
			for (int i = 0; i < totalChunks.Length; i++)
			{
				if (totalChunks[i] != null)
				{
					Destroy(totalChunks[i].gameObject);
				}
			}
		}

		RYEnvtCamController.SharedInstance().setCameraState(RYEnvtCamController.CameraState.eGamePlay,false);
		if (giftDictionary != null)
		{
			foreach (KeyValuePair<string, GameObject> item in giftDictionary)
			{
				Destroy(item.Value);
			}
		}
		if (giftDictionary != null)
		{
			giftDictionary.Clear();
		}
		TimedGiftLevelNo = -1;
		TimedGiftController = null;

		// Full teardown: loaded prefabs and the singleton are released, and giftDictionary becomes
		// null, which executeEveryOneSec checks before use.
		if (!isFormProgressUi)
		{
			// free all active object
			totalChunks = null;
			totalChunksPrefebs = null;
			finalChunksPrefebs = null;
			m_globalManger = null;
			giftDictionary = null;
			currentlevelAnimation = null;
			FBPicPrefeb = null;
			MedalPrefeb = null;
			giftBoxObj = null;
			EndCloudsPrefab = null;
			levelMapScreen.mSplashImage.sprite = null;
		}
		isAlreadyLoaded = false;
		isAlredyUpdatePointerCalled = false;

		// cancel the ee 1 sec coroutine 
		if (mEveryOneSecRoutine != null)
		{
			StopCoroutine(mEveryOneSecRoutine);
			mEveryOneSecRoutine = null;
		}

		GameEventManager.Instance.EventOnSimpleDialogueClose -= EventOnSimpleDialogueClose;
		RYFacebookManager.SharedInstance().OnProfilePicReceivedDelegate -= OnProfilePicReceivedDelegate;
		GameEventManager.Instance.EventTimerGiftSystemStarted -= EventTimerGiftSystemStarted;
		GameEventManager.Instance.EventOfferPackShow -= EventOfferPackShow;
		LightmapSettings.lightmaps = null;
	}

	RYLevelMapScreen levelMapScreen;

	/// <summary>
	/// Called with the newest level's cell: it moves the glow onto the cell, remembers the cell's
	/// renderer for ParticalReached, and puts the undocked picture beside the glow.
	/// </summary>
	public void SetGlowData(GameObject levelCell)
	{
		m_GlowParticalObject.transform.position = levelCell.transform.position;
		m_LevelGameObject = levelCell.GetComponent<SpriteRenderer>();
		if (myProfilePrefeb.transform.parent == null)
		{
			Vector3 vec = myProfilePrefeb.getMyPicPos();
			myProfilePrefeb.transform.position = m_GlowParticalObject.transform.position + vec;
		}
		UpdateMyFBData();
	}

	/// <summary>
	/// Registers the player's picture under their Facebook id and requests it; nothing is done
	/// unless the player is logged in and the picture exists.
	/// </summary>
	void UpdateMyFBData()
	{
		if (m_FBId_Prefeb_Data != null)
		{
			if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN && RYFacebookManager.SharedInstance().CurrentUser != null && myProfilePrefeb != null)
			{
				myFbId = RYFacebookManager.SharedInstance().CurrentUser.mFbID;
				if (m_FBId_Prefeb_Data.ContainsKey(myFbId))
				{
					m_FBId_Prefeb_Data[myFbId] = myProfilePrefeb.gameObject;
				}
				else
				{
					m_FBId_Prefeb_Data.Add(myFbId, myProfilePrefeb.gameObject);
				}
				RYFacebookManager.SharedInstance().GetFacebookProfilePic(myFbId);
			}
		}
	}

	/// <summary>
	/// Keeps the glow hidden during the first-launch glide, while inTime is 7, and docks or undocks
	/// the player's picture as asked.
	/// </summary>
	public void SetGlowSize(Vector3 size, bool isMovePicToCornar)
	{
		m_GlowParticalObject.transform.localScale = size;
		if (inTime > 2)
		{
			m_GlowParticalObject.SetActive(false);
		}
		if (isMovePicToCornar)
		{
			MovePicToCornar();
		}
		else
		{
			MovePicToCenter();
		}
	}

	Vector3[] medal_LocalPos;
	/// <summary>
	/// Pops the three medals into place one after another, 0.4 s apart, and returns the delay the
	/// pointer waits before moving. This is 1.6 s, or 0 on low-end devices, where the medals are
	/// placed at once.
	/// </summary>
	float animateMedals()
	{
		float defaultDelay = 1.6f;
		if (lastMedalHolderCell != null)
		{
			RYLevelMapMedals obj = lastMedalHolderCell.getMedalObj();
			if (obj != null)
			{
				if (!RYUtilities.IS_LOW_END)
				{
					float delay = 0;
					for (int i = 0; i < 3; i++)
					{
						UnityEngine.UI.Image medalObj = obj.m_medals[i];
						medalObj.transform.DOScale(new Vector3(2f, 2f, 2f), 0.3f).SetDelay(delay).SetEase(Ease.OutBounce);
						medalObj.transform.DOLocalMove(medal_LocalPos[i], 0.3f).SetDelay(delay).SetEase(Ease.OutElastic);
						medalObj.transform.DOScale(new Vector3(1f, 1f, 1f), 0.15f).SetDelay(delay + 0.4f);
						delay = delay + 0.4f;
					}
				}
				else
				{
					defaultDelay = 0f;
					for (int i = 0; i < 3; i++)
					{
						UnityEngine.UI.Image medal = obj.m_medals[i];
						medal.transform.localPosition = medal_LocalPos[i];
						medal.transform.localScale = Vector3.one;
					}
				}


			}

		}
		return defaultDelay;
	}


	/// <summary>
	/// Creates the medal row over the cell's text, with the first medalCount medals lit; for
	/// example, 2 lights the left and centre medals. On the level just won, while the win animation
	/// is pending, the medals start hidden for animateMedals.
	/// </summary>
	public void CreateMedals(RYLevelController levelCell, int medalCount, bool isBeforLastLevel, Transform parentCanvas)
	{
		Transform pos = levelCell.GetTextMeshTransform();
		RYLevelMapMedals medalprefeb = Instantiate(MedalPrefeb, pos.position, MedalPrefeb.transform.rotation);
		medalprefeb.transform.SetParent(parentCanvas);
		levelCell.setMedalObj(medalprefeb);
		for (int i = 0; i < 3; i++)
		{
			if (i < medalCount)
			{
				medalprefeb.m_medals[i].sprite = MedalSpriteGlow;
			}
			else
			{
				medalprefeb.m_medals[i].sprite = MedalSpriteDull;
			}
			
			if (isBeforLastLevel && RYUserConfigManager.SharedInstance().animateLevelCell())
			{
				lastMedalHolderCell = levelCell;
				medalprefeb.m_medals[i].transform.localScale = Vector3.zero;
				medalprefeb.m_medals[i].transform.localPosition = Vector3.zero;
			}
		}
	}

	/// <summary>
	/// Creates nothing for levels beyond the loaded chunks; otherwise it parents the gate under the
	/// cell with a fixed offset and tilt.
	/// </summary>
	public void CreatePaygate(GameObject levelCell, int LevelNo)
	{
		paygate = Resources.Load("LevelMapModels/PayGatePrefab") as GameObject;

		if (LevelNo > (totalLevelsCount * totalLevelsInOneChunk))
		{
			return;
		}
		GameObject paygateObj = Instantiate(paygate, paygate.transform.position, Quaternion.Euler(new Vector3(50, 0, 0)));
		paygateObj.transform.SetParent(levelCell.transform);
		paygateObj.transform.localRotation = Quaternion.Euler(new Vector3(-40, 0, 0));
		paygateObj.transform.localPosition = new Vector3(0f, 0.351f, -0.683f);
		paygateObj.transform.localScale = new Vector3(1f, 1f, 1f);

	}

	/// <summary>
	/// Registers gifts by level number as a string key; a later gift for the same level replaces
	/// the dictionary entry. Levels beyond the loaded chunks get no gift.
	/// </summary>
	public void CreateGiftBox(GiftType giftType, GameObject levelCell, int LevelNo)
	{
		if (LevelNo > (totalLevelsCount * totalLevelsInOneChunk))
		{
			return;
		}
		switch (giftType)
		{
			case GiftType.eNormalGift:
				{
					RYGiftController gift_obj = Instantiate(giftBoxObj, giftBoxObj.transform.position, Quaternion.Euler(new Vector3(50, 0, 0)));
					gift_obj.SetMyData(LevelNo, giftType);
					string cur_key = LevelNo.ToString();
					if (giftDictionary.ContainsKey(cur_key))
					{
						giftDictionary[cur_key] = gift_obj.gameObject;
					}
					else
					{
						giftDictionary.Add(cur_key, gift_obj.gameObject);
					}
					gift_obj.transform.SetParent(levelCell.transform);
					gift_obj.transform.localRotation = Quaternion.Euler(new Vector3(-40, 0, 0));
					gift_obj.transform.localPosition = gift_obj.GetGiftPossition();
					gift_obj.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
					break;
				}
			case GiftType.eTimedGift:
				{
					// A timed gift is created only when the stored preference is non-zero and none
					// exists yet; it is parented to the camera, not the cell, so levelCell may be
					// null here.
					if (PlayerPrefs.GetInt("auto_open_reward_screen", 0) != 0 && TimedGiftController == null)
					{
						RYGiftController gift_obj = Instantiate(giftBoxObj, giftBoxObj.transform.position, Quaternion.Euler(new Vector3(50, 0, 0)));
						string cur_key = LevelNo.ToString();
						if (giftDictionary.ContainsKey(cur_key))
						{
							giftDictionary[cur_key] = gift_obj.gameObject;
						}
						else
						{
							giftDictionary.Add(cur_key, gift_obj.gameObject);
						}
						gift_obj.transform.SetParent(RYEnvtCamController.SharedInstance().gameObject.transform);
						gift_obj.transform.position = RYEnvtCamController.SharedInstance().GetGiftObjPossition();
						gift_obj.transform.localRotation = Quaternion.Euler(new Vector3(50, 0, 0));
						TimedGiftLevelNo = LevelNo;
						TimedGiftController = gift_obj;
						TimedGiftController.SetMyData(LevelNo, giftType);
						TimedGiftController.UpdateTime(UpdateTimerForTimedGift());
						gift_obj.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
					}
					break;
				}
		}
	}

	/// <summary>
	/// Forgets the timed gift so a new one can be created.
	/// </summary>
	public void TimedGiftOpened()
	{
		TimedGiftLevelNo = -1;
		TimedGiftController = null;
	}

	/// <summary>
	/// Returns the first gift type for the level as an int, or -1 when the level has none.
	/// </summary>
	int CheckForGiftOpen(int LevelNo)
	{
		int giftTypeIndex = -1;
		List<GiftType> ListAllGiftsForLevel;
		ListAllGiftsForLevel = RYGiftManager.SharedInstance().getGiftBoxesForLevel(LevelNo);
		if (ListAllGiftsForLevel != null && ListAllGiftsForLevel.Count > 0)
		{
			giftTypeIndex = (int)ListAllGiftsForLevel[0];
		}
		return giftTypeIndex;
	}

	/// <summary>
	/// Started by LoadGame and stopped by ResetValues. Once a second it replaces a stale timed gift
	/// with one for the gift manager's current level, refreshes its timer text, or removes it when
	/// no timed gift is available.
	/// </summary>
	IEnumerator executeEveryOneSec()
	{
		while (true)
		{
			if (giftDictionary != null)
			{
				if (RYGiftManager.SharedInstance().IsTimedGiftBoxIsAvailable())
				{
					int curLevel = RYGiftManager.SharedInstance().LAST_GIFT_LEVEL;
					string cur_key = curLevel.ToString();
					if (!giftDictionary.ContainsKey(cur_key))
					{
						if (TimedGiftController != null)
						{
							giftDictionary.Remove(TimedGiftLevelNo.ToString());
							TimedGiftController.DestroyGiftObject();
							TimedGiftOpened();
						}
						List<GiftType> ListAllGiftsForLevel;
						ListAllGiftsForLevel = RYGiftManager.SharedInstance().getGiftBoxesForLevel(curLevel);
						if (ListAllGiftsForLevel != null && ListAllGiftsForLevel.Count > 0 && ListAllGiftsForLevel[0] == GiftType.eTimedGift)
						{
							CreateGiftBox(ListAllGiftsForLevel[0], null, curLevel);
						}
					}

					if (TimedGiftController != null)
					{
						TimedGiftController.UpdateTime(UpdateTimerForTimedGift());
					}
				}
				else
				{
					if (TimedGiftController != null)
					{
						giftDictionary.Remove(TimedGiftLevelNo.ToString());
						TimedGiftController.DestroyGiftObject();
						TimedGiftOpened();
					}
				}
			}

			yield return mWait1Sec;
		}
	}

	/// <summary>
	/// Opens the claim screen only while the level map is current and no tutorial, dialogue or
	/// progress editor is showing. An already-claimed gift keeps its entry and opens nothing;
	/// otherwise the entry is removed and the gift object destroyed.
	/// </summary>
	void showGiftClameScreen(string key)
	{
		RYUserInterface CURRENT_UI = RYUserInterfaceManager.SharedInstance().CURRENT_UI;
		if (CURRENT_UI != null && CURRENT_UI.UI_STATE == UserInterfaceStates.LevelMap && !RYTutorialManager.SharedInstance().TUTORIAL_IN_VIEW && !RYUserInterfaceManager.SharedInstance().mSimpleDialogue.gameObject.activeSelf &&
			!RYUserInterfaceManager.SharedInstance().mProgressEditUI.gameObject.activeSelf)
		{
			GameObject gift_obj = giftDictionary[key];
			RYGiftController gift_class_obj = gift_obj.GetComponent<RYGiftController>();
			bool IsGiftClaimed = RYUserConfigManager.SharedInstance().isGiftClaimedForLevel(gift_class_obj.GetMyType(), Convert.ToInt32(key));
			if (IsGiftClaimed)
			{
				return;
			}

			Dictionary<string, GiftType> dataValue = new Dictionary<string, GiftType>();
			dataValue.Add(key, gift_class_obj.GetMyType());
			RYLevelMapScreen LevelMapUI = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.LevelMap).GetComponent<RYLevelMapScreen>();
			if (LevelMapUI != null)
			{
				LevelMapUI.ResetAnimation();
			}
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.RewardOpenLevelMapScreen, dataValue);
			dataValue.Clear();
			dataValue = null;
			giftDictionary.Remove(key);
			if (gift_class_obj.GetMyType() == GiftType.eTimedGift)
			{
				TimedGiftOpened();
			}
			gift_class_obj.DestroyGiftObject();
			gift_class_obj = null;
			gift_obj = null;
		}
	}

	string UpdateTimerForTimedGift()
	{
		return RYUtilities.timeDisplay(RYGiftManager.SharedInstance().GIFT_TIMER);
	}

	public bool CheckForNewWorldOpen(int level)
	{
		bool status = false;
		if (level < 100)
		{
			for (int i = 0; i < totalLevelsCount; i++)
			{
				int check = (totalLevelsInOneChunk * (i + 1) + 1);
				if (check == level)
				{
					status = true;
					break;
				}
			}
		}
		status = false;
		return status;

	}

	/// <summary>
	/// Waits briefly, fully resets the map (lastUnlockLevel survives the reset), then opens the
	/// new-world screen with the level and its chunk index.
	/// </summary>
	IEnumerator showNewWorldScreen()
	{
		yield return mWait01;
		ResetValues();
		Dictionary<string, int> dataValue = new Dictionary<string, int>();
		dataValue.Add("lastUnlockLevel", lastUnlockLevel);
		int chunkIndx = getChunkIndex(lastUnlockLevel);
		dataValue.Add("currentChunkIndex", chunkIndx);
		RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.NewWorldUnlocked, dataValue);
		yield return null;
	}

	/// <summary>
	/// Creates the timed gift as soon as the gift system starts, without waiting for the next tick
	/// of executeEveryOneSec.
	/// </summary>
	void EventTimerGiftSystemStarted()
	{
		int curLevel = RYGiftManager.SharedInstance().LAST_GIFT_LEVEL;
		string cur_key = curLevel.ToString();
		if (!giftDictionary.ContainsKey(cur_key))
		{
			List<GiftType> ListAllGiftsForLevel;
			ListAllGiftsForLevel = RYGiftManager.SharedInstance().getGiftBoxesForLevel(curLevel);
			if (ListAllGiftsForLevel != null && ListAllGiftsForLevel.Count > 0 && ListAllGiftsForLevel[0] == GiftType.eTimedGift)
			{
				CreateGiftBox(ListAllGiftsForLevel[0], null, curLevel);
			}
		}
	}

	/// <summary>
	/// Hides both icons at scale zero, or shows them at 0.6, for example while other UI covers the
	/// map.
	/// </summary>
	public void AnimateGiftAndFBpicIcon(bool shouldHide)
	{
		Vector3 size = shouldHide ? Vector3.zero : new Vector3(0.6f, 0.6f, 0.6f);
		if (myProfilePrefeb != null)
		{
			myProfilePrefeb.transform.localScale = size;
		}
		if (giftDictionary != null && giftDictionary.Count > 0 && TimedGiftLevelNo > 0 && giftDictionary.ContainsKey("" + TimedGiftLevelNo))
		{
			giftDictionary["" + TimedGiftLevelNo].transform.localScale = size;
		}
	}
}
