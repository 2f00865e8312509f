using MiniJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using Almevia;
using UnityEngine.Networking;
using UnityEngine;
using SimpleDiskUtils;
using Stores;
using UnityEngine.SceneManagement;
using UnityEngine.UI;



/// <summary>
/// The Interface through which the Game fetches the data from server.
/// All the networking happens through this class only.
/// We return data in the form of Dictionary to the AppController
/// </summary>
public class RYServerInterface : MonoBehaviour, IDisposable
{
	#region Static Variables

	/// <summary>
	/// Static Reference of the Server Interface.
	/// </summary>
	private static RYServerInterface m_GlobalRef;

    private RYServerResponse m_failedServerResponse;

    private List<string> mMongoIssueOldServerVersions = new List<string> { "1.0",
        "1.1",
        "1.2",
        "1.3",
        "1.4",
        "1.5",
        "1.6",
        "1.7",
        "1.8",
        "1.9",
        "2.0",
        "2.1",
        "2.2",
        "2.3",
        "2.4"};
    #endregion Static Variables

    #region Monobehaviour Methods

    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake ()   
	{
		m_GlobalRef = this;
        m_failedServerResponse = new RYServerResponse(eResponseStatus.Failure, null);
    }

    #endregion Monobehaviour Methods
 
    #region PublicMethods

    /// <summary>
    /// Gets a reference of the server interface
    /// </summary>
    /// <returns>reference of the server interface.</returns>
    public static RYServerInterface SharedInstance ()
	{
		if (m_GlobalRef == null)
		{
			GameObject utilityManager = RYUtilityManagerController.GetController();
			GameObject serverManager = new GameObject ("RYServerManager");
            serverManager.transform.SetParent(utilityManager.transform);
			m_GlobalRef = serverManager.AddComponent <RYServerInterface>();
            bool checkNetworkConnection = RYConfigManager.SharedInstance().checkForOnlineSupport();
            if (checkNetworkConnection)
            {
                m_GlobalRef.CancelInvoke("CheckRepetiveNetwork");
                m_GlobalRef.InvokeRepeating("CheckRepetiveNetwork", 0, 30);
            }
            
        }
		return m_GlobalRef;
	}

    public void CheckRepetiveNetwork()
    {
        bool checkNetworkConnection = RYConfigManager.SharedInstance().checkForOnlineSupport();
        if (checkNetworkConnection)
        {
            StartCoroutine (CheckConnection());
        }
        else
        {
            m_GlobalRef.CancelInvoke("CheckRepetiveNetwork");
        }
    }

    public void CheckRepetiveNetworkRepete(bool isForceCheck=false)
    {
        bool checkNetworkConnection = RYConfigManager.SharedInstance().checkForOnlineSupport();
        if (checkNetworkConnection == true || isForceCheck == true)
        {
            StartCoroutine(CheckConnection());
        }
        else
        {
            m_GlobalRef.CancelInvoke("CheckRepetiveNetwork");
        }
    }
    /// <summary>
    /// For checking the Internet Connection
    /// </summary>
    /// <param name="inCall"> The Action that will be called on result of checking the network</param>
    /// <returns> if user is online</returns>
    public IEnumerator CheckForInternet(Action<bool> inCall)
    {
        WaitForSeconds wait = new WaitForSeconds(0.1f);
        bool internetPossiblyAvailable = false;
        switch (Application.internetReachability)
        {
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                {
                    internetPossiblyAvailable = true;
                    break;
                }
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                {
                    internetPossiblyAvailable = true;
                    break;
                }
            default:
                {
                    internetPossiblyAvailable = false;
                    break;
                }
        }

        if (internetPossiblyAvailable)
        {
            // Check with Google ping
            Ping pingServer = new Ping(Environment.GetEnvironmentVariable("GAME_NETWORK_CHECK"));
            float startTime = Time.time;
            while (!pingServer.isDone && Time.time < startTime + 5)
            {
                yield return wait;
            }
            // If ping successful, server responsive
            if (pingServer.isDone)
            {
                if (inCall != null)
                {
                    inCall(true);
                }
                pingServer.DestroyPing();
            }
            else
            {
                //Ping not working
                // check with Google URL
                WWW testURLFetch = new WWW("http://" + Environment.GetEnvironmentVariable("GAME_NETWORK_CHECK"));
                if (testURLFetch.error == null)
                {
                    //server able to reach Google URL
                    // Server is responsive
                    if (inCall != null)
                    {
                        inCall(true);
                    }
                }
                else
                {
                    //server response not good.
                    if (inCall != null)
                    {
                        inCall(false);
                    }
                }
                testURLFetch.Dispose();
                pingServer.DestroyPing();
            }
        }
        else
        {
            if (inCall != null)
            {
                inCall(false);
            }
        }
    }

    void checkInternetWithUrl1()
    {
        WWW testURLFetch = new WWW("http://" + Environment.GetEnvironmentVariable("GAME_NETWORK_CHECK"));
        if (testURLFetch.error == null)
        {
            //server able to reach Google URL
            // Server is responsive
            RYServerInterface.SharedInstance().getCurrentTimeFromServer((RYServerResponse obj) =>
            {
                if (obj.m_status == eResponseStatus.Success)
                {
                    // if a net error alert is there hide it.
                    if (RYUserInterfaceManager.SharedInstance() != null && RYUserInterfaceManager.SharedInstance().mSimpleDialogue.gameObject.activeSelf)
                    {
                        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.CloseSimpleDailogue(SimpleAlertTypes.eNoNetwork);
                    }
                    RYUtilityManagerController.GetController().GetComponent<RYUtilityManagerController>().UpdateSeverTimeFromNetworkCheck(obj);

                }
                else
                {
                    //server response not good.
                    displayNoNetworkDialogue();
                }
            });
        }
        else
        {
            //server response not good.
            displayNoNetworkDialogue();
        }
        testURLFetch.Dispose();
    }

    public void dumpUserPlayDataToServer(Dictionary<string, object> data, Action<RYServerResponse> callback)
    {
        Dictionary<string, object> messageData = new Dictionary<string, object>();
        messageData.Add("play_data", data);
        RequestServer(eRequestMessageType.dumpUserPlayData, messageData, callback);
    }

    IEnumerator CheckConnection()
    {
        WaitForSeconds wait = new WaitForSeconds(0.1f);
        bool internetPossiblyAvailable = false;
        switch (Application.internetReachability)
        {
            case NetworkReachability.ReachableViaLocalAreaNetwork:
            {
                internetPossiblyAvailable = true;
                break;
            }
            case NetworkReachability.ReachableViaCarrierDataNetwork:
            {
                internetPossiblyAvailable = true;
                break;
            }
            default:
            {
                internetPossiblyAvailable = false;
                break;
            }
        }
        if(internetPossiblyAvailable)
        {
            // Check with Google ping
            Ping pingServer = new Ping(Environment.GetEnvironmentVariable("GAME_NETWORK_CHECK"));
            float startTime = Time.time;
            while (!pingServer.isDone && Time.time < startTime + 5)
            {
                yield return wait;
            }
            // If ping successful, server responsive
            if (pingServer.isDone)
            {
                RYServerInterface.SharedInstance().getCurrentTimeFromServer((RYServerResponse obj) =>
                {
                    if (obj.m_status == eResponseStatus.Success)
                    {
                        // if a net error alert is there hide it.
                        if (RYUserInterfaceManager.SharedInstance() != null && RYUserInterfaceManager.SharedInstance().mSimpleDialogue.gameObject.activeSelf)
                        {
                            RYUserInterfaceManager.SharedInstance().mSimpleDialogue.CloseSimpleDailogue(SimpleAlertTypes.eNoNetwork);
                        }
                        RYUtilityManagerController.GetController().GetComponent<RYUtilityManagerController>().UpdateSeverTimeFromNetworkCheck(obj);
                        RYAnalyticsEventManager.SharedInstance().SetAttributionDataWhenOnline();
                    }
                    else
                    {
                        //server response not good.
                        displayNoNetworkDialogue();
                    }
                });
                pingServer.DestroyPing();
            }
            else
            {
                //Ping not working
                // check with Google URL
                pingServer.DestroyPing();
                checkInternetWithUrl();
            }
        }
        else
        {
            //server response not good.
            displayNoNetworkDialogue();
        }
    }

    void checkInternetWithUrl()
    {
        WWW testURLFetch = new WWW("http://" + Environment.GetEnvironmentVariable("GAME_NETWORK_CHECK"));
        if (testURLFetch.error == null)
        {
            //server able to reach Google URL
            // Server is responsive
            RYServerInterface.SharedInstance().getCurrentTimeFromServer((RYServerResponse obj) =>
            {
                if (obj.m_status == eResponseStatus.Success)
                {
                    // if a net error alert is there hide it.
                    if(RYUserInterfaceManager.SharedInstance () != null && RYUserInterfaceManager.SharedInstance ().mSimpleDialogue.gameObject.activeSelf)
                    {
                        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.CloseSimpleDailogue(SimpleAlertTypes.eNoNetwork);
                    }
                    RYUtilityManagerController.GetController().GetComponent<RYUtilityManagerController>().UpdateSeverTimeFromNetworkCheck (obj);
                }
                else
                {
                    //server response not good.
                    displayNoNetworkDialogue();
                }
            });
        }
        else
        {
            //server response not good.
            displayNoNetworkDialogue();
        }
        testURLFetch.Dispose();
    }

    void displayNoNetworkDialogue()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data["alert_type"] = SimpleAlertTypes.eNoNetwork;
        data["title"] = "no_network_title";
        data["desc"] = "no_network_desc";
        if (RYUserInterfaceManager.SharedInstance() != null)
        {
            RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(data);
        }
    }
    #region Networking

    /// <summary>
    /// The Post method for requesting the server
    /// </summary>
    /// <param name="inMsgType">The Type of message to be sent to Server</param>
    /// <param name="inMsgData">The Dictionary of data containing as key What to request for and as Value how much to request for</param>
    /// <param name="inCompletionHandler">The block handler which will return the response of the message send to server</param>
    private void RequestServer(eRequestMessageType inMsgType, Dictionary<string, object> inMsgData, Action<RYServerResponse> inCompletionHandler)
    {
        // The Form Data which will hold the Request which is posted on Post call
        WWWForm formdata = new WWWForm();

        // Adding Message Type to the form data 
        formdata.AddField("message_type", (int)inMsgType);

        // Creating a dummy dictionary to hold the combined data
        Dictionary<string, object> formdataDict = new Dictionary<string, object>();

        // Adding Common data to the Dictionary
        formdataDict.Add("common", GetServerCommonData(inMsgType));

        // In Cases like Archives Setting, there will be no Message Data. So lets make an Empty Dictionary then
        if (inMsgData == null)
        {
            inMsgData = new Dictionary<string, object>();
        }

        if (inMsgData != null || inMsgData.Count > 0)
        {
            // Adding MessageData to the Dictionary
            if (inMsgData != null)
            {
                formdataDict.Add("message_data", inMsgData);
            }

            // Converting the combined dictionary to a JSON String
            string jsonDataString = Json.Serialize(formdataDict).ToString();
            RYUtilities.LogText("Data dict: " + jsonDataString);
            // Adding the Data to form data
            formdata.AddField("data", jsonDataString);
        }

        // Let's Call the Server Now
        StartCoroutine(RequestServer(formdata, inCompletionHandler, inMsgType));
    }

    /// <summary>
    /// Get the server common data which is needed everywhere and keep it into dictionary format
    /// </summary>
    /// <param name="inType"> The client request type its needed for error analysis case</param>
    /// <returns></returns>
    Dictionary<string, object> GetServerCommonData(eRequestMessageType inType)
	{
		Dictionary<string, object> commonData = new Dictionary<string, object> ();
        string mPlatform = Application.platform.ToString();
        StoreIDs nStoreID = StoreIDs.AppleStore;
#if UNITY_ANDROID
        nStoreID = StoreIDs.PlayStore;
#endif

        commonData.Add ("unique_id", RYUtilities.GetDeviceIdentifier ());
		commonData.Add ("version", "6.1");
		commonData.Add ("store_version", "1.2");
        commonData.Add ("app_id", "com.ZaldaLia.fantasticchefs");
        if(inType != eRequestMessageType.ErrorAnalysis)
        {
            commonData.Add("level_num", RYUserConfigManager.SharedInstance().LevelProgress.Count);
        }
        else
        {
            int maxlevelNum = PlayerPrefs.GetInt("current_level", 0);
            commonData.Add("level_num", maxlevelNum);
        }
        
        string ddnaID = RYdeltaDNAManager.SharedInstance().GetDDNAUserID();
        if(ddnaID != string.Empty)
        {
            commonData.Add("ddna_id", ddnaID);
        }
        if (PlayerPrefs.HasKey("country_code_for_common_data"))
        {
            commonData.Add("cn", PlayerPrefs.GetString("country_code_for_common_data"));
        }

        String mDeviceName = SystemInfo.deviceName;
        if (string.IsNullOrEmpty(mDeviceName))
        {
            mDeviceName = SystemInfo.deviceModel;
        }

        commonData.Add("store_id", (int)nStoreID);
        commonData.Add("platform", mPlatform);
        commonData.Add("system_version", SystemInfo.operatingSystem);
        commonData.Add("device_model", SystemInfo.deviceModel);
        commonData.Add("device_name", mDeviceName);
        commonData.Add("lan", RYUtilities.getFileNameForLanguage(RYUtilities.GetUserLanguage()));

        string mPlayerId = RYGameCenterManager.SharedInstance().GetGameCenterId();
        if (RYGameCenterManager.SharedInstance().IsGameCenterLoggedIn() && mPlayerId != null)
        {
            commonData.Add("gpgs_id", mPlayerId);
        }

        if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN && RYFacebookManager.SharedInstance().CurrentUser != null)
        {
            commonData.Add("fbid", RYFacebookManager.SharedInstance().CurrentUser.mFbID);

            string gender = RYFacebookManager.SharedInstance().CurrentUser.mGender;
            gender = string.IsNullOrEmpty(gender) ? null : gender.ToLower();
            if (gender != null)
            {
                FbGenderType mGenderType = FbGenderType.eMale;
                if (gender.Equals("male"))
                {
                    mGenderType = FbGenderType.eMale;
                }
                else if (gender.Equals("female"))
                {
                    mGenderType = FbGenderType.eFemale;
                }
                commonData.Add("gender", (int)mGenderType);
            }

            commonData.Add("name", RYFacebookManager.SharedInstance().CurrentUser.mFirstName);

        }

       commonData.Add("android_advid", RYUtilities.GetAdvertisementID());
        return commonData;
    }

    /// <summary>
    /// Coroutine to request data to server
    /// </summary>
    /// <param name="formdata">The form data to be posted to the Server</param>
    /// <param name="completionHandler">The block handler which will return the response of the message send to server</param>
    /// <param name="inMsgType">The Type of message to be sent to Server</param>
    /// <returns></returns>
    IEnumerator RequestServer(WWWForm formdata, Action<RYServerResponse> completionHandler, eRequestMessageType inMsgType)
    {
        WaitForSeconds wait = new WaitForSeconds(0.1f);
        UnityWebRequest httpRequest = UnityWebRequest.Post(Environment.GetEnvironmentVariable("GAME_SERVER_URL"), formdata);
        RYUtilities.LogText(string.Format("Url requested is {0}?{1}", Environment.GetEnvironmentVariable("GAME_SERVER_URL"), WWW.UnEscapeURL(RYUtilities.GetUTF8EncodedString(formdata.data))));
        bool timeOut = false;

        httpRequest.disposeUploadHandlerOnDispose = true;
        httpRequest.disposeDownloadHandlerOnDispose = true;
        httpRequest.SendWebRequest();

        // Monitor timeout, as www does not provide a timeout mechanism
        float startTime = Time.time;
        while (!httpRequest.isDone && Time.time < startTime + 20)
        {
            yield return wait;
        }

        if (httpRequest.isDone)
        {
            timeOut = false;
        }
        else
        {
            timeOut = true;
        }

        RYServerResponse response = new RYServerResponse(eResponseStatus.FailedToConnect, null);

        if (timeOut)
        {
            response.m_status = eResponseStatus.FailedToConnect;
            response.m_data = "ServerRequest: Time out";
            httpRequest.Dispose();
        }
        else if (!string.IsNullOrEmpty(httpRequest.error))
        {
            //Error case
            RYUtilities.LogText ("Error: " + httpRequest.error);
            response.m_status = eResponseStatus.FailedToConnect;
            response.m_data = "ServerRequest: Failed to connect server";
        }
        else
        {
            string responseData = httpRequest.downloadHandler.text;

            if (!string.IsNullOrEmpty(responseData))
            {
                string processedData = null;
                bool mIsCompression = false;
                if (mIsCompression)
                {
                    string base64String = ConvertToBase64(responseData);
                    RYUtilities.LogText("Compressed data is :" + responseData);
                    RYUtilities.LogText("Base 64 data is :" + base64String);
                    processedData = RYGZip.DecompressBase64(base64String);

                }
                else
                {
                    processedData = responseData;
                }
                RYUtilities.LogText("Response is " + processedData);
                if (processedData != null)
                {
                    var outerDict = Json.Deserialize(processedData) as Dictionary<string, object>;
                    Dictionary<string, object> r_message_data = null;
                    try
                    {
                        r_message_data = outerDict["message_data"] as Dictionary<string, object>;
                        if (r_message_data.ContainsKey("data"))
                        {
                            response.m_data = r_message_data["data"] as Dictionary<string, object>;
                        }

                        if (r_message_data.ContainsKey("status"))
                        {
                            response.m_status = (eResponseStatus)(Convert.ToInt32(r_message_data["status"]));
                        }
                    }
                    catch
                    {
                        response.m_data = null;
                        response.m_status = eResponseStatus.FailedToConnect;
                    }
                }
            }
            else
            {
                response = new RYServerResponse(eResponseStatus.FailedToConnect, null);
                response.m_status = eResponseStatus.FailedToConnect;
                response.m_data = "ServerRequest: Time out";
            }
        }
        if (completionHandler != null)
        {
            completionHandler(response);
        }
        if (httpRequest != null)
        {
            httpRequest.Dispose();
            httpRequest = null;
        }
    }

    public void Dispose()
    {
        
    }


	string ConvertToBase64(string utfString)
	{
		byte[] _inpBytes = System.Text.Encoding.UTF8.GetBytes(utfString);
		// Convert and display Base64 version of data
		string resultBase64String = System.Convert.ToBase64String(_inpBytes);
		return resultBase64String;
	}
	
	string ConvertFromBase64(string base64String)
	{
		byte[] convertedBytes = System.Convert.FromBase64String(base64String);
		string normalString = System.Text.Encoding.UTF8.GetString(convertedBytes, 0, convertedBytes.Length);
		return normalString;
	}
    #endregion Networking

    public void getCurrentTimeFromServer(Action<RYServerResponse> inCompletionHandler)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("need_fingerprint", 1);
        RequestServer(eRequestMessageType.ServerTime, data, inCompletionHandler);
    }

    #region Landing
    public void GetAnnoucementsLikes(Action<RYServerResponse> inCompletionHandler)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        
        int ABTestValue = RYUserConfigManager.SharedInstance().GetABTestingConfig();
        data.Add("abtest_config", ABTestValue);
        RequestServer(eRequestMessageType.LikesCount, data, inCompletionHandler);
    }

    public void GetAllAnnoucements(Action<RYServerResponse> inCompletionHandler)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        
        int ABTestValue = RYUserConfigManager.SharedInstance().GetABTestingConfig();
        data.Add("abtest_config", ABTestValue);
        RequestServer(eRequestMessageType.GetAnnouncements, data, inCompletionHandler);
    }

    public void CheckForDeepLinkOffer(int inId,Action<RYServerResponse> inCompletionHandler)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();

        data.Add("status", 0);
        data.Add("id", inId);
        RequestServer(eRequestMessageType.DeepLinkOffer, data, inCompletionHandler);
    }

    public void RedeemDeepLinkOffer(int inId,Action<RYServerResponse> inCompletionHandler)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();

        data.Add("status", 1);
        data.Add("id", inId);
        RequestServer(eRequestMessageType.DeepLinkOffer, data, inCompletionHandler);
    }

    public void LikedOnAnnoucementsId(List<UInt16> ids, Action<RYServerResponse> inCompletionHandler)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        int ABTestValue = RYUserConfigManager.SharedInstance().GetABTestingConfig();
        data.Add("abtest_config", ABTestValue);
        data.Add("liked_on", ids);
        RequestServer(eRequestMessageType.LikedOnPost, data, inCompletionHandler);
    }

    public void GetConfigFingerPrint(Action<RYServerResponse> inCompletionHandler)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("need_fingerprint", 1);
        int ABTestValue = RYUserConfigManager.SharedInstance().GetABTestingConfig();
        if (ABTestValue != -1)
        {
            data.Add("abtest_config", ABTestValue);
        }
        RequestServer(eRequestMessageType.GameConfig, data, inCompletionHandler);
    }

    public void FetchUpdateConfigs(List<object> inConfigList,Action<RYServerResponse> inCallback)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("required_configs", inConfigList);
        int ABTestValue = RYUserConfigManager.SharedInstance().GetABTestingConfig();
        if (ABTestValue != -1)
        {
            data.Add("abtest_config", ABTestValue);
        }
        RequestServer(eRequestMessageType.GameConfig, data, inCallback);
    }
    #endregion

    #region Facbook Free Offer
    public void RedeemFreeOffer(int offerId, Action<RYServerResponse> callback)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data["offer_id"] = offerId;
        RequestServer(eRequestMessageType.RedeemFreeOffer, data, callback);
    }
    #endregion

    #region Push Notification

    /// <summary>
    /// Sends the Apple Push Notification Services Device Token to our server.
    /// </summary>
    /// <returns>The APNS device token.</returns>
    public void APNSDeviceToken(string deviceToken, Action<RYServerResponse> callback)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("push_devicetoken", deviceToken);
        RequestServer(eRequestMessageType.PushNotification, data, callback);
    }

    #endregion Push Notification
    #region Progress

    public void SaveProgressToServer(Action<RYServerResponse> inCompletionHandler)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        bool canSaveProgress = RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN && RYFacebookManager.SharedInstance().CurrentUser != null;
        bool canSaveProgress1 = (canSaveProgress) || (RYGameCenterManager.SharedInstance().IsGameCenterLoggedIn() && RYGameCenterManager.SharedInstance().GetGameCenterId() != null);
        if (canSaveProgress1)
        {
            if (canSaveProgress)
            {
                //Setting up Fb logged in details
                data.Add("fbid", RYFacebookManager.SharedInstance().CurrentUser.mFbID);
                data.Add("name", RYFacebookManager.SharedInstance().CurrentUser.mFirstName);
            }

            string mPlayerId = RYGameCenterManager.SharedInstance().GetGameCenterId();
            if (RYGameCenterManager.SharedInstance().IsGameCenterLoggedIn() && mPlayerId != null)
            {
                data.Add("gpgs_id", mPlayerId);
            }

            // Progress data
            string processedProgress = null;
            string processedLevelProgress = null;
            string processedCrucialProgress = null;
            string processedAchievementProgress = null;
            string progressData = Json.Serialize(RYUserConfigManager.SharedInstance().UserProgress).ToString();
			byte[] bytes = RYUtilities.GetUTF8EncodedBytes(RYGZip.Compress(progressData));
			processedProgress = ConvertToBase64(RYUtilities.GetUTF8EncodedString(bytes));
            
            string progressData1 = Json.Serialize(RYUserConfigManager.SharedInstance().LevelProgress).ToString();
            byte[] bytes1 = RYUtilities.GetUTF8EncodedBytes(RYGZip.Compress(progressData1));
            processedLevelProgress = ConvertToBase64(RYUtilities.GetUTF8EncodedString(bytes1));

            string progressData2 = Json.Serialize(RYUserConfigManager.SharedInstance().CrucialUserProgress).ToString();
            byte[] bytes2 = RYUtilities.GetUTF8EncodedBytes(RYGZip.Compress(progressData2));
            processedCrucialProgress = ConvertToBase64(RYUtilities.GetUTF8EncodedString(bytes2));

            string progressData3 = Json.Serialize(RYUserConfigManager.SharedInstance().AchievementProgress).ToString();
            byte[] bytes3 = RYUtilities.GetUTF8EncodedBytes(RYGZip.Compress(progressData3));
            processedAchievementProgress = ConvertToBase64(RYUtilities.GetUTF8EncodedString(bytes3));

            Dictionary<string, object> quickData = new Dictionary<string, object>();
            quickData["gold"] = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars);
            quickData["star"] = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars);
            quickData["level"] = RYUserConfigManager.SharedInstance().LevelProgress.Count;
            string quickData_str = Json.Serialize(quickData).ToString();

            Dictionary<string, object> progressInnerData = new Dictionary<string, object>();
     
            if (processedProgress != null)
            {
                progressInnerData["user_data"] = processedProgress;
                progressInnerData["quick_data"] = quickData_str;
            }

            if (processedLevelProgress != null)
            {
                progressInnerData["level_data"] = processedLevelProgress;
            }

            if (processedCrucialProgress != null)
            {
                progressInnerData["crucial_user_progress"] = processedCrucialProgress;
            }

            if (processedAchievementProgress != null)
            {
                progressInnerData["achievement_progress"] = processedAchievementProgress;
            }

            if (progressInnerData != null && progressInnerData.Count > 0)
            {
                data.Add("profile_data", progressInnerData);
                RequestServer(eRequestMessageType.SetProgress, data, inCompletionHandler);
            }
        }
        else
        {
            RYFacebookManager.SharedInstance().GetDetailsForGameroom();
            inCompletionHandler(m_failedServerResponse);
        }
    }

    /// <summary>
    /// Will be called when restoring the progress and coins.
    /// On success, the saved progress and coins will be restored.
    /// </summary>
    /// <param name="inCompletionHandler">In completion handler.</param>
    public void GetProgressFromServer(Action<RYServerResponse> inCompletionHandler)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        bool canSaveProgress = RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN && RYFacebookManager.SharedInstance().CurrentUser != null;
        bool canSaveProgress1 = (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN && RYFacebookManager.SharedInstance().CurrentUser != null) ||
                (RYGameCenterManager.SharedInstance().IsGameCenterLoggedIn() && RYGameCenterManager.SharedInstance().GetGameCenterId() != null);
        if (canSaveProgress1)
        {
            string mPlayerId = RYGameCenterManager.SharedInstance().GetGameCenterId();
            if (RYGameCenterManager.SharedInstance().IsGameCenterLoggedIn() && mPlayerId != null)
            {
                data.Add("gpgs_id", mPlayerId);
            }
            if (canSaveProgress)
            {
                //Setting up Fb logged in details
                data.Add("fbid", RYFacebookManager.SharedInstance().CurrentUser.mFbID);
            }

            RequestServer(eRequestMessageType.GetProgress, data, inCompletionHandler);
        }
        else
        {
            RYFacebookManager.SharedInstance().GetDetailsForGameroom();
            inCompletionHandler(m_failedServerResponse);
        }
    }

    /// <summary>
    /// Will be called for checking the server which game is the farthest.
    /// </summary>
    public void CheckBestGame(Action<RYServerResponse> inCompletionHandler)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();

        bool canCheckBestGame = RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN && RYFacebookManager.SharedInstance().CurrentUser != null;
        bool canCheckBestGame1 = (canCheckBestGame) ||
                (RYGameCenterManager.SharedInstance().IsGameCenterLoggedIn() && RYGameCenterManager.SharedInstance().GetGameCenterId() != null);
        if (canCheckBestGame1)
        {
            if (canCheckBestGame)
            {
                //Setting up Fb logged in details
                data.Add("fbid", RYFacebookManager.SharedInstance().CurrentUser.mFbID);
            }

            string mPlayerId = RYGameCenterManager.SharedInstance().GetGameCenterId();
            if (RYGameCenterManager.SharedInstance().IsGameCenterLoggedIn() && mPlayerId != null)
            {
                data.Add("gpgs_id", mPlayerId);
            }
            data.Add("level", RYUserConfigManager.SharedInstance().LevelProgress.Count);

            RequestServer(eRequestMessageType.BestGame, data, inCompletionHandler);
        }
        else
        {
            RYFacebookManager.SharedInstance().GetDetailsForGameroom();
            inCompletionHandler(m_failedServerResponse);
        }
    }
    #endregion Progress

    #region Social Gift
    /// <summary>
    /// Requests the User's Social Gift from the List of User's FB Friends sent.
    /// </summary>
    /// <param name="inFriendInfoList">In friend info list</param>
    /// <param name="inCompletionHandler">In completion handler</param>
    public void RequestUserSocialGift(List<Dictionary<string, object>> inFriendInfoList, Action<RYServerResponse> inCompletionHandler)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        bool isFBLoggedIn = RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN;
        FacebookUserDetails mUser = RYFacebookManager.SharedInstance().CurrentUser;
        if (isFBLoggedIn && mUser != null && inFriendInfoList != null && inFriendInfoList.Count > 0)
        {
            data.Add("user_id", mUser.mFbID);
            data.Add("user_name", mUser.mFirstName);
            data.Add("friendinfo_list", inFriendInfoList);
            string gender = RYFacebookManager.SharedInstance().CurrentUser.mGender;
            gender = string.IsNullOrEmpty(gender) ? null : gender.ToLower();
            if (gender != null)
            {
                FbGenderType mGenderType = FbGenderType.eMale;
                if (gender.Equals("male"))
                {
                    mGenderType = FbGenderType.eMale;
                }
                else if (gender.Equals("female"))
                {
                    mGenderType = FbGenderType.eFemale;
                }

                data.Add("gender", (int)mGenderType);
            }

            RequestServer(eRequestMessageType.RequestGift, data, inCompletionHandler);
        }
        else
        {
            RYFacebookManager.SharedInstance().GetDetailsForGameroom();
            inCompletionHandler(m_failedServerResponse);
        }
    }
    /// <summary>
    /// Sends the User's Claimed Gifted Object Id to the Server.
    /// </summary>
    /// <param name="inObjectIdList">In object identifier list</param>
    /// <param name="inCompletionHandler">In completion handler</param>
    public void UpdateUserSocialGift(List<string> inObjectIdList, Action<RYServerResponse> inCompletionHandler)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        bool isFBLoggedIn = RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN;
        FacebookUserDetails mUser = RYFacebookManager.SharedInstance().CurrentUser;
        if (isFBLoggedIn && mUser != null && inObjectIdList != null && inObjectIdList.Count > 0)
        {
            data.Add("user_id", mUser.mFbID);
            data.Add("user_name", mUser.mFirstName);
            data.Add("obj_id_list", inObjectIdList);

            RequestServer(eRequestMessageType.UpdateGift, data, inCompletionHandler);
        }
        else
        {
            RYFacebookManager.SharedInstance().GetDetailsForGameroom();
            inCompletionHandler(m_failedServerResponse);
        }
    }

    /// <summary>
    /// Gets the User's Social Gifts and added to his existing gifts.
    /// </summary>
    /// <param name="inCompletionHandler">In completion handler</param>
    public void GetUserSocialGifts(Action<RYServerResponse> inCompletionHandler)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        bool isFBLoggedIn = RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN;
        FacebookUserDetails mUser = RYFacebookManager.SharedInstance().CurrentUser;
        if (isFBLoggedIn && mUser != null)
        {
            data.Add("user_id", mUser.mFbID);
            data.Add("user_name", mUser.mFirstName);

            RequestServer(eRequestMessageType.GetGifts, data, inCompletionHandler);
        }
        else
        {
            RYFacebookManager.SharedInstance().GetDetailsForGameroom();
            inCompletionHandler(m_failedServerResponse);
        }
    }

    #endregion  Social Gift
    #region Leaderboard
    public void SetUserLeaderboard(Dictionary<string, object> inScoreList, Action<RYServerResponse> inCompletionHandler)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        bool isFBLoggedIn = RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN;
        FacebookUserDetails mUser = RYFacebookManager.SharedInstance().CurrentUser;
        if (isFBLoggedIn && mUser != null && inScoreList != null && inScoreList.Count > 0)
        {
            data.Add("user_id", mUser.mFbID);
            data.Add("user_name", mUser.mFirstName);
            data.Add("score_list", inScoreList);
            RequestServer(eRequestMessageType.SetLeaderboard, data, inCompletionHandler);
        }
        else
        {
            RYFacebookManager.SharedInstance().GetDetailsForGameroom();
            inCompletionHandler(m_failedServerResponse);
        }
    }

    /// <summary>
    /// Gets the User's Friend Leader Board.It will be the list of Friends Sorted according
    /// to their Scores for same level as User is.
    /// </summary>
    /// <param name="inLevel">In level.</param>
    /// <param name="inCompletionHandler">In completion handler.</param>
    public void GetUserLeaderboard(int inLevel, List<string> inFriendList, Action<RYServerResponse> inCompletionHandler)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        bool isFBLoggedIn = RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN;
        FacebookUserDetails mUser = RYFacebookManager.SharedInstance().CurrentUser;
        if (isFBLoggedIn && mUser != null && inFriendList != null && inFriendList.Count > 0)
        {
            data.Add("user_id", mUser.mFbID);
            data.Add("friend_list", inFriendList);
            data.Add("level", inLevel);
            RequestServer(eRequestMessageType.GetLeaderboard, data, inCompletionHandler);
        }
        else
        {
            RYFacebookManager.SharedInstance().GetDetailsForGameroom();
            inCompletionHandler(m_failedServerResponse);
        }
    }

    #endregion Leaderboard
    #region DeltaDNA Attribution
    /// <summary>
    /// Sends an request to fetch attribution status.
    /// </summary>
    /// <param name="inCompletionHandler">In completion handler.</param>
    public void FetchAttributionStatus(Action<RYServerResponse> inCompletionHandler = null)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        string ddnaID = RYdeltaDNAManager.SharedInstance().GetDDNAUserID();
        if (!string.IsNullOrEmpty(ddnaID))
        {
            data["ddna_id"] = ddnaID;
            RequestServer(eRequestMessageType.FetchAttributionStatus, data, inCompletionHandler);
        }
    }
    #endregion DeltaDNA

    #region Error Analysis
    /// <summary>
    /// Send Error analysis data to server.
    /// </summary>
    /// <param name="inErrorCode">In error code.</param>
    /// <param name="message">In message.</param>
    /// <param name="inData">In data.</param>
    /// <param name="inCompletionHandler">In completion handler.</param>
    public void SendErrorCaseToServerForAnalysis(int inErrorCode, string message, Dictionary<string, object> inData = null, Action<RYServerResponse> inCompletionHandler = null)
    {
        if (PlayerPrefs.GetInt("gdpr_accepted") != 1)
        {
            // if user has not accepted the gdpr policy then we will return from the function
            return;
        }
        Dictionary<string, object> data = new Dictionary<string, object>();
        if (inData != null)
        {
            data = inData;
        }
        bool isFBLoggedIn = RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN;
        FacebookUserDetails mUser = RYFacebookManager.SharedInstance().CurrentUser;
        if (isFBLoggedIn && mUser != null)
        {
            data.Add("fbid", mUser.mFbID);
        }

        data.Add("free_space_in_memory", string.Format("{0} MB",
            DiskUtils.CheckAvailableSpace(false) + DiskUtils.CheckAvailableSpace(true)));
        int totalExternalMemory = DiskUtils.CheckTotalSpace(true);
        int totalInternalMemory = DiskUtils.CheckTotalSpace(false);

        data.Add("total_memory", string.Format("{0} MB", totalInternalMemory + totalExternalMemory));
        data.Add("total_internal_memory", string.Format("{0} MB", totalInternalMemory));
        data.Add("total_external_memory", string.Format("{0} MB", totalExternalMemory));

        data["error_code"] = inErrorCode;
        data["message"] = message;
        data["stack_trace"] = RYUtilities.GetStackTrace();

        RequestServer(eRequestMessageType.ErrorAnalysis, data, inCompletionHandler);
    }
    #endregion Error Analysis
    #region SpecialEvents
    public void SetSpecialEventUserLeaderboard(long inScore, string eventId, Action<RYServerResponse> inCompletionHandler)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        bool isFBLoggedIn = RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN;
        FacebookUserDetails mUser = RYFacebookManager.SharedInstance().CurrentUser;
        if (isFBLoggedIn && mUser != null && inScore > -1 && eventId != null)
        {
            data.Add("user_id", mUser.mFbID);
            data.Add("user_name", mUser.mFirstName);
            data.Add("score_list", inScore);
            data.Add("event_id", eventId);
            RequestServer(eRequestMessageType.SetLeaderboardForSpecialEvent, data, inCompletionHandler);
        }
        else
        {
            RYFacebookManager.SharedInstance().GetDetailsForGameroom();
            inCompletionHandler(m_failedServerResponse);
        }
    }

    public void GetSpecialEventUserLeaderboard(string eventId, Action<RYServerResponse> inCompletionHandler)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        bool isFBLoggedIn = RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN;
        if (isFBLoggedIn && eventId != null)
        {
            data.Add("event_id", eventId);
            RequestServer(eRequestMessageType.GetLeaderboardForSpecialEvent, data, inCompletionHandler);
        }
        else
        {
            RYFacebookManager.SharedInstance().GetDetailsForGameroom();
            inCompletionHandler(m_failedServerResponse);
        }
    }
    #endregion SpecialEvents

    #region SocialGiftState

    /// <summary>
    /// Check the Current State of the Gift
    /// </summary>
    /// <param name="inCompletionHandler">In completion handler</param>
    public void GetUserSocialGiftsCount(Action<RYServerResponse> inCompletionHandler)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        bool isFBLoggedIn = RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN;
        FacebookUserDetails mUser = RYFacebookManager.SharedInstance().CurrentUser;
        if (isFBLoggedIn && mUser != null)
        {
            data.Add("user_id", mUser.mFbID);
            data.Add("user_name", mUser.mFirstName);

            RequestServer(eRequestMessageType.GetGiftCount, data, inCompletionHandler);
        }
        else
        {
            RYFacebookManager.SharedInstance().GetDetailsForGameroom();
            inCompletionHandler(m_failedServerResponse);
        }
    }
    #endregion SocialGiftState
    #region JuiceUpFriendProgress

    public void GetFriendsLevels(List<string> inFriendList, Action<RYServerResponse> inCompletionHandler)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        bool isFBLoggedIn = RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN;
        FacebookUserDetails mUser = RYFacebookManager.SharedInstance().CurrentUser;
        if (isFBLoggedIn && mUser != null && inFriendList != null && inFriendList.Count > 0)
        {
            data.Add("user_id", mUser.mFbID);
            data.Add("friend_list", inFriendList);
            RequestServer(eRequestMessageType.GetFriendLevels, data, inCompletionHandler);
        }
        else
        {
            RYFacebookManager.SharedInstance().GetDetailsForGameroom();
            inCompletionHandler(m_failedServerResponse);
        }
    }
    #endregion JuiceUpFriendProgress

    #region Push Notifcation Message

    /// <summary>
    /// Sends the push notification message.
    /// </summary>
    /// <param name="inCompletionHandler">In completion handler.</param>
    public void SendPushNotificationMessage(MessageID pushNotificationTriggerZone, List<string> inFriendList, string inSenderId, string inDeviceId, Action<RYServerResponse> inCompletionHandler)
    {
        string mPushTextToSend = string.Empty;
        string mPushTextMesgLabelToSend = string.Empty;
        string mPushTextMesgToSend = string.Empty;
        string mPushTextMesgLabelToSendLocal = string.Empty;
        string mPushTextMesgToSendLocal = string.Empty;
        string mFriendName = string.Empty;
        switch (pushNotificationTriggerZone)
        {
            case MessageID.eFriendBeatScore:
                {
                    mPushTextMesgToSendLocal = RYLocalizationManager.SharedInstance().getLocalizedString("friend_beaten_text");
                    mPushTextMesgLabelToSendLocal = RYLocalizationManager.SharedInstance().getLocalizedString("friend_beaten_text_label");
                    mPushTextMesgToSend = "friend_beaten_text";
                    mPushTextMesgLabelToSend = "friend_beaten_text_label";
                    if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN && RYFacebookManager.SharedInstance().CurrentUser != null)
                    {
                        mFriendName = RYFacebookManager.SharedInstance().CurrentUser.mFirstName;
                    }
                    break;
                }
            case MessageID.eFriendJoinedThroughReferalLink:
                {
                    mPushTextMesgToSend = RYLocalizationManager.SharedInstance().getLocalizedString("refer_friend_text");
                    mPushTextMesgLabelToSend = RYLocalizationManager.SharedInstance().getLocalizedString("refer_friend_text_label");
                    break;
                }
            case MessageID.eFriendRequestedForLife:
                {
                    mPushTextMesgToSendLocal = RYLocalizationManager.SharedInstance().getLocalizedString("request_friend_for_life_text");
                    mPushTextMesgLabelToSendLocal = RYLocalizationManager.SharedInstance().getLocalizedString("request_friend_for_life_text_label");
                    mPushTextMesgToSend = "request_friend_for_life_text";
                    mPushTextMesgLabelToSend = "request_friend_for_life_text_label";
                    if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN && RYFacebookManager.SharedInstance().CurrentUser != null)
                    {
                        mFriendName = RYFacebookManager.SharedInstance().CurrentUser.mFirstName;
                    }
                    break;
                }
            case MessageID.eFriendSendLifeToPlayer:
                {
                    mPushTextMesgToSendLocal = RYLocalizationManager.SharedInstance().getLocalizedString("send_life_to_friend_text");
                    mPushTextMesgLabelToSendLocal = RYLocalizationManager.SharedInstance().getLocalizedString("send_life_to_friend_text_label");
                    mPushTextMesgToSend = "send_life_to_friend_text";
                    mPushTextMesgLabelToSend = "send_life_to_friend_text_label";
                    if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN && RYFacebookManager.SharedInstance().CurrentUser != null)
                    {
                        mFriendName = RYFacebookManager.SharedInstance().CurrentUser.mFirstName;
                    }
                    break;
                }
            case MessageID.eFriendSurpassedLevel:
                {
                    mPushTextMesgToSendLocal = RYLocalizationManager.SharedInstance().getLocalizedString("friend_surpassed_level_text");
                    mPushTextMesgLabelToSendLocal = RYLocalizationManager.SharedInstance().getLocalizedString("friend_surpassed_level_text_label");
                    mPushTextMesgToSend = "friend_surpassed_level_text";
                    mPushTextMesgLabelToSend = "friend_surpassed_level_text_label";
                    if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN && RYFacebookManager.SharedInstance().CurrentUser != null)
                    {
                        mFriendName = RYFacebookManager.SharedInstance().CurrentUser.mFirstName;
                    }
                    break;
                }
        }

        Dictionary<string, object> data = new Dictionary<string, object>();
        if (pushNotificationTriggerZone != MessageID.eFriendJoinedThroughReferalLink)
        {
            if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN && RYFacebookManager.SharedInstance().CurrentUser != null)
            {
                data.Add("sender_id", RYFacebookManager.SharedInstance().CurrentUser.mFbID);
                data.Add("rfid", inFriendList);
                data.Add("sender_name", RYFacebookManager.SharedInstance().CurrentUser.mFirstName);
            }
        }
        else if (pushNotificationTriggerZone == MessageID.eFriendJoinedThroughReferalLink)
        {
            data.Add("sender_id", inSenderId);
            data.Add("ruid", inFriendList);
        }
        int dayLimit = RYConfigManager.SharedInstance().GetDailyLimitTrackerForPushNotification(pushNotificationTriggerZone);
        if (dayLimit > 0)
        {
            data.Add("day_limit", dayLimit);
        }
        data.Add("message_id", (int)pushNotificationTriggerZone);
        data.Add("message_text", mPushTextMesgToSend);
        data.Add("level_num", RYGamePlayer.SharedInstance().CURRENT_LEVEL);
        data.Add("message_label", mPushTextMesgLabelToSend);
        data.Add("lan", RYUtilities.getFileNameForLanguage(RYUtilities.GetUserLanguage()));
        RequestServer(eRequestMessageType.PushNotificationMessage, data, inCompletionHandler);
    }
    

    #endregion Push Notification Message
    #region DDNAID
    /// <summary>
    /// Sends the ddna id to server. Needed to validate the ddnaID against deltaDNA as this will be flooded with incorrect details
    /// </summary>
    /// <param name="ddnaID">Ddna I.</param>
    /// <param name="inCompletionHandler">In completion handler.</param>
    public void SendDDNAIDtoServer(string ddnaID, int attempt, Action<RYServerResponse> inCompletionHandler)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        long serializedClientInstallTime = System.Convert.ToInt64(PlayerPrefs.GetString("Analytics_FirstLaunchDate"));
        DateTime clientInstallTime = DateTime.FromBinary(serializedClientInstallTime);
        DateTime serverTime = System.DateTime.Now;
        System.TimeSpan diff1 = serverTime.Subtract(clientInstallTime);
        data.Add("ddna_id", ddnaID);
        data.Add("attempt", attempt);
        data.Add("days_since_install", diff1.Days.ToString("D3"));
        RequestServer(eRequestMessageType.SendDDNAid, data, inCompletionHandler);
    }
    #endregion DDNAID

    #region Billing

    /// <summary>
    /// Verifies the receipt, value, currency and other details with the server to confirm the purchased happened correctly or not
    /// </summary>
    /// <param name="is_robinhoodOffer"></param>
    /// <param name="attributionName"></param>
    /// <param name="installOffset"></param>
    /// <param name="productId"></param>
    /// <param name="curencyCode"></param>
    /// <param name="levelNum"></param>
    /// <param name="levelAttempts"></param>
    /// <param name="productName"></param>
    /// <param name="inCurrencyID"></param>
    /// <param name="inProductLocalID"></param>
    /// <param name="localPrice"></param>
    /// <param name="whaleStatus"></param>
    /// <param name="payerStatus"></param>
    /// <param name="firstPurchase"></param>
    /// <param name="lastCompletedLevel"></param>
    /// <param name="daysSinceInstall"></param>
    /// <param name="isSubFreeTrial"></param>
    /// <param name="isSubFromSubscription"></param>
    /// <param name="receipt"></param>
    /// <param name="signature"></param>
    /// <param name="completionHandler"></param>
    public void VerifyReceipt(bool is_robinhoodOffer, string attributionName, long installOffset, string productId, string curencyCode,
        int levelNum, int levelAttempts, string productName, int inCurrencyID, int inProductLocalID, float localPrice,
         string whaleStatus, string payerStatus, string firstPurchase, string lastCompletedLevel, string daysSinceInstall,
         bool isSubFreeTrial, bool isSubFromSubscription, string receipt, string signature = null, Action<RYServerResponse> completionHandler = null)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("receipt", receipt);
        data.Add("currency", curencyCode);
        data.Add("product_name", productName);
        data.Add("install_offset", installOffset);
        data.Add("product_id", productId);
        data.Add("level_num", levelNum);
        data.Add("local_inTypeID", inCurrencyID);
        data.Add("local_inProductID", inProductLocalID);
        data.Add("local_inPrice", localPrice);
        data.Add("level_attempts", levelAttempts);
        data.Add("whale_status", whaleStatus);
        data.Add("payer_status", payerStatus);
        data.Add("first_iap", firstPurchase);
        data.Add("last_level_completed", lastCompletedLevel);
        data.Add("dayz_since_install", daysSinceInstall);
        data.Add("is_subscription", isSubFromSubscription);
        data.Add("is_sub_free_trial", isSubFreeTrial);
        data.Add("event_type", RYAnalyticsEventManager.SharedInstance().GetEventType());
        data.Add("is_robinHood", is_robinhoodOffer);
        if (string.IsNullOrEmpty(attributionName))
        {
            attributionName = "attr_not_set";
        }
        data.Add("attribution_name", attributionName);
        data.Add("signature", signature);
        RequestServer(eRequestMessageType.VerifyReceipt, data, completionHandler);
    }

    /// <summary>
    /// Updates the product pricing table at the server end
    /// Will be required when there is an update in the pricing table, We need to update this tabel on the
    /// server then so that the railgun can actually correct the messages
    /// </summary>
    /// <param name="inCompletionHandler"></param>
    public void UpdateIAPDetails(Action<RYServerResponse> inCompletionHandler)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        int ABTestValue = RYUserConfigManager.SharedInstance().GetABTestingConfig();
        if (PlayerPrefs.HasKey("country_code_for_common_data") && ABTestValue != -1)
        {
            data.Add("country_code", PlayerPrefs.GetString("country_code_for_common_data"));
            data.Add("ab_test", ABTestValue);
            RequestServer(eRequestMessageType.UpdateIAPDetails, data, inCompletionHandler);
        }
        else
        {
            inCompletionHandler(m_failedServerResponse);
        }
    }
    #endregion Billing

    #endregion PublicMethods
}
