using UnityEngine;

// The game's in-app web view, made at start (before the utility controller) and kept across scenes. It answers in
// place of the outside web-view plug-in, which has no stand-in in stubs/: no web view is ever on screen.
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
