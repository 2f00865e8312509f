using System;
using System.Collections.Generic;
using UnityEngine;
using Almevia;

/// <summary>
/// The Facebook-friend features over the game server: leaderboards, friends' levels and social
/// gifts. Every request needs a Facebook login; the friend ids come with the server's gift answers.
/// </summary>
public class RYSocialItemManager
{
    private static RYSocialItemManager mGlobalRef;

    private List<string> mFriendIds = new List<string>();

    public static RYSocialItemManager SharedInstance()
    {
        if (mGlobalRef == null)
        {
            mGlobalRef = new RYSocialItemManager();
        }
        return mGlobalRef;
    }

    private static Dictionary<string, object> Data(RYServerResponse inResponse)
    {
        return inResponse.m_status == eResponseStatus.Success ? inResponse.m_data as Dictionary<string, object> : null;
    }

    private static List<object> List(Dictionary<string, object> inData, string inKey)
    {
        return inData != null && inData.ContainsKey(inKey) ? inData[inKey] as List<object> : null;
    }

    /// <summary>
    /// The rows of the answer's list inKey, each made by inMake; null when the answer has no such list (it failed).
    /// </summary>
    private static List<T> Rows<T>(RYServerResponse inResponse, string inKey, Func<Dictionary<string, object>, T> inMake)
    {
        List<object> rows = List(Data(inResponse), inKey);
        return rows == null ? null : rows.ConvertAll(row => inMake(row as Dictionary<string, object>));
    }

    /// <summary>
    /// Sends the player's best score of every finished level.
    /// </summary>
    public void SetUserLeaderboard()
    {
        Dictionary<string, object> scores = new Dictionary<string, object>();
        foreach (KeyValuePair<string, object> level in RYUserConfigManager.SharedInstance().LevelProgress)
        {
            Dictionary<string, object> info = level.Value as Dictionary<string, object>;
            if (info != null && info.ContainsKey("score"))
            {
                scores[level.Key] = info["score"];
            }
        }
        RYServerInterface.SharedInstance().SetUserLeaderboard(scores, (RYServerResponse resp) => { });
    }

    /// <summary>
    /// Sends the player's total score in the running special event.
    /// </summary>
    public void SetSpeccialEventLeaderboard()
    {
        long total = 0;
        foreach (KeyValuePair<string, object> level in RYUserConfigManager.SharedInstance().SpecialEventLevelProgress)
        {
            Dictionary<string, object> info = level.Value as Dictionary<string, object>;
            if (info != null && info.ContainsKey("score"))
            {
                total += Convert.ToInt64(info["score"]);
            }
        }
        object eventId = RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventID);
        RYServerInterface.SharedInstance().SetSpecialEventUserLeaderboard(total, eventId == null ? null : eventId.ToString(), (RYServerResponse resp) => { });
    }

    /// <summary>
    /// The friends' scores on the current level, best first.
    /// </summary>
    public void GetUserLeaderboard(Action<bool, List<RYLeaderboardFriendInfo>> inCallback)
    {
        RYServerInterface.SharedInstance().GetUserLeaderboard(RYGamePlayer.SharedInstance().CURRENT_LEVEL, mFriendIds, (RYServerResponse resp) =>
        {
            List<RYLeaderboardFriendInfo> result = Rows(resp, "leaderboard", entry => new RYLeaderboardFriendInfo(entry["user_id"].ToString(), entry["user_name"].ToString(), Convert.ToInt64(entry["score"])));
            if (result != null)
            {
                result.Sort((a, b) => b.GetScore.CompareTo(a.GetScore));
            }
            inCallback(result != null, result);
        });
    }

    /// <summary>
    /// The last level each friend finished, for their pictures on the map.
    /// </summary>
    public void GetFriendsLevels(Action<bool, List<RYFriendLevelInfo>> inCallback)
    {
        RYServerInterface.SharedInstance().GetFriendsLevels(mFriendIds, (RYServerResponse resp) =>
        {
            List<RYFriendLevelInfo> result = Rows(resp, "friend_levels", entry => new RYFriendLevelInfo(entry["user_id"].ToString(), Convert.ToInt32(entry["level"])));
            inCallback(result != null, result);
        });
    }

    /// <summary>
    /// How many gifts friends sent the player; the answer also names the player's friends.
    /// </summary>
    public void GetSocialGiftsCount(Action<bool, int> inCallback)
    {
        RYServerInterface.SharedInstance().GetUserSocialGiftsCount((RYServerResponse resp) =>
        {
            Dictionary<string, object> data = Data(resp);
            if (data == null || !data.ContainsKey("gift_count"))
            {
                inCallback(false, 0);
                return;
            }
            List<object> friends = List(data, "friend_ids");
            if (friends != null)
            {
                mFriendIds = friends.ConvertAll(id => id.ToString());
            }
            inCallback(true, Convert.ToInt32(data["gift_count"]));
        });
    }

    /// <summary>
    /// The gifts and requests friends sent the player.
    /// </summary>
    public void GetSocialGifts(Action<bool, List<RYGiftInfo>> inCallback)
    {
        RYServerInterface.SharedInstance().GetUserSocialGifts((RYServerResponse resp) =>
        {
            List<RYGiftInfo> result = Rows(resp, "gifts", entry => new RYGiftInfo(entry[RYConstants.kServerMessageDataGiftObjId].ToString(),
                (SocialItem)Convert.ToInt32(entry[RYConstants.kServerMessageDataGiftItemType]),
                (SocialItemStatus)Convert.ToInt32(entry[RYConstants.kServerMessageDataGiftItemStatus]),
                entry[RYConstants.kServerMessageDataGiftFriendId].ToString(), entry[RYConstants.kServerMessageDataGiftFriendName].ToString(),
                (FbGenderType)Convert.ToInt32(entry[RYConstants.kServerMessageDataGiftGenderType])));
            inCallback(result != null, result);
        });
    }

    /// <summary>
    /// A gift can be asked of each friend once a day: on a new day the list of asked friends is
    /// cleared.
    /// </summary>
    public void ValidateDateForGifts()
    {
        string today = DateTime.Now.Date.ToString();
        if (PlayerPrefs.GetString("gift_request_date", string.Empty) != today)
        {
            RYUserConfigManager.SharedInstance().SaveRequestedUserId(null, true);
            PlayerPrefs.SetString("gift_request_date", today);
        }
    }
}
