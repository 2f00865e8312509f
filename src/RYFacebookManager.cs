using System;
using System.Collections.Generic;
using Almevia;
using Facebook.Unity;
using UnityEngine;

// The game's Facebook sign-in, invites, shares and pictures, through the Facebook SDK. Each request reports its
// success only when the SDK answers with a signed-in player and no error or cancel.
public class RYFacebookManager
{
    static RYFacebookManager mGlobalRef;

    FacebookUserDetails mCurrentUser;

    // A friend's (or the player's) picture, when the SDK delivers it.
    public event Action<string, Texture2D> OnProfilePicReceivedDelegate;

    public static RYFacebookManager SharedInstance()
    {
        if (mGlobalRef == null)
        {
            mGlobalRef = new RYFacebookManager();
            FB.Init();
        }
        return mGlobalRef;
    }

    public bool IS_FB_LOGGEDIN
    {
        get { return FB.IsLoggedIn; }
    }

    // The signed-in player's details; null while logged out or before they arrive.
    public FacebookUserDetails CurrentUser
    {
        get { return FB.IsLoggedIn ? mCurrentUser : null; }
    }

    public void LoginWithReadPermission(Action<bool, FacebookUserDetails> inCallback)
    {
        FB.LogInWithReadPermissions(new List<string> { "public_profile", "email", "user_friends" }, (ILoginResult result) =>
        {
            if (!FB.IsLoggedIn || result.Cancelled || !string.IsNullOrEmpty(result.Error))
            {
                inCallback(false, null);
                return;
            }
            FetchUserDetails(inCallback);
        });
    }

    // Fetches the signed-in player's details when they are still missing (as after a Gameroom launch).
    public void GetDetailsForGameroom()
    {
        if (FB.IsLoggedIn && mCurrentUser == null)
        {
            FetchUserDetails(null);
        }
    }

    void FetchUserDetails(Action<bool, FacebookUserDetails> inCallback)
    {
        FB.API(RYConstants.kFbGraphRequestUserDetails, HttpMethod.GET, (IGraphResult result) =>
        {
            IDictionary<string, object> data = result.ResultDictionary;
            if (string.IsNullOrEmpty(result.Error) && data != null && data.ContainsKey(RYConstants.kRYResponseUserFbIDKey))
            {
                mCurrentUser = new FacebookUserDetails();
                mCurrentUser.mFbID = data[RYConstants.kRYResponseUserFbIDKey].ToString();
                mCurrentUser.mFirstName = data.ContainsKey(RYConstants.kRYResponseFirstNameKey) ? data[RYConstants.kRYResponseFirstNameKey].ToString() : string.Empty;
                mCurrentUser.mGender = data.ContainsKey(RYConstants.kRYResponseGenderKey) ? data[RYConstants.kRYResponseGenderKey].ToString() : null;
            }
            if (inCallback != null)
            {
                inCallback(mCurrentUser != null, mCurrentUser);
            }
        });
    }

    public void FacebookLogout(Action<bool> inCallback)
    {
        FB.LogOut();
        mCurrentUser = null;
        if (inCallback != null)
        {
            inCallback(true);
        }
    }

    // Reports whether any invite went out, and to how many friends.
    public void InviteFriends(Action<bool, int> inCallback)
    {
        string message = RYLocalizationManager.SharedInstance().getLocalizedString("fb_invite_message");
        FB.AppRequest(message, null, null, null, null, string.Empty, string.Empty, (IAppRequestResult result) =>
        {
            int count = 0;
            if (!result.Cancelled && string.IsNullOrEmpty(result.Error) && result.To != null)
            {
                foreach (string friendId in result.To)
                {
                    count++;
                }
            }
            inCallback(count > 0, count);
        });
    }

    public void FeedShare(string inLink, string inLinkName, string inLinkCaption, string inLinkDescription, string inPictureUrl, Action<bool> inCallback)
    {
        FB.FeedShare(string.Empty, new Uri(inLink), inLinkName, inLinkCaption, inLinkDescription, new Uri(inPictureUrl), string.Empty, ShareCallback(inCallback));
    }

    public void FacebookShareOpenGraphStory(string inImageUrl, Action<bool> inCallback, string inTitle, string inDescription, FbShareOpenGraphType inType)
    {
        FB.ShareLink(new Uri(RYConstants.kFbAppLinkUrl), inTitle, inDescription, new Uri(inImageUrl), ShareCallback(inCallback));
    }

    public void ShareLinkWithImage(string inImageUrl, Action<bool> inCallback, string inTitle, string inDescription)
    {
        FB.ShareLink(new Uri(RYConstants.kFbAppLinkUrl), inTitle, inDescription, new Uri(inImageUrl), ShareCallback(inCallback));
    }

    FacebookDelegate<IShareResult> ShareCallback(Action<bool> inCallback)
    {
        return (IShareResult result) =>
        {
            if (inCallback != null)
            {
                inCallback(!result.Cancelled && string.IsNullOrEmpty(result.Error));
            }
        };
    }

    public void GetFacebookProfilePic(string inFbId)
    {
        FB.API("/" + inFbId + "/picture?type=square&width=128&height=128", HttpMethod.GET, (IGraphResult result) =>
        {
            if (result.Texture != null && OnProfilePicReceivedDelegate != null)
            {
                OnProfilePicReceivedDelegate(inFbId, result.Texture);
            }
        });
    }

    // A deep-link offer comes with the Facebook app link that opened the game; this build gets no app link, so no
    // offer is shown.
    public void CheckIfDeeplinkOfferDisplay(int inDeepLinkId, Action<bool> inCallback)
    {
        inCallback(false);
    }
}
