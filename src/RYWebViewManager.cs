using UnityEngine;

// The game's in-app web view, made on the utility controller at start. This device has no web view, so none is
// ever on screen.
public class RYWebViewManager : MonoBehaviour
{
    static RYWebViewManager mGlobalRef;

    public static RYWebViewManager SharedInstance()
    {
        if (mGlobalRef == null)
        {
            GameObject webView = new GameObject("RYWebViewManager");
            webView.transform.SetParent(RYUtilityManagerController.GetController().transform);
            mGlobalRef = webView.AddComponent<RYWebViewManager>();
        }
        return mGlobalRef;
    }

    public bool IS_WEBVIEW_IN_VIEW
    {
        get { return false; }
    }
}
