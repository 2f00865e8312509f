/*
 * Plays the celebration screen shown when a new world opens. It maps the unlocked chunk to a city,
 * shows that city's welcome text, loads the city's preview set from asset bundles and runs a timed
 * tween sequence. UpdateDetails picks the city and resets the animated elements.
 * OnDialogueEntryAnimationStarted fills the localized labels, loads the preview and starts the
 * tweens. envtPrefabName and analyticsCityName are set once per city and read by the loader, the
 * share image and analytics, so the city must be chosen before the entry animation starts. Closing
 * works only after the last tween; it destroys the preview set and returns to the level map, and a
 * successful share closes the screen the same way.
 */
using Almevia;
using Almevia.UserInterface;
using System;
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RYNewWorldUnlockScreen : RYUserInterface {

    /// <summary>
    /// Spinner shown while a share request is pending; EnableShareLoading shows it and hides
    /// m_shareButtonContents, or the reverse.
    /// </summary>
    [SerializeField] GameObject m_shareButtonLoading;
    [SerializeField] GameObject m_shareButtonContents;

  [SerializeField]
  private RYSpineUISocialGift m_spineUIShare;

  [SerializeField]
  private GameObject m_shareButton;

  [SerializeField]
  private GameObject m_CloseButton;

  [SerializeField]
  private CanvasGroup m_BaseRibbonObj;

  [Header("Localization_Text")]
  [SerializeField]
  private TextMeshProUGUI m_newWorldUnlockedText;

  [SerializeField]
  private TextMeshProUGUI m_newWorldWelcomeText;

  [SerializeField]
  private TextMeshProUGUI m_shareDescriptionText;

  [SerializeField]
  private TextMeshProUGUI m_shareText;

  //Particles
  [SerializeField]
  private GameObject m_ParticalObjLeft;

  [SerializeField]
  private GameObject m_ParticalObjRight;
    /// <summary>
    /// True while the share spinner runs; OnClickShare ignores taps while it is set, so repeated
    /// taps do not start another share until a callback clears it.
    /// </summary>
    private bool m_isLoadingEnabled;
    /// <summary>
    /// Prefab name of the city preview set, looked up in every bundle the loader tries; set by
    /// setEnvtPrefabName.
    /// </summary>
    private string envtPrefabName;
  private string analyticsCityName; // analytics name would not be same as envtPrefabName

  /// <summary>
  /// The instantiated preview set. It stays null until a load succeeds, and the fallback chain
  /// stops trying further bundles once it is set; it is destroyed on close.
  /// </summary>
  private GameObject envtPrefabObj;
  /// <summary>
  /// Set on close so that asset loads finishing afterwards do not instantiate a preview set that
  /// nothing would destroy.
  /// </summary>
  private bool m_isClosed;
    /// <summary>
    /// The underlying values are the city ids from the config display order, because SetScreenData
    /// casts an id directly: eFrance is 0, eEgypt 1, eEurope 2 and so on. Reordering or inserting
    /// members changes which city an id selects.
    /// </summary>
    public enum CityOrderEnum
  { 
    eFrance
    ,eEgypt
    ,eEurope
    ,eBarcelona
    ,eMexico
    ,echina
    ,eHawaii
    ,eCarnival
    ,eJapan
    ,eBrazil
    ,eIndia
    ,eSnow
    ,eThailand
    ,eJungle
    ,eTribal
    ,eLawa
    ,eTurkish
    ,eModernJapan
    ,eRussia
    ,eLondon
    ,eDubai
    ,eAustralia
    ,ePeru
  };

  /// <summary>
  /// Set when a share succeeds, so the close that follows skips the close analytics event.
  /// </summary>
  private bool isShareClicked;
  /// <summary>
  /// Gates OnPressedCloseButton: false until the close button's entry tween completes, and false
  /// again after the first close, so a second tap does nothing.
  /// </summary>
  private bool isCloseButtonActive;

  /// <summary>
  /// Maps a chunk index to a city id; replaced from config on each SetScreenData.
  /// </summary>
  List<int> cityDisplayOrder = new List<int>();

  /// <summary>
  /// Expects a Dictionary&lt;string, int&gt; holding the keys read below. Any other type makes
  /// lDataDict null and the lookups throw, and a missing key throws KeyNotFoundException.
  /// </summary>
  public override void UpdateDetails(object data)
  {
    if (data != null)
    {
      Dictionary<string, int> lDataDict = data as Dictionary<string,int>;
      int previousUnlockedLevelIndex = lDataDict["lastUnlockLevel"];

      int currentChunkIndex = lDataDict["currentChunkIndex"];

      // Must run before the entry animation, because the preview loader and the share flow use the
      // names set here.
      SetScreenData(currentChunkIndex);
      
      m_ParticalObjLeft.SetActive(false);
      m_ParticalObjRight.SetActive(false);
      isCloseButtonActive = false;

      // The heading ribbon and heading text start at 30 times their size, and the texts start
      // fully transparent; startAnimation later tweens them back to scale 1 and alpha 1, which
      // gives the zoom-in.
      float lTargetScale = 30.0f;
      m_BaseRibbonObj.transform.localScale = new Vector3(lTargetScale, lTargetScale, lTargetScale);

      //set alpha to zero
      var lColor = m_newWorldUnlockedText.color;
      lColor.a = 0f;
      m_newWorldUnlockedText.color = lColor;

      lColor = m_newWorldWelcomeText.color;
      lColor.a = 0f;
      m_newWorldWelcomeText.color = lColor;

      lColor = m_shareDescriptionText.color;
      lColor.a = 0f;
      m_shareDescriptionText.color = lColor;

      m_newWorldUnlockedText.transform.localScale = new Vector3(lTargetScale, lTargetScale, lTargetScale);
    }
  }

  /// <summary>
  /// Chunk index to city: for example, a display order of [2, 3, 1] with index 1 gives city id 3,
  /// which casts to eBarcelona and loads Es_Cutscene. An index outside the list throws
  /// ArgumentOutOfRangeException.
  /// </summary>
  private void SetScreenData(int cityIndex)
  {
    cityDisplayOrder = RYConfigManager.SharedInstance().getCitiesDisplayOrder();

    int cityId = cityDisplayOrder[cityIndex];

    string welcomeMessage = RYConfigManager.SharedInstance().getCityMessage(cityId);

    m_newWorldWelcomeText.text = welcomeMessage;

    setEnvtPrefabName((CityOrderEnum)cityId);
  }

  /// <summary>
  /// Sets both the bundle prefab name and the name used for analytics and the share image. eFrance,
  /// and any id with no enum member, has no case and falls to default, which reuses the Europe set.
  /// </summary>
  void setEnvtPrefabName(CityOrderEnum cityName)
  {
    switch(cityName)
    {
      case CityOrderEnum.eBarcelona:
            envtPrefabName = "Es_Cutscene";
        analyticsCityName = "barcelona";
        break;

      case CityOrderEnum.eEurope:
            envtPrefabName = "Eu_Cutscene";
        analyticsCityName = "europe";
        break;

      case CityOrderEnum.eEgypt:
            envtPrefabName = "Eg_Cutscene";
        analyticsCityName = "egypt";
        break;

      case CityOrderEnum.echina:
            envtPrefabName = "Ch_Cutscene";
        analyticsCityName = "china";
        break;

      case CityOrderEnum.eCarnival:
        envtPrefabName = "Cr_Cutscene";
        analyticsCityName = "carnival";
        break;

      case CityOrderEnum.eHawaii:
            envtPrefabName = "Hw_Cutscene";
        analyticsCityName = "hawaii";
        break;

      case CityOrderEnum.eJapan:
        envtPrefabName = "Jp_Cutscene";
        analyticsCityName = "japan";
        break;

      case CityOrderEnum.eMexico:
        envtPrefabName = "Mx_Cutscene";
        analyticsCityName = "mexico";
        break;

      case CityOrderEnum.eBrazil:
            envtPrefabName = "Br_Cutscene";
        analyticsCityName = "brazil";
        break;

      case CityOrderEnum.eIndia:
            envtPrefabName = "In_Cutscene";
        analyticsCityName = "india";
        break;

      case CityOrderEnum.eSnow:
        envtPrefabName = "Sn_Cutscene";
        analyticsCityName = "snow";
        break;

      case CityOrderEnum.eThailand:
        envtPrefabName = "Th_Cutscene";
        analyticsCityName = "thailand";
        break;

      case CityOrderEnum.eJungle:
        envtPrefabName = "Ju_Cutscene";
        analyticsCityName = "jungle";
        break;

      case CityOrderEnum.eTribal:
            envtPrefabName = "Tr_Cutscene";
        analyticsCityName = "tribal";
        break;

      case CityOrderEnum.eLawa:
        envtPrefabName = "La_Cutscene";
        analyticsCityName = "lawa";
        break;

      case CityOrderEnum.eTurkish:
        envtPrefabName = "Tu_Cutscene";
        analyticsCityName = "turkish";
        break;

      case CityOrderEnum.eModernJapan:
        envtPrefabName = "Mj_Cutscene";
        analyticsCityName = "modernJapan";
        break;

      case CityOrderEnum.eRussia:
        envtPrefabName = "Ru_Cutscene";
        analyticsCityName = "russia";
        break;

      case CityOrderEnum.eLondon:
        envtPrefabName = "Lo_Cutscene";
        analyticsCityName = "london";
        break;

      case CityOrderEnum.eDubai:
        envtPrefabName = "Du_Cutscene";
        analyticsCityName = "dubai";
        break;

      case CityOrderEnum.eAustralia:
        envtPrefabName = "Au_Cutscene";
        analyticsCityName = "australia";
        break;

      case CityOrderEnum.ePeru:
        envtPrefabName = "Pe_Cutscene";
        analyticsCityName = "peru";
        break;

      default:
            envtPrefabName = "Eu_Cutscene";
        analyticsCityName = "New_World6";
        break;
    }
  }

  /// <summary>
  /// Order matters: the labels and ribbon alpha are reset, the camera is switched, and m_isClosed
  /// is cleared so loads can instantiate before the preview load and the tweens start.
  /// </summary>
  public override void OnDialogueEntryAnimationStarted()
  {
    base.OnDialogueEntryAnimationStarted();

    InitializeScreen();

    RYEnvtCamController.SharedInstance().setCameraState(RYEnvtCamController.CameraState.eNewWorldOpen, false);

    m_isClosed = false;
    InitializeEnvtPrefab();
    startAnimation();
  }

  /// <summary>
  /// Loads the kitchen set bundle, downloading it first when it is not available locally, then
  /// takes the prefab named envtPrefabName from it. If the prefab is not in that bundle, it falls
  /// back to the level-map bundles. If the download reports failure, the listener does nothing and
  /// no preview set appears.
  /// </summary>
  private void InitializeEnvtPrefab()
  {
    string url = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(AlmeviaAssetBundleType.ekitchensetprefabs);

    if (!RYAssetBundleManager.SharedInstance().checkIfAssetAvailable(url, 12))
    {
      Action<bool> downloadCompleteListener = resp =>
      {
        if (resp)
        {
          Action<bool> loadFinishListener = obj =>
          {
            GameObject data = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(AlmeviaAssetBundleType.ekitchensetprefabs, envtPrefabName) as GameObject;

            if (data != null)
            {
              SetUpKitchen(data);
            }
            else
            {
              //currently there is no support for device specific locals for following bundles, they will be downloaded as per device resolution if they pass device limit check
              //following fucntion calls find and load the assets from already downloaded asset bundles
              InitializeEnvtPrefabFromDownloadedAsset();
            }
          };

          // Loads the freshly downloaded bundle from the cache before the prefab is read from it.
          RYAssetBundleManager.SharedInstance().loadCachedAssetBundleFromStream(url, AlmeviaAssetBundleType.ekitchensetprefabs, loadFinishListener, null);
        }
      };

      RYAssetBundleManager.SharedInstance().downloadAssetBundles(AlmeviaAssetBundleType.ekitchensetprefabs, 12, url, null, downloadCompleteListener, true, false, AlmeviaAssetBundle.eNone);
    }
    else
    {
      // The bundle is already available, so it is loaded straight from the cached stream and
      // follows the same prefab-or-fallback path.
      Action<bool> cachedLoadFinishListener = obj =>
      {
        GameObject data = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(AlmeviaAssetBundleType.ekitchensetprefabs, envtPrefabName) as GameObject;

        if (data != null)
        {
          SetUpKitchen(data);
        }
        else
        {
          InitializeEnvtPrefabFromDownloadedAsset();
        }
      };

      RYAssetBundleManager.SharedInstance().loadCachedAssetBundleFromStream(url, AlmeviaAssetBundleType.ekitchensetprefabs, cachedLoadFinishListener, null);
    }
  }

  /// <summary>
  /// Tries the level-map bundles in a fixed order (After100, After180, After300, then After380),
  /// loading each one only from inside the previous one's callback. A step runs only if the prefab
  /// was not found, envtPrefabObj is still null and that bundle's URL is non-empty; an empty URL
  /// ends the chain. If no bundle holds the prefab, nothing is instantiated.
  /// </summary>
  private void InitializeEnvtPrefabFromDownloadedAsset()
  {
    // Shared by all the nested callbacks; url is reassigned before each load call.
    GameObject data;
    string url;
    if (envtPrefabObj == null)
    {
      url = RYAssetBundleManager.SharedInstance().GetURLForAsset(AlmeviaAssetBundleType.eLevelMapBundle, AlmeviaAssetBundle.eAssetBundleAfter100);
      if (!string.IsNullOrEmpty(url))
      {
        Action<bool> loadFinishListener100 = (status) =>
        {
          data = RYAssetBundleManager.SharedInstance().getPrefebByName(envtPrefabName, AlmeviaAssetBundle.eAssetBundleAfter100);

          if (data != null)
          {
            SetUpKitchen(data);
          }
          else
          {
            if (envtPrefabObj == null)
            {
              url = RYAssetBundleManager.SharedInstance().GetURLForAsset(AlmeviaAssetBundleType.eLevelMapBundle, AlmeviaAssetBundle.eAssetBundleAfter180);

              if (!string.IsNullOrEmpty(url))
              {
                Action<bool> loadFinishListener180 = (resp) =>
                {
                  data = RYAssetBundleManager.SharedInstance().getPrefebByName(envtPrefabName, AlmeviaAssetBundle.eAssetBundleAfter180);

                  if (data != null)
                  {
                    SetUpKitchen(data);
                  }
                  else
                  {
                    if (envtPrefabObj == null)
                    {
                      url = RYAssetBundleManager.SharedInstance().GetURLForAsset(AlmeviaAssetBundleType.eLevelMapBundle, AlmeviaAssetBundle.eAssetBundleAfter300);

                      if (!string.IsNullOrEmpty(url))
                      {
                        Action<bool> loadFinishListener300 = (resp300) =>
                        {
                          data = RYAssetBundleManager.SharedInstance().getPrefebByName(envtPrefabName, AlmeviaAssetBundle.eAssetBundleAfter300);

                          if (data != null)
                          {
                            SetUpKitchen(data);
                          }
                          else
                          {
                            //Load the 380+ asset bundle as a last measure 
                            if (envtPrefabObj == null)
                            {
                              url = RYAssetBundleManager.SharedInstance().GetURLForAsset(AlmeviaAssetBundleType.eLevelMapBundle, AlmeviaAssetBundle.eAssetBundleAfter380);

                              if (!string.IsNullOrEmpty(url))
                              {
                                Action<bool> loadFinishListener380 = (resp380) =>
                                {
                                  data = RYAssetBundleManager.SharedInstance().getPrefebByName(envtPrefabName, AlmeviaAssetBundle.eAssetBundleAfter380);

                                  if (data != null)
                                  {
                                    SetUpKitchen(data);
                                  }
                                };

                                RYAssetBundleManager.SharedInstance().loadCachedAssetBundle(url, AlmeviaAssetBundle.eAssetBundleAfter380, loadFinishListener380);
                              }
                            }
                          }
                        };

                        RYAssetBundleManager.SharedInstance().loadCachedAssetBundle(url, AlmeviaAssetBundle.eAssetBundleAfter300, loadFinishListener300);
                      }
                    }
                  }
                };

                RYAssetBundleManager.SharedInstance().loadCachedAssetBundle(url, AlmeviaAssetBundle.eAssetBundleAfter180, loadFinishListener180);
              }
            }
          }
        };

        RYAssetBundleManager.SharedInstance().loadCachedAssetBundle(url, AlmeviaAssetBundle.eAssetBundleAfter100, loadFinishListener100);
      }
    }
  }

    /// <summary>
    /// The only place the preview set is created, at the prefab's own position and rotation. It is
    /// skipped after close (see m_isClosed), and the camera parallax starts only once the set
    /// exists.
    /// </summary>
    private void SetUpKitchen(GameObject inData)
    {
        if (m_isClosed)
        {
            return;
        }
        envtPrefabObj = (GameObject)GameObject.Instantiate(inData, inData.transform.position, inData.transform.rotation);
        if (envtPrefabObj != null)
        {
            envtPrefabObj.name = "New World Entry Preview Set";
        }

        RYEnvtCamController.SharedInstance().StartParallaxEffectForWorlOpen();
    }

  // needed for last set which do not have xml definition and have not been added to RYEnvtLoader
  private void ChangeShaderForGameObject(GameObject g)
  {
    // Walks the hierarchy depth-first and switches every SpriteRenderer's shared material to the
    // Sprites/Default shader. Because the material is shared, every other renderer using it
    // changes too.
    if (g != null)
    {
      SpriteRenderer renderer = g.GetComponent<SpriteRenderer>();
      if (renderer != null && renderer.sharedMaterial != null)
      {
        renderer.sharedMaterial.shader = Shader.Find("Sprites/Default");
      }

      int childCount = g.transform.childCount;

      for (int i = 0; i < childCount; i++)
      {
        ChangeShaderForGameObject(g.transform.GetChild(i).gameObject);
      }
    }
  }

  /// <summary>
  /// Timeline in seconds: the welcome text fades in from 0.5 to 1.1; the ribbon scales and fades
  /// from 0.8 to 1.1; the heading runs from 1.1 to 1.4, then the particles start. The share
  /// description follows from 1.7 to 2.3, the share button from 2.3 to 2.6 and the close button
  /// from 2.6 to 2.9, after which closing is enabled.
  /// </summary>
  private void startAnimation()
  {
    float initalAnimDelay = 0.5f;
    Ease tweenEase = Ease.OutExpo;
    //set welcome message visible
    m_newWorldWelcomeText.DOFade(1, 0.6f).SetDelay(initalAnimDelay);

    //popup heading ribbon
    initalAnimDelay += 0.3f;

    // Used both as the duration and as the step to the next delay, so the heading begins exactly
    // when the ribbon ends.
    float ribbonAnimDelay = 0.3f;

    m_BaseRibbonObj.transform.DOScale(Vector3.one, ribbonAnimDelay).SetEase(tweenEase).SetDelay(initalAnimDelay);
    m_BaseRibbonObj.DOFade(1, ribbonAnimDelay).SetEase(tweenEase).SetDelay(initalAnimDelay);

    //popup main heading
    initalAnimDelay += ribbonAnimDelay;
    m_newWorldUnlockedText.transform.DOScale(Vector3.one, ribbonAnimDelay).SetEase(tweenEase).SetDelay(initalAnimDelay);
    // The particles start only when the heading fade completes.
    m_newWorldUnlockedText.DOFade(1, ribbonAnimDelay).SetEase(tweenEase).SetDelay(initalAnimDelay).OnComplete(startParticals);

    initalAnimDelay += 0.6f;
    
    //remaining Ui Items
    m_shareDescriptionText.DOFade(1, 0.6f).SetDelay(initalAnimDelay);

    initalAnimDelay += 0.6f;
    m_shareButton.transform.DOScale(Vector3.one, 0.3f).SetEase(tweenEase).SetDelay(initalAnimDelay);

    initalAnimDelay += 0.3f;
    // Closing is allowed only after this last tween, so an early tap or back press cannot close
    // the screen mid-sequence.
    m_CloseButton.transform.DOScale(Vector3.one, 0.3f).SetEase(tweenEase).SetDelay(initalAnimDelay).OnComplete(CloseActive);
  }

  void startParticals()
  {
    m_ParticalObjLeft.SetActive(true);
    m_ParticalObjRight.SetActive(true);
  }

  void CloseActive()
  {
    isCloseButtonActive = true;
  }

  /// <summary>
  /// Also reached from the back button and from a successful share. The screen is marked closed
  /// before anything is destroyed, so late asset callbacks skip SetUpKitchen.
  /// </summary>
  public void OnPressedCloseButton()
  {
    if (isCloseButtonActive)
    {
      isCloseButtonActive = false;
      m_isClosed = true;

      Destroy(m_ParticalObjLeft);
      Destroy(m_ParticalObjRight);
      Destroy(envtPrefabObj);
      envtPrefabObj = null;

      // Stops any scale tweens still queued on these transforms.
      m_newWorldUnlockedText.transform.DOKill();
      m_newWorldWelcomeText.transform.DOKill();
      m_shareDescriptionText.transform.DOKill();

      m_shareButton.transform.DOKill();
      m_CloseButton.transform.DOKill();

      // A close that follows a successful share was already logged as a share, so the close event
      // is logged only in the other case.
      if (!isShareClicked)
      {
        RYAnalyticsEventManager.SharedInstance().NewWorldClosePress(analyticsCityName);
      }

      // Leaves for the level map, passing this screen's state and an OK status.
      RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.LevelMap, new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eOk, null));
    }
  }

  /// <summary>
  /// Resets the state for each showing: localized labels, the share label ("share" when logged in,
  /// "connect" otherwise), share button visibility from config, the spinner off, and the gift
  /// animation only when a share reward is possible.
  /// </summary>
  void InitializeScreen()
  {
    m_newWorldUnlockedText.text = RYLocalizationManager.SharedInstance().getLocalizedString("new_world_unlocked");
    m_shareDescriptionText.text = RYLocalizationManager.SharedInstance().getLocalizedString("new_world_share_desc");

    isShareClicked = false;
    if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN)
    {
      m_shareText.text = RYLocalizationManager.SharedInstance().getLocalizedString("share");
    }
    else
    {
      m_shareText.text = RYLocalizationManager.SharedInstance().getLocalizedString("connect");
    }

    if (RYConfigManager.SharedInstance().IsSharingEnabled())
    {
      m_shareButton.SetActive(true);
    }
    else
    {
      m_shareButton.SetActive(false);
    }

    EnableShareLoading(false);

    this.m_spineUIShare.gameObject.SetActive(false);
    if (RYUtilities.CanFBReward()){
      this.m_spineUIShare.gameObject.SetActive(true);
      this.m_spineUIShare.AssignSocialGiftUIProperties();
      this.m_spineUIShare.PlayJumpAnimation(null);
    }
    // The ribbon starts invisible so startAnimation can fade it in.
    m_BaseRibbonObj.alpha = 0;
  }

  /// <summary>
  /// After the login popup closes, a value of 1 under fbLoginClose means login succeeded, so the
  /// label switches from connect to share.
  /// </summary>
  public override void OnPopUpClosed(UserInterfaceCommunicationData inData)
  {
    base.OnPopUpClosed(inData);

    if (inData != null && inData.mOtherData != null)
    {
      // mOtherData is expected to be a Dictionary<string, object>; Convert.ToInt32 accepts the
      // boxed value whether it is an int, a long or a numeric string.
      Dictionary<string, object> lUiPipelineData = inData.mOtherData as Dictionary<string, object>;

      if (lUiPipelineData.ContainsKey("fbLoginClose"))
      {
        int loginOrDismiss = Convert.ToInt32(lUiPipelineData["fbLoginClose"]);

        if (loginOrDismiss == 1) //login success
        {
          m_shareText.text = RYLocalizationManager.SharedInstance().getLocalizedString("share");
        }
      }
    }
  }

    public override void OnBackButtonClick()
    {
        OnPressedCloseButton();
    }

  /// <summary>
  /// Starts the spinner, then uses the first available method: feed share, then Open Graph story,
  /// then link with image. All three callbacks stop the spinner. On success they hide the share
  /// button, show the success dialog, close the screen and log the share; on failure they show the
  /// failure dialog.
  /// </summary>
  public void OnClickShare()
  {
    if (!m_isLoadingEnabled)
    {
      EnableShareLoading(true);
      // The share image is chosen by analyticsCityName, so for example barcelona selects
      // barcelona.png.
      string lUrl = string.Format("https://www.garvitra.in/rustleup/images/fbimages/worlds/{0}.png", analyticsCityName);

      if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN)
      {
        m_shareText.text = RYLocalizationManager.SharedInstance().getLocalizedString("share");

        string titleDisplayText = RYLocalizationManager.SharedInstance().getLocalizedString("share_world_title");
        string captionDisplayText = RYLocalizationManager.SharedInstance().getLocalizedString("share_world_desc");

        if (RYUtilities.CanUseFBFeedShare())
        {
          // use feed share
          RYFacebookManager.SharedInstance().FeedShare("https://play.google.com/store/apps/details?id=com.ZaldaLia.fantasticchefs", titleDisplayText, string.Empty, captionDisplayText, lUrl,
              (bool responce) =>
              {
                EnableShareLoading(false);
                if (responce)
                {
                  // hide fb share options
                  m_shareButton.SetActive(false);
                  // Set before closing so that OnPressedCloseButton skips the close event.
                  isShareClicked = true;
                  displayShareSucessDialogue();
                  OnPressedCloseButton();
                  // The event name is concatenated without a space, for example New World
                  // Sharebarcelona.
                  RYAnalyticsEventManager.SharedInstance().FacebookShare("New World Share"+analyticsCityName);
                }
                else
                {
                  displayShareFailureDialogue();
                }
              }
            );
        }
        else if (RYUtilities.CanUseFBOpenGraphStory())
        {
          RYFacebookManager.SharedInstance().FacebookShareOpenGraphStory(lUrl,
              (bool responce) =>
              {
                EnableShareLoading(false);

                if (responce)
                {
                  // hide fb share options
                  m_shareButton.SetActive(false);
                  isShareClicked = true;
                  displayShareSucessDialogue();
                  OnPressedCloseButton();
                  RYAnalyticsEventManager.SharedInstance().FacebookShare("New World Share"+analyticsCityName);
                }
                else
                {
                  displayShareFailureDialogue();
                }
              }, titleDisplayText, captionDisplayText,FbShareOpenGraphType.eAchievement
          );
        }
        else
        {
          RYFacebookManager.SharedInstance().ShareLinkWithImage(lUrl,
              (bool responce) =>
              {
                EnableShareLoading(false);
                if (responce)
                {
                  // hide fb share options
                  m_shareButton.SetActive(false);
                  isShareClicked = true;
                  displayShareSucessDialogue();
                  OnPressedCloseButton();
                  RYAnalyticsEventManager.SharedInstance().FacebookShare("New World Share"+analyticsCityName);
                }
                else
                {
                  displayShareFailureDialogue();
                }
              }, titleDisplayText, captionDisplayText
          );
        }
      }
      else  // user not logged in
      {
        // Not logged in: the spinner stops at once and the login screen opens instead;
        // OnPopUpClosed updates the label afterwards.
        EnableShareLoading(false);
        //Feature.eLevelMap from UIPipeline is passed to load fbloginscreen.cs after which it navigates to LevelMap state of UI Pipeline
        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.FBLoginLevelMap, 1);
      }
    }
  }

  /// <summary>
  /// Reward fields are added only when config gives a positive reward and a reward is currently
  /// allowed. For example, a reward of 0 still shows the dialog, but with no gold bars.
  /// </summary>
  void displayShareSucessDialogue()
  {
    Dictionary<string, object> shareSucessInput = new Dictionary<string, object>();
    int socialGifReward = RYConfigManager.SharedInstance().GetFbShareReward();

    shareSucessInput["alert_type"] = SimpleAlertTypes.eCommonSlideInPanel;
    shareSucessInput["title"] = "success";
    shareSucessInput["desc"] = "world_share_success_desc";
    shareSucessInput["bob_animation_name"] = "encouraging";

    if (socialGifReward > 0 && RYUtilities.CanFBReward())
    {
      shareSucessInput["should_reward"] = 1;
      shareSucessInput["reward_type"] = RewardTypes.eGoldBars;
      shareSucessInput["reward_count"] = socialGifReward;
    }

    shareSucessInput["reward_reason"] = "New World Share";
    RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(shareSucessInput);
  }

  void displayShareFailureDialogue()
  {
    Dictionary<string, object> infoDic = new Dictionary<string, object>();

    infoDic["alert_type"] = SimpleAlertTypes.eCommonSlideInPanel;
    infoDic["title"] = "failed";
    infoDic["desc"] = "share_failed_desc";
    infoDic["bob_animation_name"] = "sad";

    RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(infoDic);
  }
    
    /// <summary>
    /// Does nothing unless both spinner objects are assigned; otherwise m_isLoadingEnabled also
    /// stays unchanged. Killing the old tween first keeps rotations from stacking, and the new one
    /// turns -360 degrees relative per second and loops forever. Any exception is caught and
    /// ignored.
    /// </summary>
    private void EnableShareLoading(bool enable)
    {
        try
        {
            if (m_shareButtonLoading != null && m_shareButtonContents != null)
            {
                m_isLoadingEnabled = enable;
                m_shareButtonLoading.SetActive(enable);
                m_shareButtonContents.SetActive(!enable);

                m_shareButtonLoading.transform.DOKill();
                if (enable)
                {
                    m_shareButtonLoading.transform.DORotate(new Vector3(0, 0, -1 * 360), 1, RotateMode.Fast).SetRelative().SetLoops(-1);
                }
            }
        }
        catch
        {

        }
    }
}
