using UnityEngine;

// The game's in-app web view, made at start (before the utility controller) and kept across scenes. This device has
// no web view, so none is ever on screen.
public class RYWebViewManager : MonoBehaviour
{
    static RYWebViewManager mGlobalRef;

    public static RYWebViewManager SharedInstance()
    {
        if (mGlobalRef == null)
        {
            GameObject webView = new GameObject("RYWebViewManager");
            DontDestroyOnLoad(webView);
            mGlobalRef = webView.AddComponent<RYWebViewManager>();
        }
        return mGlobalRef;
    }

    public bool IS_WEBVIEW_IN_VIEW
    {
        get { return false; }
    }
}
