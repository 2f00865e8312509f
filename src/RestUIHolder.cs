using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Chef upgrade screen: the panels faded and moved in around the chef.
/// </summary>
[System.Serializable]
public class RestUIHolder
{
	public GameObject mHeader;
	public CanvasGroup mInfo;
	public CanvasGroup mPowerPanel;
	public CanvasGroup mCardBasePanel;
	public CanvasGroup mFullUpgrade;
	public CanvasGroup mUpgradeMeterPanel;
	public CanvasGroup mBackGroundBg;
	public CanvasGroup mTextAnimBg;
	public CanvasGroup mBottom;
	public GameObject mGlowList;
	public GameObject mChefLine;
	public Image mUpgradeButton;
}
