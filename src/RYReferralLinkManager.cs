using System;

// The game's refer-a-friend links. It answers in place of the outside link service, which has no stand-in in stubs/:
// no install or referral reward is ever owed.
public class RYReferralLinkManager
{
    static RYReferralLinkManager mGlobalRef;

    public static RYReferralLinkManager SharedInstance()
    {
        if (mGlobalRef == null)
        {
            mGlobalRef = new RYReferralLinkManager();
        }
        return mGlobalRef;
    }

    public int GET_INSTALL_REWARD
    {
        get { return 0; }
    }

    public int GET_REFERRAL_REWARD
    {
        get { return 0; }
    }

    // The fetch fails: there is no service to ask.
    public void FetchCreditRewards(Action<bool> inCallback)
    {
        if (inCallback != null)
        {
            inCallback(false);
        }
    }
}
