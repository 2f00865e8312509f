using UnityEngine;
using DG.Tweening;

/// <summary>
/// The camera over the 3D environment: on the level map it flies along the worlds and the player
/// drags it within the screen range; in game play it looks at the kitchen set and moves with the
/// recipes. Gift boxes and the profile picture ride on anchors under it.
/// </summary>
public class RYEnvtCamController : MonoBehaviour
{
    public enum CameraState
    {
        eLevelMap,
        eGamePlay,
        eNewWorldOpen
    }

    private static RYEnvtCamController mGlobalRef;

    [SerializeField]
    private Transform mGiftObjAnchor;

    [SerializeField]
    private Transform mPicObjAnchor;

    /// <summary>
    /// How far the parallax push-in moves the camera forward.
    /// </summary>
    [SerializeField]
    private float mParallaxDistance = 1.5f;

    /// <summary>
    /// World units the level map moves per screen pixel dragged.
    /// </summary>
    [SerializeField]
    private float mDragSpeed = 0.05f;

    public Vector3 mLastLevelPosition;

    // The level map's chunk manager puts the camera on the map once the map is loaded.
    private CameraState mCameraState = CameraState.eGamePlay;
    private bool mIsCutScene;
    private bool mIsMoving;
    private float mMinRange;
    private float mMaxRange = float.MaxValue;
    private Vector3 mPlacedPosition;
    private Vector3 mLastMousePosition;
    private Camera mCamera;

    public static RYEnvtCamController SharedInstance()
    {
        return mGlobalRef;
    }

    void Awake()
    {
        mGlobalRef = this;
        mCamera = GetComponent<Camera>();
    }

    public float GetAspectRatio()
    {
        return mCamera != null ? mCamera.aspect : (float)Screen.width / Screen.height;
    }

    public void setCameraState(CameraState inState, bool isCutScene)
    {
        mCameraState = inState;
        mIsCutScene = isCutScene;
    }

    public void setCameraActiveState(bool isActive)
    {
        gameObject.SetActive(isActive);
    }

    public void setEnvtCamPossition(Vector3 inPosition)
    {
        transform.DOKill();
        mIsMoving = false;
        transform.position = inPosition;
        mPlacedPosition = inPosition;
    }

    public Vector3 getEnvtCamPossition()
    {
        return transform.position;
    }

    public Vector3 GetGiftObjPossition()
    {
        return mGiftObjAnchor != null ? mGiftObjAnchor.position : transform.position;
    }

    public Vector3 GetPicObjPossition()
    {
        return mPicObjAnchor != null ? mPicObjAnchor.position : transform.position;
    }

    /// <summary>
    /// Flies the level map camera to inPosition; dragging is off until it arrives. isLinear gives an
    /// even speed (the long first-launch flight), otherwise it eases out.
    /// </summary>
    public void MoveEnvtCamInLevelMap(Vector3 inPosition, float inTime, bool isLinear = false)
    {
        transform.DOKill();
        mIsMoving = true;
        transform.DOMove(inPosition, inTime).SetEase(isLinear ? Ease.Linear : Ease.OutQuad).OnComplete(() =>
        {
            mIsMoving = false;
            mPlacedPosition = transform.position;
        });
    }

    public bool IsMoveInLevelMap()
    {
        return mIsMoving;
    }

    /// <summary>
    /// Game play: moves to the next kitchen set and tells the recipe controller when it arrives.
    /// </summary>
    public void startMoveCamera(Vector3 inPosition, float inTime)
    {
        transform.DOKill();
        mIsMoving = true;
        mPlacedPosition = inPosition;
        transform.DOMove(inPosition, inTime).OnComplete(() =>
        {
            mIsMoving = false;
            GameEventManager.Instance.onEventCompleateCameraMove(false);
        });
    }

    /// <summary>
    /// The z span the player may drag the level map over.
    /// </summary>
    public void UpdateScreenRange(float inMin, float inMax)
    {
        mMinRange = inMin;
        mMaxRange = inMax;
    }

    public void StartParallaxEffect(float inDelay, float inTime)
    {
        transform.DOKill();
        transform.DOMove(mPlacedPosition + transform.forward * mParallaxDistance, inTime).SetDelay(inDelay);
    }

    public void StartParallaxEffectForWorlOpen()
    {
        setCameraState(CameraState.eNewWorldOpen, false);
        StartParallaxEffect(0f, 2f);
    }

    /// <summary>
    /// Ends a hint or cut scene: the camera goes back to where game play placed it.
    /// </summary>
    public void ResetCamHintToPlay(float inTime, Ease inEase)
    {
        transform.DOKill();
        mIsCutScene = false;
        transform.DOMove(mPlacedPosition, inTime).SetEase(inEase);
    }

    public void ResetEnvtCamera()
    {
        resetValues();
        mCameraState = CameraState.eGamePlay;
        mIsCutScene = false;
    }

    /// <summary>
    /// Stops any flight and forgets a drag in progress.
    /// </summary>
    public void resetValues()
    {
        transform.DOKill();
        mIsMoving = false;
        mPlacedPosition = transform.position;
        mLastMousePosition = Input.mousePosition;
    }

    /// <summary>
    /// On the level map: a drag moves the camera, and the worlds follow the camera wherever it is, dragged or flying.
    /// </summary>
    void Update()
    {
        if (mCameraState != CameraState.eLevelMap || mIsCutScene)
        {
            return;
        }
        if (!mIsMoving && Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0))
        {
            Vector3 position = transform.position;
            position.z = Mathf.Clamp(position.z - (Input.mousePosition.y - mLastMousePosition.y) * mDragSpeed, mMinRange, mMaxRange);
            transform.position = position;
            mPlacedPosition = position;
        }
        mLastMousePosition = Input.mousePosition;
        RYChunkManager.SharedInstance().UpdateChunks(transform.position.z);
    }
}
