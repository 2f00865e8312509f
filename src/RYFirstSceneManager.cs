/*
 * Runs the first scene: it clears stale cached data, gates startup on a privacy prompt stored in
 * PlayerPrefs, starts up to nine asset-bundle loads, and then either plays an intro cutscene or
 * goes straight to loading RYGameScene1. Each bundle load ends in a callback that sets its own
 * bool flag. Update starts the async scene load only once every flag is true and m_shouldLoadGame
 * is set. The m_LoadingBlocks objects act as a segmented progress bar shared by the dummy loading,
 * the cutscene lead-in and the real scene-load progress, with mStartIndex marking where real
 * progress begins.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.Events;

public class RYFirstSceneManager : MonoBehaviour
{
    /// <summary>
    /// Progress-bar segments switched on in index order. The code indexes up to 9, so the array
    /// needs at least ten entries, and blocks 7 to 9 are lit only by the cutscene lead-in.
    /// </summary>
    [SerializeField]
    private GameObject[] m_LoadingBlocks;

    [SerializeField]
    private Image mSplashScreen;

    [SerializeField]
    TextMeshProUGUI m_LoadingText;

    [SerializeField]
    TextMeshProUGUI m_tapToPlayText;

    [SerializeField]
    private RYBobCutSceneSpineAnimation m_BobCutScene;

    [SerializeField]
    private AudioSource m_BobCutSceneAudioSource;

    [SerializeField]
    private TextMeshProUGUI mCutSceneTextFx;

    [SerializeField]
    private Image ZaldaLiaBrandImage;

    [SerializeField]
    private RectTransform m_bobCutScenePanel;

    [SerializeField]
    private GameObject mSkipButtonTextObject;

    [SerializeField]
    private GameObject mCutsceneTextObject;

    [SerializeField]
    private GameObject mUtilityManager;

    [SerializeField]
    Transform mPrivacyPolicy;

    /// <summary>
    /// Counts frames spent in Update with every bundle ready. The scene load is issued when it
    /// equals 1, and since it keeps growing, that happens once.
    /// </summary>
    int i = 0;
    /// <summary>
    /// Set once the scene load starts; Update reads its progress to light blocks.
    /// </summary>
    AsyncOperation async;
    /// <summary>
    /// Set by CutSceneOrLoadGame or BobSpinCallback. Until then Update does not start the scene
    /// load, and ShowBobInitialAnimation stops early when it turns true.
    /// </summary>
    bool m_shouldLoadGame = false;
    private List<string> loadTextStrings = new List<string>();

    /// <summary>
    /// Stays 0 until the first tap, which only shows the skip prompt; any later tap skips the
    /// cutscene.
    /// </summary>
    private int m_tapCount = 0;
    public bool m_isSfxEnabled = true;
    /// <summary>
    /// Each of these flags is set inside its bundle's load callback to the result passed in. Update
    /// needs all nine true, so a false result keeps the game waiting.
    /// </summary>
    private bool mJournalBundleDownloaded = false;
    private bool mAchievementBundleDownload = false;
    private bool mChefsAssetDownload = false;
    private bool mChefsTextureDownload = false;
    private bool mContextSpinesDownload = false;
    private bool mAudioAssetDownload = false;
    private bool mSpecialEventDownload = false;
    private bool mPreviewAssetBundleDownload = false;
    private bool mKitchensetprefabAssetBundleDownload = false;
    /// <summary>
    /// First block index Update lights from. It is set to 4 on the prompt path because the dummy
    /// loading and the post-accept steps already light blocks 0 to 3.
    /// </summary>
    private int mStartIndex = 0;

    private bool forcePush;

    void Start ()
    {
        // Cached-data cleanup runs before preferences are set up and before any bundle is checked
        // or downloaded.
        ForcePerformActionForNewVersionUpdate();
        RYUtilities.SetUpPreferenceFromFile();
        RYUtilities.GetAndroidSDKLevel();
        PreLoadAssetsForCutScene();
        RYWebViewManager.SharedInstance();

        mPrivacyPolicyConfirmBtn.onClick.AddListener(OnTermsOfServiceAccepted);
        // With gdpr_accepted already 1 the game launches at once. Otherwise the prompt is shown
        // and LaunchGamePlayer waits for OnTermsOfServiceAccepted.
        if(PlayerPrefs.GetInt("gdpr_accepted", 0) == 1)
            StartCoroutine(LaunchGamePlayer());
        else
        {
            // Blocks 0 to 3 are lit by EnableDummyLoading and SimulateDummyProgressAfterPrivacy,
            // so real progress starts at block 4.
            mStartIndex = 4;
            StartCoroutine(EnableDummyLoading());
        }

        StartCoroutine(ForceLoad());
    }

    /// <summary>
    /// Runs two one-time resets keyed in PlayerPrefs. The first is a full Unity cache clear guarded
    /// by a flag key. The second deletes the recipe_asset_info and game_settings entries whenever
    /// the stored build_number is missing or differs from the literal.
    /// </summary>
    private void ForcePerformActionForNewVersionUpdate()
    {
        // GetInt returns 0 for a missing key, so a fresh install clears the cache once and then
        // sets the flag.
        if (PlayerPrefs.GetInt("has_cleared_cache_2017") != 1)
        {
            Caching.ClearCache();
            PlayerPrefs.SetInt("has_cleared_cache_2017", 1);
        }

        // A missing and a mismatched build_number take the same path. Afterwards the stored value
        // matches, so later launches return early.
        string bundleNum = PlayerPrefs.GetString("build_number", string.Empty);
        if (!string.IsNullOrEmpty(bundleNum))
        {
            if (string.Equals(bundleNum, "190"))
                return;
            else
            {
                RYUtilities.Delete("recipe_asset_info");
                RYUtilities.Delete("game_settings");
                PlayerPrefs.SetString("build_number", "190");
            }
        }
        else
        {
            RYUtilities.Delete("recipe_asset_info");
            RYUtilities.Delete("game_settings");
            PlayerPrefs.SetString("build_number", "190");
        }

    }

    /// <summary>
    /// Flips forcePush ten seconds after Start, on both the accepted and the prompt paths.
    /// </summary>
    IEnumerator ForceLoad()
    {
        yield return new WaitForSeconds(10);

        forcePush = true;
    }

    /// <summary>
    /// Only when Analytics_FirstLaunch (0 if unset) equals eNoFirstLaunch are the intro Spine
    /// skeleton and audio loaded from Resources and assigned to the cutscene. Other launches skip
    /// these Resources loads.
    /// </summary>
    void PreLoadAssetsForCutScene()
    {
        int val = PlayerPrefs.GetInt("Analytics_FirstLaunch");
        if (PlayerPrefs.GetInt("Analytics_FirstLaunch", 0) == (int)eAnalyticsFirstLaunch.eNoFirstLaunch)
        {
            Spine.Unity.SkeletonDataAsset bobSkeletonData = Resources.Load("Initial_CutScene/bob_cut_scene_SkeletonData") as Spine.Unity.SkeletonDataAsset;
            AudioClip audioClip = Resources.Load("Initial_CutScene/IntroAudio") as AudioClip;
            m_BobCutSceneAudioSource.clip = audioClip;
            m_BobCutSceneAudioSource.volume = 1.0f;
            m_BobCutScene.AssignSpine(bobSkeletonData);
            m_BobCutScene.AssignSpineProperties();
        }
    }

    /// <summary>
    /// Main startup path. With shouldWait true (after the prompt closes) it pauses 0.2 s. It then
    /// creates the persistent utility manager, starts every bundle load, adjusts the cutscene
    /// layout for the device, picks a rotating loading tip and hands off to CutSceneOrLoadGame.
    /// </summary>
    IEnumerator LaunchGamePlayer(bool shouldWait = false)
    {
        RYUtilities.SetGraphicSettings();

        if (shouldWait)
            yield return new WaitForSeconds(0.2f);
    
        // Instantiated from the prefab, renamed and kept across the single-mode load of
        // RYGameScene1, which would otherwise destroy it.
        GameObject utilityManager = Instantiate(mUtilityManager);
        utilityManager.name = "RYUtilityManagerController";
        DontDestroyOnLoad(utilityManager);
        RYUtilityManagerController.GetController();
        // Each call either downloads its bundle or, if it is already available, runs its callback
        // immediately. The callbacks set the flags Update waits on.
        LoadJournalAssetBundle();
        LoadAchievementsAssetBundle();
        LoadChefsAssetBundle();
        LoadChefsTextureBundle();
        LoadPreviewBoosterAssetBundle();
        LoadKitchenSetPrefabsAssetBundle();
        LoadAudioAssetBundle();
        LoadSpecialEventAssetBundle();
        // Low-end devices skip the context spines bundle, and its flag is set true directly so the
        // Update gate does not wait for it.
        if (!RYUtilities.IS_LOW_END)
            LoadContextSpinesBundle();
        else
            mContextSpinesDownload = true;
        ZaldaLiaBrandImage.gameObject.SetActive(false);
        // Shrinks the cutscene panel's top and moves the skip and caption text down. The
        // high-display Android check afterwards sets offsetMax again, so if both match, the -250
        // offset wins.
        if (RYUtilities.IsDeviceIPhoneX())
        {
            m_bobCutScenePanel.offsetMax = new Vector2(0, -350);
            Vector3 skipTextPosition = mSkipButtonTextObject.transform.localPosition;
            Vector3 cutsceneTextPosition = mCutsceneTextObject.transform.localPosition;
            mSkipButtonTextObject.transform.localPosition = new Vector3(skipTextPosition.x, -750.0f, skipTextPosition.z);
            mCutsceneTextObject.transform.localPosition = new Vector3(cutsceneTextPosition.x, -470.0f, cutsceneTextPosition.z);
        }

        if (RYUtilities.IsHighDisplayAndroidDevice())
        {
            m_bobCutScenePanel.offsetMax = new Vector2(0, -250);
        }

        //Text Loading
        PlayerPrefs.SetInt("SetValue", 0);
        loadTextStrings = RYConfigManager.SharedInstance().GetLoadTexts();
        int stringListCount = loadTextStrings.Count;
        // LoadFirst holds the index of the tip to show this launch. Each branch shows
        // loadTextStrings[count] and stores count+1, wrapping to 0 once the index reaches the list
        // size. With three tips, successive launches show 0, 1, 2, 0, 1 and so on.
        int count = PlayerPrefs.GetInt("LoadFirst");

        if (loadTextStrings != null && loadTextStrings.Count > 0)
        {
            if (count == 0)
            {
                m_LoadingText.text = RYLocalizationManager.SharedInstance().getLocalizedString(loadTextStrings[count]);
                count = count + 1;
                PlayerPrefs.SetInt("LoadFirst", count);
            }
            else if (count < loadTextStrings.Count)
            {
                // The loop stops at i == count, so it simply selects loadTextStrings[count].
                for (int i = 0; i < loadTextStrings.Count; i++)
                {
                    if (i == count)
                    {
                        m_LoadingText.text = RYLocalizationManager.SharedInstance().getLocalizedString(loadTextStrings[i]);
                        count = count + 1;
                        PlayerPrefs.SetInt("LoadFirst", count);
                        break;
                    }
                }
            }
            else
            {
                count = 0;
                m_LoadingText.text = RYLocalizationManager.SharedInstance().getLocalizedString(loadTextStrings[count]);
                count = count + 1;
                PlayerPrefs.SetInt("LoadFirst", count);
            }
        }
        else
        {
            m_LoadingText.text = string.Empty;
        }
        RYAnalyticsEventManager.SharedInstance().SplashLoadingOnce(false);
        m_tapToPlayText.text = string.Empty;
        // Sound defaults to on when sound_enabled is unset; PlayBrandSound reads this flag.
        m_isSfxEnabled = PlayerPrefs.GetInt("sound_enabled", 1) != 0;
        // Comes last, after the flags and text are set up, since it may immediately let Update
        // start the scene load.
        CutSceneOrLoadGame();
    }

    /// <summary>
    /// The bundle loaders below share one pattern. Each looks up the bundle's path and downloads it
    /// with its own callback when checkIfAssetAvailable reports it missing. Otherwise it calls that
    /// callback with true straight away.
    /// </summary>
    private void LoadJournalAssetBundle()
    {
        string wwwURL = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(AlmeviaAssetBundleType.eJournalAssetBundle);
        if (!RYAssetBundleManager.SharedInstance().checkIfAssetAvailable(wwwURL, 12))
        {
            RYAssetBundleManager.SharedInstance().downloadAssetBundles(AlmeviaAssetBundleType.eJournalAssetBundle, 12, wwwURL, null, CompletionHandler, true, false, AlmeviaAssetBundle.eNone);
        }
        else
        {
            CompletionHandler(true);
        }
    }

    /// <summary>
    /// Loads the journal bundle from cache and sets its flag only inside the load callback. The
    /// flag therefore turns true after the bundle is actually loaded, not when the download ends.
    /// </summary>
    void CompletionHandler(bool val)
    {
        string wwwURL = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(AlmeviaAssetBundleType.eJournalAssetBundle);
        RYAssetBundleManager.SharedInstance().loadCachedAssetBundleFromStream(wwwURL, AlmeviaAssetBundleType.eJournalAssetBundle, (obj) =>
        {
            mJournalBundleDownloaded = val;
        });
    }

    private void LoadAchievementsAssetBundle()
    {
        string wwwURL = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(AlmeviaAssetBundleType.eAchievementsAssetBundle);
        if (!RYAssetBundleManager.SharedInstance().checkIfAssetAvailable(wwwURL, 12))
        {
            RYAssetBundleManager.SharedInstance().downloadAssetBundles(AlmeviaAssetBundleType.eAchievementsAssetBundle, 12, wwwURL, null, AchievementLoadSuccess, true, false, AlmeviaAssetBundle.eNone);
        }
        else
        {
            AchievementLoadSuccess(true);
        }
    }

    /// <summary>
    /// Same two-stage cache load as CompletionHandler, feeding the achievements flag.
    /// </summary>
    void AchievementLoadSuccess(bool val)
    {
        string wwwURL = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(AlmeviaAssetBundleType.eAchievementsAssetBundle);
        RYAssetBundleManager.SharedInstance().loadCachedAssetBundleFromStream(wwwURL, AlmeviaAssetBundleType.eAchievementsAssetBundle, (obj) =>
        {
            mAchievementBundleDownload = val;
        });
    }

    private void LoadChefsAssetBundle()
    {
        string wwwURL = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(AlmeviaAssetBundleType.eChefSkeletonDataAssetBundle);
        if (!RYAssetBundleManager.SharedInstance().checkIfAssetAvailable(wwwURL, 12))
        {
            RYAssetBundleManager.SharedInstance().downloadAssetBundles(AlmeviaAssetBundleType.eChefSkeletonDataAssetBundle, 12, wwwURL, null, ChefsLoadSuccess, true, false, AlmeviaAssetBundle.eNone);
        }
        else
        {
            ChefsLoadSuccess(true);
        }

    }

    /// <summary>
    /// Same two-stage cache load, feeding the chef skeleton flag.
    /// </summary>
    void ChefsLoadSuccess(bool val)
    {
        string wwwURL = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(AlmeviaAssetBundleType.eChefSkeletonDataAssetBundle);
        RYAssetBundleManager.SharedInstance().loadCachedAssetBundleFromStream(wwwURL, AlmeviaAssetBundleType.eChefSkeletonDataAssetBundle, (obj) =>
        {
            mChefsAssetDownload = val;
        });
    }

    private void LoadChefsTextureBundle()
    {
        string wwwUrl = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(AlmeviaAssetBundleType.eChefTextureAssetBundle);
        if (!RYAssetBundleManager.SharedInstance().checkIfAssetAvailable(wwwUrl, 12))
        {
            RYAssetBundleManager.SharedInstance().downloadAssetBundles(AlmeviaAssetBundleType.eChefTextureAssetBundle, 12, wwwUrl, null, ChefTextureLoadSuccess, true, false, AlmeviaAssetBundle.eNone);
        }
        else
        {
            ChefTextureLoadSuccess(true);
        }

    }

    void ChefTextureLoadSuccess(bool val)
    {
        string wwwUrl = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(AlmeviaAssetBundleType.eChefTextureAssetBundle);
        RYAssetBundleManager.SharedInstance().loadCachedAssetBundleFromStream(wwwUrl, AlmeviaAssetBundleType.eChefTextureAssetBundle, (obj) =>
        {
            mChefsTextureDownload = val;
        });
    }

    private void LoadPreviewBoosterAssetBundle()
    {
        string wwwUrl = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(AlmeviaAssetBundleType.epreviewbooster);
        if (!RYAssetBundleManager.SharedInstance().checkIfAssetAvailable(wwwUrl, 12))
        {
            RYAssetBundleManager.SharedInstance().downloadAssetBundles(AlmeviaAssetBundleType.epreviewbooster, 12, wwwUrl, null, previewBoosterAssetBundleLoaded, true, false, AlmeviaAssetBundle.eNone);
        }
        else
        {
            previewBoosterAssetBundleLoaded(true);
        }
    }

    private void LoadKitchenSetPrefabsAssetBundle()
    {
        string wwwUrl = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(AlmeviaAssetBundleType.ekitchensetprefabs);
        if (!RYAssetBundleManager.SharedInstance().checkIfAssetAvailable(wwwUrl, 12))
        {
            RYAssetBundleManager.SharedInstance().downloadAssetBundles(AlmeviaAssetBundleType.ekitchensetprefabs, 12, wwwUrl, null, kitchensetPrefabsBundleLoaded, true, false, AlmeviaAssetBundle.eNone);
        }
        else
        {
            kitchensetPrefabsBundleLoaded(true);
        }
    }

    private void LoadSpecialEventAssetBundle()
    {
        string wwwUrl = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(AlmeviaAssetBundleType.eSpecialEventAssetBundle);
        if (!RYAssetBundleManager.SharedInstance().checkIfAssetAvailable(wwwUrl, 12))
        {
            RYAssetBundleManager.SharedInstance().downloadAssetBundles(AlmeviaAssetBundleType.eSpecialEventAssetBundle, 12, wwwUrl, null, SpecialEventLoadSuccess, true, false, AlmeviaAssetBundle.eNone);
        }
        else
        {
            SpecialEventLoadSuccess(true);
        }

    }

    /// <summary>
    /// The preview and kitchen set callbacks follow the same cache-load-then-flag steps, paired
    /// with the two loaders declared above them.
    /// </summary>
    void previewBoosterAssetBundleLoaded(bool val)
    {
        string wwwUrl = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(AlmeviaAssetBundleType.epreviewbooster);
        RYAssetBundleManager.SharedInstance().loadCachedAssetBundleFromStream(wwwUrl, AlmeviaAssetBundleType.epreviewbooster, (obj) =>
        {
            mPreviewAssetBundleDownload = val;
        });
    }

    void kitchensetPrefabsBundleLoaded(bool val)
    {
        string wwwUrl = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(AlmeviaAssetBundleType.ekitchensetprefabs);
        RYAssetBundleManager.SharedInstance().loadCachedAssetBundleFromStream(wwwUrl, AlmeviaAssetBundleType.ekitchensetprefabs, (obj) =>
        {
            mKitchensetprefabAssetBundleDownload = val;
        });
    }

    private void LoadAudioAssetBundle()
    {
        string wwwUrl = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(AlmeviaAssetBundleType.eAudioAssetBundle);
        if (!RYAssetBundleManager.SharedInstance().checkIfAssetAvailable(wwwUrl, 12))
        {
            RYAssetBundleManager.SharedInstance().downloadAssetBundles(AlmeviaAssetBundleType.eAudioAssetBundle, 12, wwwUrl, null, AudioLoadSuccess, true, false, AlmeviaAssetBundle.eNone);
        }
        else
        {
            AudioLoadSuccess(true);
        }
    }

    void AudioLoadSuccess(bool val)
    {
        string wwwUrl = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(AlmeviaAssetBundleType.eAudioAssetBundle);
        RYAssetBundleManager.SharedInstance().loadCachedAssetBundleFromStream(wwwUrl, AlmeviaAssetBundleType.eAudioAssetBundle, (obj) =>
        {
            mAudioAssetDownload = val;
        });
    }

    void SpecialEventLoadSuccess(bool val)
    {
        string wwwUrl = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(AlmeviaAssetBundleType.eSpecialEventAssetBundle);
        RYAssetBundleManager.SharedInstance().loadCachedAssetBundleFromStream(wwwUrl, AlmeviaAssetBundleType.eSpecialEventAssetBundle, (obj) =>
        {
            mSpecialEventDownload = val;
        });
    }

    /// <summary>
    /// Called only when RYUtilities.IS_LOW_END is false; otherwise its flag is preset in
    /// LaunchGamePlayer.
    /// </summary>
    private void LoadContextSpinesBundle()
    {
        string wwwUrl = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(AlmeviaAssetBundleType.eContextSpinesAssetBundle);
        if (!RYAssetBundleManager.SharedInstance().checkIfAssetAvailable(wwwUrl, 12))
        {
            RYAssetBundleManager.SharedInstance().downloadAssetBundles(AlmeviaAssetBundleType.eContextSpinesAssetBundle, 12, wwwUrl, null, ContextSpinesLoadSuccess, true, false, AlmeviaAssetBundle.eNone);
        }
        else
        {
            ContextSpinesLoadSuccess(true);
        }
    }

    void ContextSpinesLoadSuccess(bool val)
    {
        string wwwUrl = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(AlmeviaAssetBundleType.eContextSpinesAssetBundle);
        RYAssetBundleManager.SharedInstance().loadCachedAssetBundleFromStream(wwwUrl, AlmeviaAssetBundleType.eContextSpinesAssetBundle, (obj) =>
        {
            mContextSpinesDownload = val;
        });
    }

    /// <summary>
    /// Shows the brand image for three seconds and plays the brand sound only when m_isSfxEnabled
    /// is set. It then hides the image and continues through CutSceneOrLoadGame.
    /// </summary>
    IEnumerator PlayBrandSound()
    {
        ZaldaLiaBrandImage.gameObject.SetActive(true);

        if (m_isSfxEnabled)
        {
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_nn_brandSound);
        }

        yield return new WaitForSeconds(3);

        ZaldaLiaBrandImage.gameObject.SetActive(false);
        CutSceneOrLoadGame();
    }

    /// <summary>
    /// Branches on Analytics_FirstLaunch. eFirstLaunchStoryStarted plays the intro and keeps
    /// m_shouldLoadGame false, so no scene load starts during it. Any other value requests a config
    /// update and lets Update load the game as soon as all bundles are ready.
    /// </summary>
    void CutSceneOrLoadGame()
    {
        
        if (PlayerPrefs.GetInt("Analytics_FirstLaunch", 0) == (int)eAnalyticsFirstLaunch.eFirstLaunchStoryStarted)
        {
            m_shouldLoadGame = false;
            StartCoroutine(ShowBobInitialAnimation());
        }
        else
        {
            RYConfigUpdateManager.SharedInstance().UpdateGameConfigIfRequired();
            m_shouldLoadGame = true;
        }
    }

    /// <summary>
    /// Fake progress shown while the privacy prompt is up: blocks 0 and 1 light half a second
    /// apart, then the prompt pops in from zero scale with an OutBack ease.
    /// </summary>
    IEnumerator EnableDummyLoading()
    {
        m_LoadingBlocks[0].SetActive(true);
        yield return new WaitForSeconds(0.5f);
        m_LoadingBlocks[1].SetActive(true);

        mPrivacyPolicy.gameObject.SetActive(true);
        // DOKill stops any tween still running on the prompt before its scale is reset.
        mPrivacyPolicy.DOKill();
        mPrivacyPolicy.localScale = Vector3.zero;
        mPrivacyPolicy.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
    }

    [SerializeField]
    Button mPrivacyPolicyConfirmBtn;

    /// <summary>
    /// Stores acceptance so later launches skip the prompt, then shrinks the prompt in 0.2 s. Only
    /// after the shrink completes does it light blocks 2 and 3 and start LaunchGamePlayer with its
    /// short wait.
    /// </summary>
    void OnTermsOfServiceAccepted()
    {
        PlayerPrefs.SetInt("gdpr_accepted", 1);
        mPrivacyPolicy.DOKill();

        mPrivacyPolicy.localScale = Vector3.one;
        mPrivacyPolicy.DOScale(Vector3.zero, 0.2f).OnComplete(() =>
        {
            StartCoroutine(SimulateDummyProgressAfterPrivacy());
            mPrivacyPolicy.gameObject.SetActive(false);
            StartCoroutine(LaunchGamePlayer(true));
        });
    }

    /// <summary>
    /// Lights blocks 2 and 3 0.4 s apart, continuing the dummy progress from EnableDummyLoading.
    /// </summary>
    IEnumerator SimulateDummyProgressAfterPrivacy()
    {
        m_LoadingBlocks[2].SetActive(true);
        yield return new WaitForSeconds(0.4f);
        m_LoadingBlocks[3].SetActive(true);
    }

    // Update is called once per frame
    void Update ()
    {
        // Nothing loads until m_shouldLoadGame is set and every bundle flag is true.
        if (m_shouldLoadGame)
        {
            if (mJournalBundleDownloaded && mAchievementBundleDownload && mChefsAssetDownload && mChefsTextureDownload && mContextSpinesDownload && mAudioAssetDownload && mSpecialEventDownload && mPreviewAssetBundleDownload && mKitchensetprefabAssetBundleDownload)
            {
                // The load is issued on the second qualifying frame: i is 0 on the first and 1 on
                // the second. i keeps counting afterwards, so LoadSceneAsync runs once.
                if (i == 1)
                {
                    async = SceneManager.LoadSceneAsync("RYGameScene1", LoadSceneMode.Single);
                }
                i = i + 1;
                if (async != null)
                {
                    // Scales progress so that 0.9 maps to 100, then maps that onto six blocks. For
                    // example, progress 0.45 gives 50, and (int)(6*50/100) = 3 lights blocks
                    // mStartIndex to 3. At 0.9 progValue is 6, and 1.0 also truncates to 6, so
                    // block 6 is the highest lit here.
                    float progress = async.progress * (100 / 0.9f);

                    int progValue;
                    progValue = (int)(((float)6 * progress / 100));
                    // When mStartIndex exceeds progValue the loop does nothing. The loop's i
                    // shadows the frame-counter field.
                    for (int i = mStartIndex; i < progValue + 1; i++)
                    {
                        m_LoadingBlocks[i].SetActive(true);
                    }

                }
            }
        }

        // Escape (the Android back key) quits while the privacy prompt is visible, unless the web
        // view is open, in which case it does nothing here. Otherwise it acts like a tap on the
        // cutscene.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (mPrivacyPolicy.gameObject.activeInHierarchy == true)
            {
                if (RYWebViewManager.SharedInstance().IS_WEBVIEW_IN_VIEW == true)
                    return;
                else
                    Application.Quit();
            }
            else
            {
                OnClickFirstTapOnScreen();
            }
        }
    }

    IEnumerator CutSceneTextDisplay()
    {
        int fillDuration = 2;
        Color finalColor = mCutSceneTextFx.color;
        Color initialColor = finalColor;
        initialColor.a = 0;
        mCutSceneTextFx.text = string.Empty;
        mCutSceneTextFx.color = initialColor;
        mCutSceneTextFx.text = RYLocalizationManager.SharedInstance().getLocalizedString("intro_cutscene1");
        yield return new WaitForSeconds(1.0f);
        mCutSceneTextFx.DOColor(finalColor, fillDuration);
        // Every wait is at least 3 s, so each 2 s fade finishes before the colour is reset for the
        // next line.
        yield return new WaitForSeconds(3.5f);
        mCutSceneTextFx.color = initialColor;
        mCutSceneTextFx.text = RYLocalizationManager.SharedInstance().getLocalizedString("intro_cutscene2");
        mCutSceneTextFx.DOColor(finalColor, fillDuration);
        yield return new WaitForSeconds(3.0f);
        mCutSceneTextFx.color = initialColor;
        mCutSceneTextFx.text = RYLocalizationManager.SharedInstance().getLocalizedString("intro_cutscene3");
        mCutSceneTextFx.DOColor(finalColor, fillDuration);

        yield return new WaitForSeconds(5.0f);
        mCutSceneTextFx.color = initialColor;
        yield return new WaitForSeconds(4.0f);
        mCutSceneTextFx.text = RYLocalizationManager.SharedInstance().getLocalizedString("intro_cutscene4");
        mCutSceneTextFx.DOColor(finalColor, fillDuration);

        yield return new WaitForSeconds(3.0f);
        mCutSceneTextFx.color = initialColor;
        mCutSceneTextFx.text = RYLocalizationManager.SharedInstance().getLocalizedString("intro_cutscene5");
        mCutSceneTextFx.DOColor(finalColor, fillDuration);

        yield return new WaitForSeconds(3.0f);
        mCutSceneTextFx.color = initialColor;
        mCutSceneTextFx.text = RYLocalizationManager.SharedInstance().getLocalizedString("intro_cutscene6");
        mCutSceneTextFx.DOColor(finalColor, fillDuration);
    }

    /// <summary>
    /// Lead-in before the intro: hides the animation and lights blocks 0 to 9 one at a time with
    /// random 0.2 to 0.5 s gaps (2 to 5 s in total). It stops without playing the intro if
    /// m_shouldLoadGame turns true meanwhile, for example after a skip.
    /// </summary>
    IEnumerator ShowBobInitialAnimation()
    {
        m_BobCutScene.gameObject.SetActive(false);

        for (int i = 0; i < 10; i++)
        {
            m_LoadingBlocks[i].SetActive(true);
            yield return new WaitForSeconds(Random.Range(0.2f, 0.5f));
            if (m_shouldLoadGame)
                yield break;
        }

        PlayCutSceneFromResource();
    }

    /// <summary>
    /// Starts the Spine animation, its audio and the caption coroutine together. When the animation
    /// reports true, it logs a finished view and runs BobSpinCallback.
    /// </summary>
    private void PlayCutSceneFromResource()
    {
        m_BobCutScene.gameObject.SetActive(true);
        m_BobCutScene.gameObject.SetActive(false);
        m_BobCutScene.gameObject.SetActive(true);
        m_BobCutSceneAudioSource.Play();
        StartCoroutine(CutSceneTextDisplay());
        
        m_BobCutScene.PlayBobCutSceneAnimation((val) => {
            if (val)
            {
                RYAnalyticsEventManager.SharedInstance().InitialCutSceneVideoStatus(eInitialCutSceneViewSkipStatus.eInitalCutSceneViewFinished);
                BobSpinCallback();
            }
        });

    }

    

    /// <summary>
    /// Ends the intro whether it finished or was skipped: hides it, shows the splash and turns off
    /// blocks 7 to 9, which the Update progress never lights. It also records launch_story_seen and
    /// sets m_shouldLoadGame so Update loads the game once the bundles are ready.
    /// </summary>
    private void BobSpinCallback()
    {
        m_BobCutScene.gameObject.SetActive(false);
        mSplashScreen.gameObject.SetActive(true);
        m_LoadingBlocks[7].SetActive(false);
        m_LoadingBlocks[8].SetActive(false);
        m_LoadingBlocks[9].SetActive(false);
        m_shouldLoadGame = true;
        PlayerPrefs.SetInt("launch_story_seen", 1);
        RYConfigUpdateManager.SharedInstance().UpdateGameConfigIfRequired();
    }

    /// <summary>
    /// Two-step skip: the first call only shows the localized tap_to_skip prompt, and every later
    /// call logs a skip and ends the intro through BobSpinCallback. Update calls this on Escape, so
    /// the back key behaves the same way.
    /// </summary>
    public void OnClickFirstTapOnScreen()
    {
        if (m_tapCount == 0)
        {
            m_tapCount = 1;
            m_tapToPlayText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tap_to_skip");
        }
        else
        {
            RYAnalyticsEventManager.SharedInstance().InitialCutSceneVideoStatus(eInitialCutSceneViewSkipStatus.eInitalCutSceneViewSkipped);
            BobSpinCallback();
        }
    }

}
