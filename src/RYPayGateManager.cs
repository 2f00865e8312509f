using System;
using System.Collections.Generic;
using Almevia;
using MiniJSON;

/// <summary>
/// Pay gates: the levels listed in paygate_details ("levels": [40, 80]) stay locked until the
/// player unlocks them; the unlocked ones are kept by RYUserConfigManager.
/// </summary>
public class RYPayGateManager
{
    private static RYPayGateManager mGlobalRef;

    private List<int> mPayGateLevels = new List<int>();

    private RYPayGateManager()
    {
        Dictionary<string, object> config = Json.Deserialize(RYUtilities.LoadFromFile(RYConstants.kRYPayGateDetails)) as Dictionary<string, object>;
        if (config != null && config.ContainsKey("levels"))
        {
            foreach (object level in config["levels"] as List<object>)
            {
                mPayGateLevels.Add(Convert.ToInt32(level));
            }
        }
    }

    public static RYPayGateManager SharedInstance()
    {
        if (mGlobalRef == null)
        {
            mGlobalRef = new RYPayGateManager();
        }
        return mGlobalRef;
    }

    public List<int> PayGateLevel()
    {
        return new List<int>(mPayGateLevels);
    }

    public bool isPayGateLevel(int inLevel)
    {
        return mPayGateLevels.Contains(inLevel);
    }

    /// <summary>
    /// A level that is no pay gate counts as unlocked.
    /// </summary>
    public bool isPaygateUnlocked(int inLevel)
    {
        return !isPayGateLevel(inLevel) || RYUserConfigManager.SharedInstance().isPayGateUnlocked(inLevel);
    }
}
