/*
 * Shows a level-map gift box as a Spine-animated object and turns a completed tap on it into a
 * reward screen, an opened gift or a timed-gift action. SetMyData stores the level and gift type,
 * then picks the skin and whether the timer is shown. OnMouseDown, OnMouseExit and OnMouseUp
 * together count a tap only when it starts and ends on the box. The box moves between two parents:
 * MoveGiftToCornar puts it under the camera controller object and tweens it to the camera's gift
 * spot, and MoveGiftToCenter returns it to a level cell. For a timed gift, the current parent
 * decides which action a tap takes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Almevia.UserInterface;
using UnityEngine.EventSystems;
using TMPro;
using UnityEngine.UI;
using Spine;
using Spine.Unity;


public class RYGiftController : MonoBehaviour
{
    [SerializeField]
    RYSpineLevelMapGiftBox rySpineLevelMapGiftBox;
    [SerializeField]
    TextMeshPro timerText = null;
    [SerializeField] GameObject timerBase = null;

	/// <summary>
	/// Local offset inside a level cell that MoveGiftToCenter tweens to; fixed in Awake.
	/// </summary>
	Vector3 GiftPossition;
	int myLevel;
	Almevia.GiftType giftType;
	/// <summary>
	/// True from a press on this collider until release or until the pointer leaves it, so dragging
	/// off the box cancels the tap.
	/// </summary>
	bool mSelected;


	void Awake()
	{
        GiftPossition = new Vector3(0f, 0.351f, -0.683f);
		// Runs at wake-up, ahead of any SetMyData skin and animation calls when the object is
		// active on creation.
		rySpineLevelMapGiftBox.AssignGiftLevelMapProperties();
    }

    public Vector3 GetGiftPossition()
	{
		return GiftPossition;
	}

	public void 	SetMyData(int levelNo, Almevia.GiftType type)
	{
		myLevel = levelNo;
		giftType = type;
		// Only the two gift types are handled; any other value keeps the current skin, animation
		// and timer visibility.
		switch(giftType)
		{
			case Almevia.GiftType.eNormalGift:
                rySpineLevelMapGiftBox.ChangeSkin("gift_box");
                rySpineLevelMapGiftBox.PlaySpineAnimation("idle", true);
                timerBase.SetActive(false);
                break;
			case Almevia.GiftType.eTimedGift:
                rySpineLevelMapGiftBox.ChangeSkin("gift_box_timer");
                rySpineLevelMapGiftBox.PlaySpineAnimation("idle", true);
                // Only timed gifts show the timer base; UpdateTime writes the countdown into its
                // text.
                timerBase.SetActive (true);
                break;
		}
	}



	public int 	GetMyLevel()
	{
		return myLevel;
	}

	public Almevia.GiftType GetMyType()
	{
		return giftType;
	}

	void OnMouseDown()
	{
		mSelected = true;
	}

	void OnMouseExit()
	{
		mSelected = false;
	}

	void OnMouseUp()
	{
        try
        {
            if (EventSystem.current != null)
            {
                // The tap is ignored when the EventSystem's selected object carries a Button, so
                // pressing a UI button over the box does not also open the gift.
                if (EventSystem.current.currentSelectedGameObject == null ||
                    EventSystem.current.currentSelectedGameObject.GetComponent<Button>() == null)
                {
                    // Requires a press that began on this box and did not leave it; the flag is
                    // cleared at once so one press gives at most one action.
                    if (!mSelected)
                        return;

                    mSelected = false;

                    RYUserInterface currentUI = RYUserInterfaceManager.SharedInstance().CURRENT_UI;
                    // Acts only when the camera is not moving, the level map is the current UI,
                    // and no tutorial, simple dialogue, progress editor or scroll lock is active.
                    if (currentUI != null && !RYEnvtCamController.SharedInstance().IsMoveInLevelMap() &&
                        currentUI.UI_STATE == UserInterfaceStates.LevelMap &&
                        !RYTutorialManager.SharedInstance().TUTORIAL_IN_VIEW &&
                        !RYUserInterfaceManager.SharedInstance().mSimpleDialogue.gameObject.activeSelf &&
                        !RYUserInterfaceManager.SharedInstance().mProgressEditUI.gameObject.activeSelf &&
                        !RYUtilities.IS_DISABLE_SCROLLING)
                    {
                        // Compares against the next playable level, LevelProgress.Count + 1. With
                        // 9 entries that is level 10: a gift on level 12 takes this branch, one on
                        // level 10 the next branch, and one on level 9 or below does nothing.
                        if ((RYUserConfigManager.SharedInstance().LevelProgress.Count + 1) < myLevel)
                        {
                            switch (GetMyType())
                            {
                                case Almevia.GiftType.eNormalGift:

                                    // The reward screen receives the level number as a string key
                                    // with the gift type, for example "12" mapped to eNormalGift.
                                    Dictionary<string, Almevia.GiftType> data = new Dictionary<string, Almevia.GiftType>();
                                    data.Add(GetMyLevel().ToString(), GetMyType());

                                    RYLevelMapScreen levelMapScreen = RYUserInterfaceManager.SharedInstance().
                                            GetAnyUSerInterfaceInHierarchy(Almevia.UserInterface.UserInterfaceStates.LevelMap).GetComponent<RYLevelMapScreen>();
                                    if (levelMapScreen != null)
                                    {
                                        // The level map's animation is reset before the reward
                                        // screen is shown over it.
                                        levelMapScreen.ResetAnimation();
                                    }

                                    RYUserInterfaceManager.SharedInstance().
                                             DisplayUserInterface(Almevia.UserInterface.UserInterfaceStates.RewardLevelMapScreen, data);

                                    break;

                                case Almevia.GiftType.eTimedGift:
                                    // A timed gift still sitting on its level cell behaves like a
                                    // normal gift; once moved under the camera object, the tap
                                    // goes to OnClickTimedGift instead.
                                    if (transform.parent != RYEnvtCamController.SharedInstance().gameObject.transform)
                                    {
                                        Dictionary<string, Almevia.GiftType> dataT = new Dictionary<string, Almevia.GiftType>();
                                        dataT.Add(GetMyLevel().ToString(), GetMyType());

                                        RYLevelMapScreen levelMapScreenT = RYUserInterfaceManager.SharedInstance().
                                                    GetAnyUSerInterfaceInHierarchy(Almevia.UserInterface.UserInterfaceStates.LevelMap).GetComponent<RYLevelMapScreen>();
                                        if (levelMapScreenT != null)
                                        {
                                            levelMapScreenT.ResetAnimation();
                                        }

                                        RYUserInterfaceManager.SharedInstance().
                                                DisplayUserInterface(Almevia.UserInterface.UserInterfaceStates.RewardLevelMapScreen, dataT);
                                    }

                                    else
                                    {
                                        RYChunkManager.SharedInstance().OnClickTimedGift();
                                    }

                                    break;
                            }
                        }

                        else if ((RYUserConfigManager.SharedInstance().LevelProgress.Count + 1) == myLevel)
                        {
                            switch (GetMyType())
                            {
                                case Almevia.GiftType.eNormalGift:

                                    // On the next playable level the gift is opened rather than
                                    // previewed.
                                    RYChunkManager.SharedInstance().OpenGiftOnThatLevel(myLevel);

                                    break;

                                case Almevia.GiftType.eTimedGift:

                                    // Same parent test as above: on a level cell the gift opens,
                                    // under the camera it goes to OnClickTimedGift.
                                    if (transform.parent != RYEnvtCamController.SharedInstance().gameObject.transform)
                                    {
                                        RYChunkManager.SharedInstance().OpenGiftOnThatLevel(myLevel);
                                    }

                                    else
                                    {
                                        RYChunkManager.SharedInstance().OnClickTimedGift();
                                    }

                                    break;
                            }
                        }
                    }
                }
            }
        }
        catch
        {
            // Any exception from the handler is caught and logged with one fixed text, so a tap
            // never throws out of this method.
            RYUtilities.LogText("Almevia : Unity Reporting : RYGiftController : OnMouseUp : NullReferenceException");
        }
    }

	public void DestroyGiftObject()
	{
        rySpineLevelMapGiftBox = null;
		// Tweens that target this transform are stopped without jumping to their end, so none keep
		// running on the destroyed object.
		DOTween.Kill(transform,false);
		Destroy(gameObject);
	}

	public void UpdateTime(string timeStr)
	{
        timerText.text = timeStr;
	}

	public void ChangeGiftPossiton()
	{
		// Only acts while the box sits in the corner under the camera; it snaps to the camera's
		// current gift position with any running tween stopped.
		if(transform.parent == RYEnvtCamController.SharedInstance().gameObject.transform)
		{
			DOTween.Kill(transform,false);
			transform.position	=	RYEnvtCamController.SharedInstance().GetGiftObjPossition();
		}
	}

	public void MoveGiftToCornar()
	{
		if(transform.parent != RYEnvtCamController.SharedInstance().gameObject.transform)
		{
			DOTween.Kill(transform,false);
			// SetParent keeps the world position by default, so the box starts its move from where
			// it was on the map.
			transform.SetParent     (RYEnvtCamController.SharedInstance().gameObject.transform);
			// Drives a 0 to 1 value over 0.6 seconds into PicPosChange; SetTarget(transform) lets
			// DOTween.Kill(transform) stop this tween with the others.
			DOTween.To(PicPosChange,0f,1.0f,0.6f).SetTarget(transform).SetEase(Ease.Linear).OnComplete(PicPosMoved);

            // Scale and tilt tween in parallel with the position move, all over 0.6 seconds.
            transform.DOScale(new Vector3(0.6f, 0.6f, 0.6f), 0.6f);
            transform.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(50.0f, 0.0f, 0.0f)), 0.6f);
        }
	}

	/// <summary>
	/// Each update closes the fraction value of the remaining gap to the camera's gift position,
	/// recomputed every call so a moving target is followed. With 10 units left at value 0.5 it
	/// moves 5; at value 1 it lands on the target.
	/// </summary>
	void PicPosChange(float value)
    {
        Vector3 myNewPossiton = RYEnvtCamController.SharedInstance().GetGiftObjPossition() - transform.position;
        transform.position    = myNewPossiton * value + transform.position;
    }

    /// <summary>
    /// Runs when the position tween completes, snapping the final position and the 50 degree tilt
    /// exactly.
    /// </summary>
    void PicPosMoved()
    {
        transform.position            = RYEnvtCamController.SharedInstance().GetGiftObjPossition();
        transform.localRotation       = Quaternion.Euler(new Vector3(50,0,0));
    }

    /// <summary>
    /// Only acts while the box is under the camera; it reparents to levelCell and tweens to
    /// GiftPossition in that cell's local space.
    /// </summary>
    public void MoveGiftToCenter(GameObject levelCell)
	{
		if(transform.parent == RYEnvtCamController.SharedInstance().gameObject.transform)
		{
			DOTween.Kill(transform,false);
			transform.SetParent     (levelCell.transform);

			transform.DOLocalMove(GetGiftPossition(),0.5f).SetEase(Ease.OutExpo);
            transform.DOScale(new Vector3(0.6f, 0.6f, 0.6f), 0.5f);
            // The tilt takes 0.6 seconds, slightly longer than the 0.5 second move and scale.
            transform.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(-40.0f, 0.0f, 0.0f)), 0.6f);
        }
	}
}
