/*
 * Pooled spatula animation. startPickAnimation shows the object, marks it busy, draws it at
 * sorting order 23 and plays the "lifting_c" Spine animation. When that completes, the stored
 * callback runs and the spatula is freed and hidden, so isAvailable reports it ready for reuse.
 */
using System;
using Almevia;
using UnityEngine;

public class RYSpatula : RYSpineAnimationModel
{
    private bool m_IsInUse = false;
    public cellSpinAnimationModel m_cellSpinModel;
    [SerializeField]
    private Renderer m_renderer;
    private Action m_callback;
    public bool isAvailable()
    {
        return !m_IsInUse;
    }

    private void OnEnable()
    {
        try
        {
            // A failure, such as a missing SkeletonAnimation component, is ignored and
            // AnimationModel is left unchanged.
            AnimationModel = GetComponent<Spine.Unity.SkeletonAnimation>().skeletonDataAsset;
        }
        catch
        {
        }
    }

    private void onAnimationComplete(bool val)
    {
        if(m_callback != null)
        {
            m_callback();
        }
        m_IsInUse = false;
        gameObject.SetActive(false);
    }

    public void startPickAnimation(Action onComplete) // GAMEFG-138
    {
        gameObject.SetActive(true);
        m_IsInUse = true;
        m_renderer.sortingOrder = 23;
        m_callback = onComplete;
        PlayAnimation("lifting_c",onAnimationComplete);
    }

}
