/*
 * Wraps the SkeletonAnimation component on the same GameObject for subclasses: they assign a
 * SkeletonDataAsset through AnimationModel, then start clips with PlayAnimation or queue them with
 * AddAnimation, all on track 0. Complete and Start events from the Spine AnimationState pass
 * through two private handlers to a single stored callback each, so the most recently stored
 * callback receives every event, whichever clip raised it. Callbacks get true from real events and
 * false from AddAnimation when the requested name is not in the skeleton. The skin, color, alpha
 * and time scale helpers act directly on the component's skeleton and need the component to be
 * present.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using System;

public class RYSpineAnimationModel : MonoBehaviour {

    [SpineAnimation]
    private string mAnimationName;

    [SpineSkin]
    private string mModelSkin = "default";
    /// <summary>
    /// Kept from the latest play or queue call; only the PlayAnimation overload without randomize
    /// pushes the time scale to the component.
    /// </summary>
    private bool mAnimationShouldLoop;
    private float mAnimationTimeScale = 1.0f;

    private bool mSetUpPose;

    /// <summary>
    /// Set only through AnimationModel; the play methods do nothing while it is null.
    /// </summary>
    private SkeletonDataAsset mModelDataAsset;

    private SkeletonAnimation mSpineAnimationComponent;

    /// <summary>
    /// One slot each serves all clips: a non-null callback passed later replaces the earlier one,
    /// and a null one leaves it in place.
    /// </summary>
    private System.Action<bool> mOnLoopAnimComplete;
    private System.Action<bool> mOnLoopAnimStart;

    private void OnEnable()
    {
        // The AnimationModel setter repeats this lookup for calls made before the object has been
        // enabled.
        mSpineAnimationComponent = GetComponent<SkeletonAnimation>();
    }

    public void OnDestroy()
    {
        // Unhooking stops the state's events from reaching this destroyed object; the state check
        // skips a component that never built its state. Removing a handler that was never added
        // has no effect.
        if (mSpineAnimationComponent != null && mSpineAnimationComponent.state != null)
        {
            mSpineAnimationComponent.state.Start -= HandleStartDelegate;
            mSpineAnimationComponent.state.Complete -= HandleCompleteDelegate;
        }
    }

    public void SetRendering(bool value)
    {
        if (mSpineAnimationComponent != null)
        {
        }
    }

    protected SkeletonDataAsset AnimationModel
    {
        get { return mModelDataAsset; }
        set
        {
            if (mSpineAnimationComponent == null)
            {
                mSpineAnimationComponent = GetComponent<SkeletonAnimation>();
            }

            // Clearing the animation and skin names before swapping the data asset keeps names
            // from the previous skeleton from being applied to the new one.
            mSpineAnimationComponent.AnimationName = null;
            mSpineAnimationComponent.initialSkinName = null;
            mModelDataAsset = value;
            mSpineAnimationComponent.skeletonDataAsset = value;
        }
    }

    protected SkeletonAnimation SpineAnimationComponent
    {
        get { return mSpineAnimationComponent; }
        set
        {
            mSpineAnimationComponent = value;
        }
    }

    /// <summary>
    /// Queues a clip on track 0 after whatever is playing, with no delay. When the name is missing
    /// from the current skeleton, or no component is cached, the callback gets false at once and
    /// nothing is queued. When the name exists but no data asset has been assigned, nothing happens
    /// and no callback fires.
    /// </summary>
    public void AddAnimation(string inAnimName, System.Action<bool> inOnAnimLoopComplete = null, bool inLoop = false, float inTimeScale = 1.0f, bool setUpPose = true, System.Action<bool> inOnAnimLoopStart = null)
    {
        string[] availableAnimNames = GetAnimationNames();
        bool requestedAnimationNameAvailable = false;
        if (availableAnimNames != null)
        {
            for (int i = 0; i < availableAnimNames.Length; i++)
            {
                if (availableAnimNames[i] == inAnimName)
                {
                    requestedAnimationNameAvailable = true;
                    break;
                }
            }
        }

        if (requestedAnimationNameAvailable == true)
        {
            if (mSpineAnimationComponent != null && mModelDataAsset != null)
            {
                if (inOnAnimLoopStart != null)
                {
                    mOnLoopAnimStart = inOnAnimLoopStart;
                }

                mAnimationName = inAnimName;
                mAnimationTimeScale = inTimeScale;
                mAnimationShouldLoop = inLoop;
                // The setup pose is applied now, while the current clip may still be playing, not
                // when the queued clip starts.
                if (setUpPose)
                {
                    mSpineAnimationComponent.Skeleton.SetToSetupPose();
                }
                // Removing before adding keeps each handler subscribed exactly once, however many
                // calls are made.
                mSpineAnimationComponent.state.Start -= HandleStartDelegate;
                mSpineAnimationComponent.state.Start += HandleStartDelegate;
                mSpineAnimationComponent.state.Complete -= HandleCompleteDelegate;
                mSpineAnimationComponent.state.Complete += HandleCompleteDelegate;
                TrackEntry queuedEntry = mSpineAnimationComponent.state.AddAnimation(0, mAnimationName, inLoop, 0);
                // The callback takes over when the queued clip starts, so the clip still playing
                // ends with its own caller's callback. A null callback keeps the previously stored
                // one, so an earlier caller's callback can still fire for this clip.
                if (inOnAnimLoopComplete != null)
                {
                    queuedEntry.Start += delegate { mOnLoopAnimComplete = inOnAnimLoopComplete; };
                }
            }
        }
        else
        {
            if(inOnAnimLoopComplete != null)
            {
                inOnAnimLoopComplete(false);
            }
        }
    }

    /// <summary>
    /// Replaces whatever plays on track 0: it clears the track, sets the clip, and calls Update(0f)
    /// so the clip is applied to the skeleton at once rather than on the next frame. This overload
    /// does not apply inTimeScale to the component.
    /// </summary>
    protected void PlayAnimation(bool randomize, string inAnimName, System.Action<bool> inOnAnimLoopComplete, bool inLoop = false, float inTimeScale = 1.0f, bool setUpPose = true, System.Action<bool> inOnAnimLoopStart = null)
    {
        if (mSpineAnimationComponent != null && mModelDataAsset != null)
        {
            if (inOnAnimLoopComplete != null)
            {
                mOnLoopAnimComplete = inOnAnimLoopComplete;
            }

            if (inOnAnimLoopStart != null)
            {
                mOnLoopAnimStart = inOnAnimLoopStart;
            }

            mAnimationName = inAnimName;
            mAnimationTimeScale = inTimeScale;
            mAnimationShouldLoop = inLoop;
            if (setUpPose)
            {
                mSpineAnimationComponent.Skeleton.SetToSetupPose();
            }
            mSpineAnimationComponent.state.ClearTrack(0);
            mSpineAnimationComponent.state.Complete -= HandleCompleteDelegate;
            mSpineAnimationComponent.state.Complete += HandleCompleteDelegate;
            mSpineAnimationComponent.state.Start -= HandleStartDelegate;
            mSpineAnimationComponent.state.Start += HandleStartDelegate;
            if (!randomize)
            {
                mSpineAnimationComponent.state.SetAnimation(0, mAnimationName, mAnimationShouldLoop);
            }
            else
            {
                mSpineAnimationComponent.state.SetAnimation(0, randomize, mAnimationName, mAnimationShouldLoop);
            }
            mSpineAnimationComponent.Update(0f);
        }
    }

    /// <summary>
    /// Sets the clip on track 0 without clearing the track first or forcing an immediate update,
    /// and applies inTimeScale to the whole component. It is the only method that records
    /// setUpPose.
    /// </summary>
    protected void PlayAnimation(string inAnimName, System.Action<bool> inOnAnimLoopComplete, bool inLoop = false, float inTimeScale = 1.0f, bool setUpPose = true, System.Action<bool> inOnAnimLoopStart = null)
    {
        if (mSpineAnimationComponent != null && mModelDataAsset != null)
        {
            if (inOnAnimLoopComplete != null)
            {
                mOnLoopAnimComplete = inOnAnimLoopComplete;
            }

            if (inOnAnimLoopStart != null)
            {
                mOnLoopAnimStart = inOnAnimLoopStart;
            }

            mAnimationName = inAnimName;
            mAnimationTimeScale = inTimeScale;
            mAnimationShouldLoop = inLoop;
            mSetUpPose = setUpPose;
            if (setUpPose)
            {
                mSpineAnimationComponent.Skeleton.SetToSetupPose();
            }
            mSpineAnimationComponent.AnimationState.Complete -= HandleCompleteDelegate;
            mSpineAnimationComponent.AnimationState.Complete += HandleCompleteDelegate;
            mSpineAnimationComponent.AnimationState.Start -= HandleStartDelegate;
            mSpineAnimationComponent.AnimationState.Start += HandleStartDelegate;
            mSpineAnimationComponent.timeScale = mAnimationTimeScale;
            mSpineAnimationComponent.AnimationState.SetAnimation(0, mAnimationName, mAnimationShouldLoop);
        }
    }

    /// <summary>
    /// Resets to the setup pose after swapping the skin, so no attachments from the old skin
    /// remain. Storing initialSkinName keeps this skin when the component is reinitialized.
    /// </summary>
    protected void ChangeSkin(string inSkinName)
    {
        if (mSpineAnimationComponent != null)
        {
            mModelSkin = inSkinName;
            mSpineAnimationComponent.Skeleton.Skin = mSpineAnimationComponent.Skeleton.Data.FindSkin(mModelSkin);
            mSpineAnimationComponent.skeleton.SetToSetupPose();
            mSpineAnimationComponent.initialSkinName = mModelSkin;
        }
    }

    /// <summary>
    /// Reads Count rather than Items.Length because the Items array behind Spine's ExposedList can
    /// be longer than the number of entries. Returns null when no component is cached.
    /// </summary>
    protected string[] GetAnimationNames()
    {
        string[] animSpineNameArray = null;
        Spine.Animation[] spineAnim = null;
        if (mSpineAnimationComponent != null)
        {
            spineAnim = mSpineAnimationComponent.Skeleton.Data.Animations.Items;
            int animCount = mSpineAnimationComponent.Skeleton.Data.Animations.Count;
            animSpineNameArray = new string[animCount];
            for (int i = 0; i < animCount; i++)
            {
                animSpineNameArray[i] = spineAnim[i].Name;
            }
        }
        return animSpineNameArray;
    }

    protected string[] GetSkinNames()
    {
        Spine.Skin[] spineSkinArray = null;
        string[] spineSkinNames = null;
        if (mSpineAnimationComponent != null)
        {
            spineSkinArray = mSpineAnimationComponent.Skeleton.Data.Skins.Items;
            int skinCount = mSpineAnimationComponent.Skeleton.Data.Skins.Count;
            spineSkinNames = new string[skinCount];
            for (int i = 0; i < skinCount; i++)
            {
                spineSkinNames[i] = spineSkinArray[i].Name;
            }
        }
        return spineSkinNames;
    }

    /// <summary>
    /// Returns the list's backing Items array itself, so its length can exceed Skeleton.Slots.Count
    /// and entries past that count may be null or stale.
    /// </summary>
    protected Slot[] GetSlots()
    {
        Slot[] slotArray = null;
        if (mSpineAnimationComponent != null)
        {
            slotArray = mSpineAnimationComponent.Skeleton.Slots.Items;
        }
        return slotArray;
    }

    /// <summary>
    /// The track entry is ignored. A looping clip raises Complete at the end of every loop, so the
    /// callback can fire many times for one clip.
    /// </summary>
    private void HandleCompleteDelegate(TrackEntry inEntry)
    {
        if (mOnLoopAnimComplete != null)
        {
            mOnLoopAnimComplete(true);
        }
    }

    private void HandleStartDelegate(TrackEntry inEntry)
    {
        if (mOnLoopAnimStart != null)
        {
            mOnLoopAnimStart(true);
        }
    }

    /// <summary>
    /// Clears the cached data of each atlas asset and of the skeleton data asset, then rebuilds the
    /// component with Initialize(true) so it reloads from those assets, and enables it again. The
    /// component must already be cached.
    /// </summary>
    protected void ReAssignTheModelAsset()
    {
        if(mSpineAnimationComponent.skeletonDataAsset != null)
        {
            foreach (AtlasAsset atlasAsset in mSpineAnimationComponent.skeletonDataAsset.atlasAssets)
            {
                if (atlasAsset != null)
                {
                    atlasAsset.Clear();
                }
            }

            mSpineAnimationComponent.skeletonDataAsset.Clear();
        }

        mSpineAnimationComponent.Initialize(true);
        mSpineAnimationComponent.enabled = true;
    }

    protected void ReInitialize()
    {
        mSpineAnimationComponent.Initialize(true);
    }

    /// <summary>
    /// Builds a new Color from the skeleton's current RGBA tint each time it is read.
    /// </summary>
    public Color SPINE_COLOR { get { return new Color(mSpineAnimationComponent.Skeleton.R, mSpineAnimationComponent.Skeleton.G, mSpineAnimationComponent.Skeleton.B, mSpineAnimationComponent.Skeleton.A); } }

    public void ChangeColor(Color inColor)
    {
        mSpineAnimationComponent.Skeleton.SetColor(inColor);
    }

    /// <summary>
    /// Example: a tint of (1, 0.5, 0.5, 1) with alpha 0.3 becomes (1, 0.5, 0.5, 0.3), so only the
    /// alpha changes.
    /// </summary>
    public void ChangeAlpha(float alpha)
    {
        Color skeletonColor = SPINE_COLOR;
        skeletonColor.a = alpha;
        ChangeColor(skeletonColor);
    }

    /// <summary>
    /// Sets the speed of the whole component, affecting every track, and leaves the stored
    /// mAnimationTimeScale unchanged.
    /// </summary>
    public void ChangeTimeScale(float time)
    {
        mSpineAnimationComponent.timeScale = time;
    }
}
