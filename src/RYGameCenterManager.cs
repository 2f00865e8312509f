using System;
using UnityEngine;

// The game's Game Center / Play Games sign-in. It answers in place of that outside service, which has no stand-in in
// stubs/: the player is never signed in.
public class RYGameCenterManager
{
    static RYGameCenterManager mGlobalRef;

    public static RYGameCenterManager SharedInstance()
    {
        if (mGlobalRef == null)
        {
            mGlobalRef = new RYGameCenterManager();
        }
        return mGlobalRef;
    }

    public bool IsGameCenterLoggedIn()
    {
        return false;
    }

    // The signed-in player's id; null while nobody is signed in.
    public string GetGameCenterId()
    {
        return null;
    }

    public void LoginToGameCenter(Action<bool> inCallback, bool inUserInitiated = false)
    {
        RYUtilities.LogText("Game Center: no game service on this device");
        if (inCallback != null)
        {
            inCallback(false);
        }
    }

    public void LogOut()
    {
    }
}
