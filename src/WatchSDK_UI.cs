/*
 * Keeps one lazily created component for data exchange with a watch. The coroutine waits two
 * seconds, then passes a dictionary holding a true clear flag to WatchSDK.SendMessage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WatchSDK_UI : MonoBehaviour
{
    static WatchSDK_UI m_GlobalRef;

    public static WatchSDK_UI SharedInstance()
    {
        // The first call creates a GameObject named WatchSDK_UI under the utility controller and
        // adds this component; later calls return that instance.
        if (m_GlobalRef == null) {
            GameObject utilityGameObject = RYUtilityManagerController.GetController();

            GameObject littleGameObject = new GameObject("WatchSDK_UI");
            littleGameObject.transform.SetParent(utilityGameObject.transform);
            m_GlobalRef = littleGameObject.AddComponent<WatchSDK_UI>();
        }
        return m_GlobalRef;
    }

    public void SendAppleWatchDeviceToken()
    {
    }

    public void SendConfigToWatch()
    {
        SendIAtoAppleWatch();
    }

    private void SendIAtoAppleWatch()
    {
    }

    public void RecieveDataFromAppleWatch(string dataRecievedFromWatch)
    {
    }

    IEnumerator SendClearWatchData()
    {
        yield return new WaitForSeconds(2.0f);
        var contentToPass = new Dictionary<string, object>();
        contentToPass.Add("clear", true);
        WatchSDK.SendMessage(contentToPass);
    }
}
