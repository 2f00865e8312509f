/*
 * Places a profile picture on a level-map node and switches it between the player's look and the
 * friends' look. Awake fixes the local positions: a front and back spot for stacked friend
 * pictures and four spread slots. The Move methods snap the picture to the back spot, fan it out
 * to a slot, then tween it back after a 3 second delay. A press reports the level number and
 * whether the picture is the player's to RYChunkManager.
 */
using UnityEngine;
using DG.Tweening;

public class RYLeveMapFBPic : MonoBehaviour
{
    public GameObject pointerYou;
    public GameObject pointerFriends;
    public GameObject frameYou;
    public GameObject frameFriends;
    public SpriteRenderer profilePic;
    private Vector3 FriendFrontPicPos;
    private Vector3 FriendBackPicPos;
    private Vector3 MyPicPos;
    /// <summary>
    /// Slot 0 is the base spot, slot 1 is 1.3 to its left, slot 2 is 1.6 above, slot 3 is both;
    /// slot 3 works out to (-2.58, 1.912, 0).
    /// </summary>
    private Vector3[] PicExpandPos = new Vector3[4];
    /// <summary>
    /// Stays -1 until setLevelNo is called.
    /// </summary>
    private int levelNo = -1;

    // Use this for initialization
    void Awake()
    {
        PicExpandPos[0] = new Vector3(-1.28f, 0.312f, 0f);
        PicExpandPos[1] = PicExpandPos[0] + new Vector3(-1.3f, 0f, 0.0f);
        PicExpandPos[2] = PicExpandPos[0] + new Vector3(0f, 1.6f, 0.0f);
        PicExpandPos[3] = PicExpandPos[0] + new Vector3(-1.3f, 1.6f, 0.0f);
        FriendFrontPicPos = PicExpandPos[0];
        // Offset up and to the left of the front spot, giving (-1.39, 0.422, 0), so a picture
        // there shows behind the front one.
        FriendBackPicPos = PicExpandPos[0] + new Vector3(-0.11f, 0.11f, 0.0f);
        MyPicPos = new Vector3(1.38f, 0.312f, 0f);
    }

    public Vector3 getMyPicPos()
    {
        return MyPicPos;
    }
    public Vector3 getFriendFrontPicPos()
    {
        return FriendFrontPicPos;
    }
    public Vector3 getFriendBackPicPos()
    {
        return FriendBackPicPos;
    }
    public Vector3 getPicExpandPos(int posIndex)
    {
        // Indexes 4 and above fall back to slot 0.
        return posIndex < PicExpandPos.LongLength ? PicExpandPos[posIndex] : PicExpandPos[0];
    }

    public void setForFriends()
    {
        pointerYou.SetActive(false);
        pointerFriends.SetActive(true);

        frameYou.SetActive(false);
        frameFriends.SetActive(true);
    }
    public void setForMe()
    {
        pointerYou.SetActive(true);
        pointerFriends.SetActive(false);

        frameYou.SetActive(true);
        frameFriends.SetActive(false);
    }

    public void setProfilePic(Sprite pic)
    {
        profilePic.sprite = pic;
    }
    public void setLevelNo(int no)
    {
        levelNo = no;
    }

    void OnMouseDown()
    {
        // pointerYou being active marks this as the player's own picture, as set by setForMe or
        // setForFriends.
        RYChunkManager.SharedInstance().OnClickProfilePic(levelNo, pointerYou.activeSelf);
    }
    public void resetToPrevPos()
    {
        DOTween.Kill(transform, false);
        transform.DOLocalMove(FriendBackPicPos, 0.5f).SetEase(Ease.OutExpo);
    }
    public void MoveLeft()
    {
        // The friends pointer is hidden here and none of the Move methods turn it back on.
        pointerFriends.SetActive(false);

        DOTween.Kill(transform, false);
        // Existing tweens are stopped and the picture is snapped to the back spot, so every
        // fan-out starts from the same place.
        transform.localPosition = FriendBackPicPos;
        transform.DOLocalMove(PicExpandPos[1], 0.6f).SetEase(Ease.OutExpo);
        // Both tweens drive the local position; the return one waits 3 seconds, after the 0.6
        // second fan-out has finished.
        transform.DOLocalMove(FriendBackPicPos, 0.5f).SetDelay(3.0f).SetEase(Ease.OutExpo);
    }

    public void MoveUp()
    {
        pointerFriends.SetActive(false);
        DOTween.Kill(transform, false);
        transform.localPosition = FriendBackPicPos;
        transform.DOLocalMove(PicExpandPos[2], 0.6f).SetEase(Ease.OutExpo);
        transform.DOLocalMove(FriendBackPicPos, 0.5f).SetDelay(3.0f).SetEase(Ease.OutExpo);
    }

    public void MoveLeftUp()
    {
        pointerFriends.SetActive(false);
        DOTween.Kill(transform, false);
        transform.localPosition = FriendBackPicPos;
        transform.DOLocalMove(PicExpandPos[3], 0.6f).SetEase(Ease.OutExpo);
        transform.DOLocalMove(FriendBackPicPos, 0.5f).SetDelay(3.0f).SetEase(Ease.OutExpo);
    }
}
