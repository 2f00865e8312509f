using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System;
using System.IO;
using System.Reflection.Emit;
using System.Runtime.Serialization.Formatters.Binary;
using Facebook.Unity;
using GameAnalyticsSDK;
using MiniJSON;
using Almevia;
using TMPro;
using Unity.IO.Compression;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class RYUtilities
{
    // Boolean value to determine whether scrolling is disabled
    public static bool mDisableScroll = false;

    // Boolean value to determine if the game has lost its focus when user click Home Button
    public static bool mPauseFromOSDialogues = false;

    // Dictionary that would contain the settings of preferences
    static Dictionary<string, object> mFilePreferenceUtility = new Dictionary<string, object>();

    // Defines the current device category
    static DeviceCategory mLowEndDevice = DeviceCategory.eDeadlyLowEnd;

    // Defines the current device resolution
    static DeviceResolution mDeviceScreen = DeviceResolution.eSmallResolution;
    public RYUtilities()
    {

    }

    // Boolean value that determines whether scrolling is disabled
    public static bool IS_DISABLE_SCROLLING
    {
        get
        {
            return mDisableScroll;
        }

        set
        {
            mDisableScroll = value;
        }
    }

    // Boolean value that determines whether OS activities are present (arising from OS activities)
    public static bool PAUSED_FROM_OS
    {
        get
        {
            return mPauseFromOSDialogues;
        }

        set
        {
            mPauseFromOSDialogues = value;
        }
    }

    // Returns the device resolution
    public static DeviceResolution DEVICE_RESOLUTION
    {
        get
        {
            return RYUtilities.mDeviceScreen;
        }
    }

    // Method used to determine if the device is low end
    public static bool IS_LOW_END
    {
        get
        {
            return (mLowEndDevice == DeviceCategory.eLowEnd || mLowEndDevice == DeviceCategory.eDeadlyLowEnd);
        }
    }

    // Method used to evaluate the device category
    public static DeviceCategory DEVICE_CATEGORY
    {
        get
        {
            return mLowEndDevice;
        }
    }

    public static string GetDeviceIdentifier()
    {
        string returnString = string.Empty;
        if (Application.isEditor)
        {
            returnString = SystemInfo.deviceUniqueIdentifier;
        }
        else
        {
            returnString = !string.IsNullOrEmpty(returnString) ? string.Empty : GetAdvertisementID();
            returnString = string.IsNullOrEmpty(returnString) ? GetAndroidID() : returnString;
            returnString = string.IsNullOrEmpty(returnString) ? SystemInfo.deviceUniqueIdentifier : returnString;
        }

        return returnString;
    }

    public static void SetKeyChainUniqueId(string uniqueId)
	{

	}

    // Retrieves the advertising id from android devices
    public static string GetAdvertisementID()
    {
        string adID = string.Empty;
        try
        {
            if (fuk == null)
                fuk = (string advertisingId, bool trackingEnabled, string error) => PlayerPrefs.SetString("android_ad_id", advertisingId);

            Application.RequestAdvertisingIdentifierAsync(fuk);

            adID = PlayerPrefs.GetString("android_ad_id", string.Empty);

            LogText("Android Ad ID : " + adID);
        }
        catch
        {
            LogText("Almevia : Unity Reporting : RYUtilities : GetAdvertisementID : AndroidJavaException");
        }
        return adID;
    }
    // Retreives the android id from android devices
    public static string GetAndroidID()
    {
        string androidId = string.Empty;
        if (!Application.isEditor)
        {
            try
            {
                AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                AndroidJavaObject context = obj_Activity.Call<AndroidJavaObject>("getContentResolver");
                AndroidJavaClass secure = new AndroidJavaClass("android.provider.Settings$Secure");
                androidId = secure.CallStatic<string>("getString", context, "android_id");
                LogText(string.Format("Android ID : {0}", androidId));
            }
            catch (Exception ex)
            {
                LogText(ex.ToString());
            }
        }
        else
        {
            androidId = SystemInfo.deviceUniqueIdentifier;
        }
        return androidId;
    }

    public static string GetAndroidIMEI()
    {
        string imei = string.Empty;
        bool multiSim = false;
        AndroidJavaObject TelephonyManagerObject = new AndroidJavaObject("android.telephony.TelephonyManager");
        imei = TelephonyManagerObject.Call<string>("getDeviceId");
        LogText("Android IMEI ID : " + imei);

        return imei;
    }

    // Any item can be clone by using this method

    public static T DeepCopy<T>(T item)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        MemoryStream stream = new MemoryStream();
        formatter.Serialize(stream, item);
        stream.Seek(0, SeekOrigin.Begin);
        T result = (T)formatter.Deserialize(stream);
        stream.Close();
        return result;
    }

    public static void LogToTheFile(string message, string fileName)
    {
        FileStream stream = new FileStream(Application.persistentDataPath + "/" + fileName + ".txt", FileMode.OpenOrCreate, FileAccess.Write);
        StreamWriter writer = new StreamWriter(stream);
        writer.WriteLine(message);
        writer.Close();
        stream.Close();
    }

    public static bool SaveToFile(string fileName, byte[] inBytes, string path, bool encrypt = true)
    {

        bool returnValue = RYUtilities.SaveToFileNew(fileName, inBytes, path, encrypt);

        return returnValue;
    }
    
    
    public static string LoadFromFile(string fileName)
    {
        if (GetPreferenceFromPreferenceFile(fileName) == 1 || PlayerPrefs.GetInt(fileName, 0) == 1)
        {
            string decryptedString = LoadFromFileNew(fileName);
            return decryptedString;
        }
                
        byte[] gBytes = null;
        string outFileString = null;
        bool needsDecryption = true;

        string path = Application.persistentDataPath + "/" + fileName + ".json";

        if (File.Exists(path))
        {
            try
            {
                gBytes = File.ReadAllBytes(path);
            }
            catch (System.Exception error)
            {

            }
        }

        else
        {
            try
            {
                string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);
                TextAsset gBundledAsset = (TextAsset)Resources.Load("LocalFiles/" + fileNameWithoutExtension);
                gBytes = gBundledAsset.bytes;
            }
            catch
            {
                LogText(string.Format("data file {0} not added to resources folder", fileName));
            }

            needsDecryption = false;
        }

        string readText = GetUTF8EncodedString(gBytes);

        outFileString = readText;

        if (needsDecryption)
        {
            try
            {
                outFileString = RYCryptograph.Decrypt(readText, fileName);
            }
            catch (System.Exception inException)
            {

            }
        }

        if (outFileString == null || outFileString.Length <= 1)
        {
            outFileString = "{}";
        }

        return (outFileString);
    }



    public static bool SaveToFileNew(string fileName, byte[] inBytes, string path, bool encrypt = true)
    {

        bool returnValue = false;
        byte[] outBytes = inBytes;

        if (encrypt)
        {
            outBytes = RYCryptographNew.Encrypt(inBytes, fileName);
        }
        else
        {
            outBytes = inBytes;
        }

        string pathEntire = string.Empty;
        
        pathEntire = string.Format("{0}/{1}{2}", path, fileName, ".json");
        if (inBytes == null)
        {
            returnValue = true;
        }
        else
        {
            try
            {
                System.IO.File.WriteAllBytes(pathEntire, outBytes);
                try
                {
                    RYUtilities.SavePreferenceToPreferenceFile(fileName, 1);
                }
                catch
                {

                }
                returnValue = true;
            }
            catch (System.Exception error)
            {

            }
        }

        return returnValue;
    }



    public static string LoadFromFileNew(string fileName)
    {
        byte[] gBytes = null;
        bool needsDecryption = true;

        string path = Application.persistentDataPath + "/" + fileName + ".json";
        if (File.Exists(path))
        {
            try
            {
                gBytes = File.ReadAllBytes(path);
            }
            catch (System.Exception error)
            {

            }
        }

        else
        {
            try
            {
                string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);
                TextAsset gBundledAsset = (TextAsset)Resources.Load("LocalFiles/" + fileNameWithoutExtension);

                gBytes = gBundledAsset.bytes;
            }
            catch
            {
                LogText(string.Format("data file {0} not added to resources folder", fileName));
            }

            needsDecryption = false;
        }

        if (needsDecryption)
        {

            try
            {
                gBytes = RYCryptographNew.Decrypt(gBytes, fileName);
            }
            catch (System.Exception inException)
            {
                if (File.Exists(path))
                {
                    //if the file exists then it has to be decrypted properly thats not happened here
                    string stringChange = gBytes == null ? string.Empty : System.Convert.ToBase64String(gBytes);
                    Dictionary<string, object> paramList = new Dictionary<string, object>();
                    paramList["dataInByteIsNull"] = (gBytes == null);
                    paramList["file"] = fileName;
                    paramList["error_message"] = inException.Message;
                    paramList["error_data"] = stringChange;
                    RYServerInterface.SharedInstance().SendErrorCaseToServerForAnalysis(403, "Lost Data while redaing file", paramList, null);

                }
            }
        }

        string outFileString = null;

        if (gBytes == null || gBytes.Length <= 1)
        {
            outFileString = "{}";
        }
        else
        {
            outFileString = GetUTF8EncodedString(gBytes);
        }

        return (outFileString);
    }   


    public static void SaveFilePreferences()
    {
        RYUtilities.SavePreferenceFile();
    }

    public static void Delete(string fileName)
    {
        // Method to delete specific file from the 'level' directory
        string path = Application.persistentDataPath + "/" + fileName + ".json";

        if (File.Exists(path))
        {
            File.Delete(path);
        }
    }

    public static string GetUTF8EncodedString(byte[] inBytes)
    {
        if (inBytes == null) { return null; }

        return Encoding.UTF8.GetString(inBytes);
    }

    void CheckIfCrucialDataSetToNull()
    {

    }

    public static byte[] GetUTF8EncodedBytes(string inString)
    {
        if (inString == null) { return null; }

        byte[] bytes = null;

        try
        {
            bytes = Encoding.UTF8.GetBytes(inString);
        }
        catch (Exception exception)
        {
            Debug.Log(exception.Message);
        }

        return bytes;
    }

    public static byte[] Decompress(byte[] gzip)
    {
        // Create a GZIP stream with decompression mode.
        // ... Then create a buffer and write into while reading from the GZIP stream.
        using (GZipStream stream = new GZipStream(new MemoryStream(gzip), CompressionMode.Decompress))
        {
            int sizeModified = gzip.Length + 1;
            byte[] buffer = new byte[sizeModified];
            using (MemoryStream memory = new MemoryStream())
            {
                int count = 0;
                do
                {
                    count = stream.Read(buffer, 0, sizeModified);
                    if (count > 0)
                    {
                        memory.Write(buffer, 0, count);
                    }
                }
                while (count > 0);
                return memory.ToArray();
            }
        }
    }

    public static byte[] Compress(byte[] raw)
    {
        using (MemoryStream memory = new MemoryStream())
        {
            using (GZipStream gzip = new GZipStream(memory,
            CompressionMode.Compress, true))
            {
                gzip.Write(raw, 0, raw.Length);
            }
            return memory.ToArray();
        }
    }

    // Method used to determine whether the Game Object is Null or not
    public static bool isGameObjectNull<T>(T inGO)
    {
        return object.ReferenceEquals(inGO, null);
    }

    // To know what is happening before build
    public static void LogText(string inText)
    {
    }

    //Gets the Android SDK level where this is invoked
    //eg, kitkat -19 : lollipop -21
    public static int GetAndroidSDKLevel()
    {
        try
        {
            int sdkLevel = -1;

            int androidSDKLevel = PlayerPrefs.GetInt("and_sdk_level", -1);
            if (androidSDKLevel == -1)
            {
                //This snippet obtains the Android SDK level                
                using (AndroidJavaClass clsVersion = new AndroidJavaClass("android.os.Build$VERSION"))
                {
                    sdkLevel = clsVersion.GetStatic<int>("SDK_INT");
                    PlayerPrefs.SetInt("and_sdk_level", sdkLevel);
                }
            } else
            {
                sdkLevel = androidSDKLevel;
            }
            return sdkLevel;
        } catch
        {

            return -1;
        }
    }

    // To know what is happening before build
    public static void LogError(string inText)
    {
        if (Debug.isDebugBuild)
        {
        }
    }

    // To know what is happening before build (WARNING)

    public static void LogWarning(string inText)
    {
        if (Debug.isDebugBuild)
        {
            Debug.LogWarning(inText);
        }
    }

    // Method that displays stack trace of object (how + what triggered something + instance)
    public static void LogStackTrace(string inText = null)
    {
        if (Debug.isDebugBuild)
        {
            string stackTrace = StackTraceUtility.ExtractStackTrace();
            Debug.Log(inText + "_" + stackTrace);
        }
    }

    // Retrieves the stack trace of the invoked object
    public static string GetStackTrace()
    {
        string stackTrace = StackTraceUtility.ExtractStackTrace();
        return stackTrace;
    }

    public static void DeletePersistentPath()
    {
        // Retrieves the path of the persistent data of the Application
        string[] cachedFiles = Directory.GetFiles(Application.persistentDataPath);

        foreach (var cachedFile in cachedFiles)
        {
            // Removes the read-only attribute of the file
            File.SetAttributes(cachedFile, FileAttributes.Normal);

            // Deletes the file permanently
            File.Delete(cachedFile);
        }
    }

	private static Application.AdvertisingIdentifierCallback fuk;
   
    public static Almevia.Languages GetUserLanguage()
    {
        Languages returnValue = Almevia.Languages.eEnglish;
        if (PlayerPrefs.HasKey("LANGUAGE"))
        {
            returnValue = (Almevia.Languages)PlayerPrefs.GetInt("LANGUAGE");
        }
        else
        {
            returnValue = RYUtilities.GetLocalizationBySystem();
        }

        return returnValue;
    }

    static Almevia.Languages GetLocalizationBySystem()
    {
        Languages returnValue = Almevia.Languages.eEnglish;

        SystemLanguage sysLanguage = (SystemLanguage)Application.systemLanguage;
        switch (sysLanguage)
        {
            case SystemLanguage.German:
                returnValue = Languages.eGerman;
                break;

            case SystemLanguage.French:
                returnValue = Languages.eFrench;
                break;

            case SystemLanguage.Italian:
                returnValue = Languages.eItalian;
                break;

            case SystemLanguage.Spanish:
                returnValue = Languages.eSpanish;
                break;
            case SystemLanguage.Japanese:
                returnValue = Languages.eJapanese;
                break;
            case SystemLanguage.ChineseTraditional:
                returnValue = Languages.eChinese;
                break;
            case SystemLanguage.English:
                returnValue = Languages.eEnglish;
                break;

            case SystemLanguage.Thai:
                returnValue = Languages.eThai;
                break;

            case SystemLanguage.Korean:
                returnValue = Languages.eKorean;
                break;

            case SystemLanguage.ChineseSimplified:
                returnValue = Languages.eSimplifiedChinese;
                break;

            case SystemLanguage.Portuguese:
                returnValue = Languages.ePortuguese;
                break;
            case SystemLanguage.Turkish:
                returnValue = Languages.eTurkish;
                break;
        }

        return returnValue;
    }

    public static string ConvertToBase64(string utfString)
    {
        byte[] encodedDataAsBytes = System.Text.Encoding.UTF8.GetBytes(utfString);
        string returnValue = System.Convert.ToBase64String(encodedDataAsBytes);

        return returnValue;
    }

    public static string ConvertFromBase64(string base64String)
    {
        byte[] encodedDataAsBytes = System.Convert.FromBase64String(base64String);
        string returnValue = System.Text.Encoding.UTF8.GetString(encodedDataAsBytes, 0, encodedDataAsBytes.Length);

        return returnValue;
    }

    public static string GetTotalTimerForTimedGift(int m_unlimitedLifeDuration)
    {
        // Required to dynamically show timer as the count down proceeds
        string totalTimer = string.Empty;

        // Create a new time-span with the data inputted (its in minutes now)
        TimeSpan t = TimeSpan.FromMinutes(m_unlimitedLifeDuration);

        // Retrieves the total number of days and hours
        int days = t.Days;
        int hours = t.Hours;

        if (days < 1)
        {
            // Retrieves the total number of minutes
            int minutes = t.Minutes;

            if (hours < 1)
            {
                // Shows the remaining minutes
                totalTimer = string.Format("{0}m", minutes.ToString());
            }
            else
            {
                if (minutes > 0)
                {
                    // Shows the remaining hours and minutes
                    totalTimer = string.Format("{0}h:{1}m", hours.ToString(), minutes.ToString());
                }
                else
                {
                    // Shows the remaining hours
                    totalTimer = string.Format("{0}h", hours.ToString());
                }
            }
        }
        else
        {
            if (hours > 0)
            {
                // Shows the remaining days and hours
                totalTimer = string.Format("{0}d:{1}h", days.ToString(), hours.ToString());
            }
            else
            {
                // Shows the remaining days
                totalTimer = string.Format("{0}d", days.ToString());
            }
        }

        return totalTimer;
    }

    public static bool IsAppInstalled(string bundleID)
    {
        bool bRight = false;
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");
        AndroidJavaObject launchIntent = null;
        try
        {
            launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);
        }
        catch (Exception ex)
        {
            Debug.Log("exception" + ex.Message);
        }
        if (launchIntent == null)
            bRight = false;
        else
            bRight = true;
        return bRight;
    }
    
    
    public static bool CanOpenURL(string inURL)
	{
        bool inNeedStatus = false;
        if (string.IsNullOrEmpty(inURL))
        {
            return inNeedStatus;
        }
        if (inURL.StartsWith("fb://"))
        {
            inNeedStatus = IsAppInstalled("com.facebook.katana");
        }
        else if (inURL.StartsWith("twitter://"))
        {
            inNeedStatus = IsAppInstalled("com.twitter.android");
        }
        else if(inURL.StartsWith("vnd.youtube://"))
        {
            inNeedStatus = IsAppInstalled("com.google.android.youtube");
        }
        else
        {
            inNeedStatus = true;
        }
        return inNeedStatus;
    }

    // For opening App by URL
    public static void OpenAppURL(string inURL, string inDefaultUrl)
    {
        var urlList = new List<string>{ inURL, inDefaultUrl};


       for(int x=0;x< urlList.Count; x++)
        {
            var url = urlList[x];
                //checks null or empty string then executes the deault url if exists
                if(!string.IsNullOrEmpty(url) && CanOpenURL(url))
                {
                    //opens the url if valid and leaves the loop
                    Application.OpenURL(url);
                        return;
                }
                //if not continue for second url and if empty opens webpage
                if(!string.IsNullOrEmpty(inDefaultUrl))
                {
                    Application.OpenURL(inDefaultUrl);
                }
                //breaks if executed from default url code block
                break;


        }

    }

    // Sets the settings of the game as to graphic settings
    public static void SetGraphicSettings()
    {
        mLowEndDevice = DeviceCategory.eHighEnd;
        DebugUtility.Log("SystemInfo.processorCount " + SystemInfo.processorCount);
        if (SystemInfo.processorCount < 2)
        {
            // Sets the device category of the device into LOW END 
            mLowEndDevice = DeviceCategory.eLowEnd;
        }

        if (SystemInfo.systemMemorySize <= 1024)
        {
            // Sets the device category of the device into LOW END 
            mLowEndDevice = DeviceCategory.eLowEnd;
        }

        if (SystemInfo.graphicsMemorySize < 512)
        {
            // Sets the device category of the device into LOW END 
            mLowEndDevice = DeviceCategory.eLowEnd;
        }

        if (Application.platform != RuntimePlatform.OSXPlayer || Application.platform != RuntimePlatform.OSXEditor || Application.platform != RuntimePlatform.WindowsEditor)
        {
            if (Screen.width <= 800)
            {
                // Sets the device category of the device into LOW END 
                mLowEndDevice = DeviceCategory.eLowEnd;
            }
        }

        if (SystemInfo.systemMemorySize < 1024 || SystemInfo.graphicsMemorySize < 256)
        {
            if (Screen.width >= 1024)
            {
                Screen.SetResolution(Mathf.FloorToInt(Screen.width * 0.7f), Mathf.FloorToInt(Screen.height * 0.7f), true);

                if (SystemInfo.systemMemorySize <= 512)
                {
                    mLowEndDevice = DeviceCategory.eDeadlyLowEnd;
                }
                else
                {
                    mLowEndDevice = DeviceCategory.eLowEnd;
                }
            }
        }

        if (IS_LOW_END)
        {
            QualitySettings.SetQualityLevel(1);
            PlayerPrefs.SetInt("updated_graphics", PlayerPrefs.GetInt("updated_graphics", 0) + 1);
        }
        else
        {
            QualitySettings.SetQualityLevel(1);
        }
    }

    // Sets the device resolution
    public static void SetDeviceResolution()
    {
        float width = Screen.width / Screen.dpi;
        float height = Screen.height / Screen.dpi;

        if (height <= 3.8f)
        {
            mDeviceScreen = DeviceResolution.eSmallResolution;
        }
        else
        {
            mDeviceScreen = DeviceResolution.eHighResolution;
        }
    }

    // Beta.1 code
    public static string timeDisplay(TimeSpan span)
    {
        string returnValue = string.Empty;

        try
        {
            if (span.Days > 0)
            {
                returnValue = "{0:00}:{1:00}:{2:00}";
                returnValue = string.Format(returnValue, span.Hours + (span.Days * 24), span.Minutes, span.Seconds);
            }
            else if (span.Hours > 0)
            {
                returnValue = "{0:00}:{1:00}:{2:00}";
                returnValue = string.Format(returnValue, span.Hours, span.Minutes, span.Seconds);
            }
            else
            {
                returnValue = "{0:00}:{1:00}";
                returnValue = string.Format(returnValue, span.Minutes, span.Seconds);
            }
        }
        catch
        {
            LogText("Almevia : Unity Reporting : RYUtilities : timeDisplay : NullReferenceException");
        }
        return returnValue;
    }

    public static string timeDisplaySpecialEvent(TimeSpan span)
    {
        string value = string.Empty;

            if (span.Days > 0)
            {
                value = "{0:00}:{1:00}:{2:00}";
                value = string.Format(value, span.Hours + (span.Days * 24), span.Minutes, span.Seconds);
            }
            else if (span.Hours > 0)
            {
                value = "{0:00}:{1:00}:{2:00}";
                value = string.Format(value, span.Hours, span.Minutes, span.Seconds);
            }
            else
            {
                value = "{0:00}:{1:00}";
                value = string.Format(value, span.Minutes, span.Seconds);
            }

        return value;
    }

    public static string timeDisplaySpecialEvent1NotUsed(TimeSpan span)
    {
        string value = string.Empty;

        try
        {
            if (span.Days > 0)
            {
                value = "{0:00}D : {1:00}H";
                value = string.Format(value, span.Days, span.Hours);
            }
            else if (span.Hours > 0)
            {
                value = "{0:00}H : {1:00}M";
                value = string.Format(value, span.Hours, span.Minutes);
            }
            else
            {
                value = "{0:00}M : {1:00}S";
                value = string.Format(value, span.Minutes, span.Seconds);
            }
        }
        catch
        {
            LogText("Almevia : Unity Reporting : RYUtilities : timeDisplaySpecialEvent1NotUsed : NullReferenceException");
        }
        return value;
    }

    public static string timeDisplaySpecialEventWithDHM(TimeSpan span)
    {
        string value = string.Empty;

        if (span.Days > 0)
        {
            value = "{0:00}:{1:00}:{2:00}";
            value = string.Format(value, span.Hours + (span.Days * 24), span.Minutes, span.Seconds);
        }
        else if (span.Hours > 0)
        {
            value = "{0:00}:{1:00}:{2:00}";
            value = string.Format(value, span.Hours, span.Minutes, span.Seconds);
        }
        else
        {
            value = "{0:00}:{1:00}";
            value = string.Format(value, span.Minutes, span.Seconds);
        }

        return string.Format("{0} {1}", value, RYLocalizationManager.SharedInstance().getLocalizedString("left"));
    }

    public static string timeDisplaySubscriptionWithDHM(TimeSpan span)
    {
        string value = string.Empty;

        if (span.Days > 0)
        {
            value = "{0:00}{3} : {1:00}{4} : {2:00}{5}";
            value = string.Format(value, span.Days, span.Hours, span.Minutes, RYLocalizationManager.SharedInstance().getLocalizedString("sub_days"), RYLocalizationManager.SharedInstance().getLocalizedString("sub_hrs"), RYLocalizationManager.SharedInstance().getLocalizedString("sub_mins"));
        }
        else if (span.Hours > 0)
        {
            value = "{0:00}{3} : {1:00}{4} : {2:00}{5}";
            value = string.Format(value, span.Hours, span.Minutes, span.Seconds, RYLocalizationManager.SharedInstance().getLocalizedString("sub_hrs"), RYLocalizationManager.SharedInstance().getLocalizedString("sub_mins"), RYLocalizationManager.SharedInstance().getLocalizedString("sub_secs"));
        }
        else if (span.Minutes > 0)
        {
            value = "{0:00}{2} : {1:00}{3}";
            value = string.Format(value, span.Minutes, span.Seconds, RYLocalizationManager.SharedInstance().getLocalizedString("sub_mins"), RYLocalizationManager.SharedInstance().getLocalizedString("sub_secs"));
        }
        else
        {
            value = "{0:00}{1}";
            value = string.Format(value, span.Seconds, RYLocalizationManager.SharedInstance().getLocalizedString("sub_secs"));
        }

        return value;
    }

    // Method used to retrieve the string value of the timer previously created.
    public static string getTimerString(float totalSec)
    {
        // Minutes
        float minutes = (int)totalSec / 60;

        // Seconds
        float seconds = (int)totalSec % 60;

        // Create the format required
        string value = "{0:00}:{1:00}";

        // Retrieves the string value of the time retrieved
        value = string.Format(value, minutes, seconds);

        return value;
    }

    // Method that determines if the application is able to provide Social Rewards (via Share, Like and Comment)

    public static bool CanFBReward()
    {
        return true;
    }

    // Method that determines if the application is able to use Social Rewards via share (FB Feed Share)

    public static bool CanUseFBFeedShare()
    {
        return true;
    }

    // Method that determines if the application is able to use Social Rewards via Like, Comment and Share (Open Graph Story)
    public static bool CanUseFBOpenGraphStory()
    {
        return false;
    }

    public static bool ShouldLoadCustomFontForTMP_PRIVATE()
    {
        bool returnValue = true;

        switch (RYLocalizationManager.SharedInstance().CURRENT_LANGUAGE)
        {
            case Languages.eEnglish:
            case Languages.eGerman:
            case Languages.eFrench:
            case Languages.eItalian:
            case Languages.eSpanish:
            case Languages.ePortuguese:
                returnValue = false;
                break;
        }

        return returnValue;
    }

    public static bool ShouldCustomFont(FontMatType fontType, List<Almevia.Languages> m_excludedLang = null)
    {
        bool returnValue = ShouldLoadCustomFontForTMP_PRIVATE();
        if (returnValue && (fontType == FontMatType.eBlackBorder) && m_excludedLang!=null)
        {
            if (m_excludedLang.Contains(RYLocalizationManager.SharedInstance().CURRENT_LANGUAGE))
            {
                returnValue = false;
            }
        }

        return returnValue;
    }

    public static string getFileNameForLanguage(Almevia.Languages inLan)
    {
        string returnValue = "en";
        switch (inLan)
        {
            case Languages.eEnglish:
               returnValue= "en";
                break;
            case Languages.eGerman:
                returnValue = "de";
                break;
            case Languages.eItalian:
                returnValue = "it";
                break;
            case Languages.eSpanish:
                returnValue = "es";
                break;
            case Languages.eFrench:
                returnValue = "fr";
                break;
            case Languages.eJapanese:
                returnValue = "ja";
                break;
            case Languages.eChinese:
                returnValue = "ch";
                break;
            case Languages.eThai:
                returnValue = "th";
                break;
            case Languages.eKorean:
                returnValue = "ko";
                break;
            case Languages.eSimplifiedChinese:
                returnValue = "sch";
                break;
            case Languages.ePortuguese:
                returnValue = "pt";
                break;
            case Languages.eTurkish:
                returnValue = "tr";
                break;
        }
            return returnValue;
    }

    // Method to determine if the 'level details' file of the given index exists or not
    public static bool CheckFileExist(int inFileIndex)
    {
        bool returnValue = false;

        string path = string.Format("{0}/{1}{2}", Application.persistentDataPath, string.Format(RYConstants.kRYLevelDetails, inFileIndex), ".json");
       
        if(File.Exists(path))
        {
            returnValue = true;
        }

        return returnValue;
    }

    // Method that evaluates if the device is using iPhone X
    public static bool IsDeviceIPhoneX()
    {
        bool returnValue = false;

        return returnValue;
    }

    /// <summary>
    /// Only valid for Android devices. Returns true if the resolution aspect ratio is high 
    /// for eg. 1080p phones, galaxy s7/s8, etc.
    /// </summary>
    /// <returns></returns>
    public static bool IsHighDisplayAndroidDevice()
    {
        bool returnValue= false;
#if UNITY_ANDROID
        returnValue = IsWideScreenDisplay();
#endif
        return returnValue;
    }

    public static bool IsWideScreenDisplay()
    {
        bool returnValue = false;
        int minDimension = (Screen.width <= Screen.height ? Screen.width : Screen.height);
        int maxDimension = (Screen.width <= Screen.height ? Screen.height : Screen.width);
        float ratio = ((float)minDimension / (float)maxDimension);

        // Arranged from highest to lowest aspect
        // Covers for
        // S8, Note 8, Mi Max 3, Iphone X, iPhone XS

        // Should work for both iPhoneX and Android
        if ((ratio > 0.4) && (ratio <= 0.5))
        {
            returnValue = true;
        }

        return returnValue;
    }

    public static Color HexToColor(string hex)
    {
        try
        {
            byte r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
            byte g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
            byte b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);

            Color32 returnColor = new Color32(r, g, b, 255);

            return returnColor;
        }
        catch
        {
            return Color.blue;
        }
    }

    #region Preference File

    // Method that saves key into the preference file
    public static void SavePreferenceToPreferenceFile(string inKey, int inVal)
    {
        mFilePreferenceUtility[inKey] = inVal;
    }

    // Retrieves the data based on the provided key
    public static int GetPreferenceFromPreferenceFile(string inKey)
    {
        int returnValue = -1;
        if (mFilePreferenceUtility.ContainsKey(inKey))
        {
            returnValue = Convert.ToInt16(mFilePreferenceUtility[inKey]);
        }

        return returnValue;
    }

    // Method used to save the preference file
    public static void SavePreferenceFile()
    {
        string path = string.Format("{0}/{1}{2}", Application.persistentDataPath, "preference_utiltiy", ".json");
        string jsonString = MiniJSON.Json.Serialize(mFilePreferenceUtility);
        byte[] gBytes = GetUTF8EncodedBytes(jsonString);

        File.WriteAllBytes(path, gBytes);
    }

    public static void SetUpPreferenceFromFile()
    {
        string path = string.Format("{0}/{1}{2}", Application.persistentDataPath, "preference_utiltiy", ".json");
        byte[] gBytes = null;

        if (File.Exists(path))
        {
            try
            {
                gBytes = File.ReadAllBytes(path);
            }
            catch (System.Exception error)
            {

            }
        }

        if (gBytes != null)
        {
            string readText = GetUTF8EncodedString(gBytes);

            if (!String.IsNullOrEmpty(readText))
            {
                mFilePreferenceUtility = MiniJSON.Json.Deserialize(readText) as Dictionary<string, object>;
            }
        }
    }

    #endregion
}
