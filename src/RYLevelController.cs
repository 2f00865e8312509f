/*
 * Sets up one level node on the map and turns a tap on it into a level-button event. SetLevelData
 * treats the node as unlocked when a sprite is passed, shows its number, and asks RYChunkManager
 * for glow and medals, then adds a gift box and a paygate when either is configured for the level.
 * OnMouseDown records where a press started and OnMouseUp fires the event only for a short tap
 * above the bottom band of the screen. Paygate levels fire the event even when the normal tap
 * conditions fail.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RYLevelController : MonoBehaviour
{
    int LevelNo;
    bool isUnlock;
    private Vector3 touchPosPressed;
    private Vector3 touchPodReleased;
    RYLevelMapMedals medalObj;
    
    TextMeshProUGUI myText = null;

    /// <summary>
    /// Percentage of the screen height, from the bottom, where a release never counts as a level
    /// tap.
    /// </summary>
    private float percentValueCovered = 10.42f;

    /// <summary>
    /// Four profile-picture slots filled by SetProfilePic; its index must be 0 to 3.
    /// </summary>
    GameObject[] picHolder = new GameObject[4];

    public void SetLevelData(int levelNo, Sprite unlockSprite, bool isCurrentLevel, int lastUnlockLevel, 
        TextMeshProUGUI textmesh, Transform ParentCanvas)
    {
        LevelNo = levelNo;
        // A null sprite means locked: no number and no medals, and myText stays null, so
        // SetTextEnable and GetTextMeshTransform need an unlocked node.
        if (unlockSprite != null)
        {
            isUnlock = true;
            GetComponent<SpriteRenderer>().sprite = unlockSprite;

            myText = textmesh;
            myText.transform.gameObject.SetActive(true);
            myText.text = levelNo.ToString();


            // The current level gets the glow; its medals are created only once IsCrossLastLevel
            // is true.
            if (isCurrentLevel)
            {
                RYChunkManager.SharedInstance().SetGlowData(gameObject);

                if(RYChunkManager.SharedInstance().IsCrossLastLevel())
                {
                    int levelBadgeCount = RYUserConfigManager.SharedInstance().getUserBadgeCountForLevel(levelNo);
                    RYChunkManager.SharedInstance().CreateMedals(this, levelBadgeCount, true, ParentCanvas);
                }
            }


            else
            {
                int levelBadgeCount = RYUserConfigManager.SharedInstance().getUserBadgeCountForLevel(levelNo);
                bool tempCanTryBadge = false;

                // Only the level just below lastUnlockLevel may try for a badge; with
                // lastUnlockLevel 8, level 7 gets true.
                if (!RYChunkManager.SharedInstance().IsCrossLastLevel() && lastUnlockLevel - 1 == levelNo)
                {
                    tempCanTryBadge = true;
                }

                RYChunkManager.SharedInstance().CreateMedals(this, levelBadgeCount, tempCanTryBadge, ParentCanvas);
            }
        }

        List<Almevia.GiftType> levelIdWiseGiftBox = RYGiftManager.SharedInstance().getGiftBoxesForLevel(LevelNo);
        int giftCount = levelIdWiseGiftBox.Count;
        // Only the first gift listed for the level gets a box.
        if (levelIdWiseGiftBox != null && giftCount > 0)
        {
            RYChunkManager.SharedInstance().CreateGiftBox(levelIdWiseGiftBox[0], gameObject, levelNo);
        }

        List<int> tempPayGate = RYPayGateManager.SharedInstance().PayGateLevel();
        // The count is read once, and the loop stops at the first match, so a level gets at most
        // one paygate.
        for (int i = 0, axis = tempPayGate.Count; i < axis; i++)
        {
            if (levelNo == tempPayGate[i])
            {
                RYChunkManager.SharedInstance().CreatePaygate(gameObject, levelNo);
                break;
            }
        }
    }

    public void SetTextEnable(bool isEnable)
    {
        myText.transform.gameObject.SetActive(isEnable);
    }

    public Transform GetTextMeshTransform()
    {
        return myText.transform;
    }

    void OnMouseUp()
    {
        if (isUnlock && RYChunkManager.SharedInstance().getLevelClickAlow() 
        && !RYSpecialEventManager.SharedInstance().IS_ASSET_BUNDLE_DOWNLOADING)
        {
            touchPodReleased = Input.mousePosition;
            // With a screen height of 1920 the cut-off is about 200 pixels; the release must be
            // above it and within 10 pixels of the press.
            float ValueConvertedToPersentage = Screen.height * percentValueCovered / 100;
            if (touchPodReleased.y > ValueConvertedToPersentage && Vector3.Distance(touchPosPressed, touchPodReleased) < 10)
            {

                GameEventManager.Instance.onLevelButtonPressed(LevelNo);
            }
        }
        else
        {
            // Reached when the node is locked, level clicks are not allowed or a download is
            // running; paygate levels still fire the event here, with no position check.
            List<int> tempPayGate = RYPayGateManager.SharedInstance().PayGateLevel();
            for (int i = 0; i < tempPayGate.Count; i++)
            {
                if (LevelNo == tempPayGate[i])
                {
                    GameEventManager.Instance.onLevelButtonPressed(LevelNo);
                }
            }

        }
    }

    void OnMouseDown()
    {
        // The press is recorded only for unlocked nodes, the same ones the release check accepts.
        if (isUnlock)
            touchPosPressed = Input.mousePosition;
    }

    public void SetProfilePic(int index, GameObject obj)
    {
        picHolder[index] = obj;
    }

    public GameObject [] GetProfilePicObj()
    {
        return picHolder;
    }

    public void setMedalObj(RYLevelMapMedals obj)
    {
        medalObj = obj;
    }

    public RYLevelMapMedals getMedalObj()
    {
        return medalObj;
    }
}
