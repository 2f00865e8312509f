/*
 * Runs the level-complete celebration and the short kitchen cut scenes, using a chef character and
 * three extra characters. initializeAlertPanel hides or shrinks everything and records where each
 * character sits. ResetBob and ResetGingiMan use those records later, so initializeAlertPanel must
 * run first. For the celebration, startTextAnimation fades two backgrounds in and out, spins a ray
 * effect and plays a Spine animation; when that animation completes, the grid manager's
 * levelCompleteRewards coroutine starts. For a cut scene, StartCutSceneAnimation moves the
 * characters under the current kitchen set and starts PlayCutScene, a timed coroutine that ends by
 * hiding the extras and raising the cut-scene-complete event. StopPlayCutScene cuts that coroutine
 * short through the stored coroutine handle and the smoke flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TextFx;
using Spine.Unity;
using Spine;
using TMPro;
using DG.Tweening;

public class RYLevelCompleteAlertScreen : MonoBehaviour
{
    #region Member Declarations

    [SerializeField]
    private TMPro.TextMeshProUGUI m_levelCompletedText;
    [SerializeField]
    private RYHintBobController m_ryChefAnimationHint;
    [SerializeField]
    private RYHintBobController m_GingiManAnimation;
    [SerializeField]
    private RYHintBobController m_HumpyAnimation;
    [SerializeField]
    private RYHintBobController m_GummyBearAnimation;
    [SerializeField]
    public SkeletonGraphic mLevelCompleteFantasticChef;
    [SerializeField]
    public SpriteRenderer mWhiteBg;
    [SerializeField]
    public SpriteRenderer mPurpleBg;
    [SerializeField]
    public ParticleSystem mRayParticleEffect;

    [SerializeField]
    private TextFxTextMeshProUGUI mFantasticText;

    RectTransform teamRect;
    float rectWidth;
    Vector3 bobPos;
    Vector3 GingiInitialPos;
    Vector3 HumpyInitialPos;
    Vector3 GummyInitialPos;
    /// <summary>
    /// Set by StopPlayCutScene and cleared each time PlayCutScene starts; PlayCutScene checks it
    /// before raising the completion event.
    /// </summary>
    private bool isStopCalled;
    /// <summary>
    /// Handle of the running PlayCutScene coroutine, kept so StopPlayCutScene can stop that exact
    /// run.
    /// </summary>
    private Coroutine m_playCutSceneRoutine;
    /// <summary>
    /// True only between the two smoke events of the level 2 scene, so a stop in that window knows
    /// the smoke must be lowered.
    /// </summary>
    private bool m_isSmokeRaised;

    #endregion

    #region public_methods

    /// <summary>
    /// Prepares the panel before use. Both backgrounds keep their colour but get alpha 0, so the
    /// later DOFade calls fade them in from fully transparent. Each character's world position is
    /// recorded here; if ResetBob or ResetGingiMan ran first, they would move the characters to the
    /// default zero vector.
    /// </summary>
    public void initializeAlertPanel()
    {
        mRayParticleEffect.gameObject.SetActive(false);
        mPurpleBg.color = new Color(105.0f / 255.0f, 53.0f / 255.0f, 144.0f / 255.0f, 0);
        mWhiteBg.color = new Color(1.0f, 1.0f, 1.0f, 0);

        mLevelCompleteFantasticChef.gameObject.SetActive(false);

        m_ryChefAnimationHint.gameObject.SetActive(false);
        bobPos = m_ryChefAnimationHint.transform.position;

        m_GingiManAnimation.gameObject.SetActive(true);
        // The extras stay active but are hidden by a zero scale, so a cut scene can show them just
        // by scaling them up.
        m_GingiManAnimation.transform.localScale = Vector3.zero;
        GingiInitialPos = m_GingiManAnimation.transform.position;

        m_HumpyAnimation.gameObject.SetActive(true);
        m_HumpyAnimation.transform.localScale = Vector3.zero;
        HumpyInitialPos = m_HumpyAnimation.transform.position;

        m_GummyBearAnimation.gameObject.SetActive(true);
        m_GummyBearAnimation.transform.localScale = Vector3.zero;
        GummyInitialPos = m_GummyBearAnimation.transform.position;
    }

    public void ShowLevelCompleteAlert()
    {
        // The bonus star is hidden first so it does not stay on screen behind the alert.
        RYGameSceneManager.SharedInstance().mGridManager.hideBonusStar();
        slideInAlertPanel();
    }

    private void slideInAlertPanel()
    {
    }

    void slideInAnimationComplete()
    {
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_welldone_panel_01, false, 0.0f, 1.0f, 1.0f);
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_nomovesdrop_01, false, 0.0f, 1.0f, 1.0f);
        StartCoroutine(slideOutGoalPanel());
    }

    /// <summary>
    /// Waits 1.5 seconds in total before the rotating burst plays, placed 60 units below this
    /// object, then 1 more second before the sliding sound. The full sequence is about 2.5 seconds
    /// after AnimateBob.
    /// </summary>
    IEnumerator slideOutGoalPanel()
    {
        AnimateBob();
        yield return new WaitForSeconds(0.5f);
        yield return new WaitForSeconds(1.0f);
        RYUserInterfaceManager.SharedInstance().PlayParticle(RYCellDisplayManager.SharedInstance().GetParticles(RYCellDisplayManager.Particles.eRotatingBurst), transform, new Vector3(0f, -60f, 0f), 5.0f);
        yield return new WaitForSeconds(1.0f);
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_goal_panel_sliding_in_01, false, 0.0f, 1.0f, 1.0f);
    }

    /// <summary>
    /// Hands control to the grid manager's rewards coroutine, started on this component.
    /// </summary>
    void slideOutAnimationComplete()
    {
        StartCoroutine(RYGameSceneManager.SharedInstance().mGridManager.levelCompleteRewards());
    }

    private void AnimateBob()
    {
    }

    /// <summary>
    /// Puts the chef back in its recorded place, hidden and under this object again, and then does
    /// the same for the extras. Scale and active state of the extras are left as they are.
    /// </summary>
    public void ResetBob()
    {
        m_ryChefAnimationHint.gameObject.SetActive(false);
        m_ryChefAnimationHint.transform.position = bobPos;
        m_ryChefAnimationHint.transform.SetParent(this.transform);
        ResetGingiMan();
    }

    /// <summary>
    /// Restores only position and parent. Positions are set before reparenting, so the recorded
    /// world positions hold under the new parent.
    /// </summary>
    public void ResetGingiMan()
    {
        m_GingiManAnimation.transform.position = GingiInitialPos;
        m_GingiManAnimation.transform.SetParent(this.transform);
        m_HumpyAnimation.transform.position = HumpyInitialPos;
        m_HumpyAnimation.transform.SetParent(this.transform);
        m_GummyBearAnimation.transform.position = GummyInitialPos;
        m_GummyBearAnimation.transform.SetParent(this.transform);
    }

    /// <summary>
    /// The chef, and for the GingiMan scene also the three extras, are parented to the current
    /// kitchen set so they move and sort with it. The chef animation starts at once. In the
    /// GingiMan scene the chef starts at zero scale and PlayCutScene grows it to 0.38 after one
    /// second; the other scenes show it at 0.38 right away.
    /// </summary>
    public void StartCutSceneAnimation(Almevia.CutSceneType sceneType)
    {        
        string animName = GetCutSceneBobAnimationName(sceneType);
        m_ryChefAnimationHint.transform.SetParent(RYGameSceneManager.SharedInstance().mEnvtSystem.getCurrentKitchenSet().transform);
        m_ryChefAnimationHint.AssignCutSceneItemProperties(RYHintBobController.ItemAnimType.eBob);
        m_ryChefAnimationHint.gameObject.SetActive(true);
        m_ryChefAnimationHint.PlayCutSceneItemAnimation(animName, false, 0f);
        if(sceneType == Almevia.CutSceneType.eCutScene_GingiMan)
        {
            m_ryChefAnimationHint.transform.localScale = Vector3.zero;
            m_GingiManAnimation.transform.SetParent(RYGameSceneManager.SharedInstance().mEnvtSystem.getCurrentKitchenSet().transform);
            m_GingiManAnimation.AssignCutSceneItemProperties(RYHintBobController.ItemAnimType.eGingiMan);
            m_HumpyAnimation.transform.SetParent(RYGameSceneManager.SharedInstance().mEnvtSystem.getCurrentKitchenSet().transform);
            m_HumpyAnimation.AssignCutSceneItemProperties(RYHintBobController.ItemAnimType.eHumpy);
            m_GummyBearAnimation.transform.SetParent(RYGameSceneManager.SharedInstance().mEnvtSystem.getCurrentKitchenSet().transform);
            m_GummyBearAnimation.AssignCutSceneItemProperties(RYHintBobController.ItemAnimType.eGummyBear);
        }
        else
        {
            m_ryChefAnimationHint.transform.localScale = new Vector3(0.38f, 0.38f, 0.38f);
        }
        m_playCutSceneRoutine = StartCoroutine(PlayCutScene(animName, sceneType));
    }

    /// <summary>
    /// Places the characters relative to the kitchen set, then runs timed steps for each scene
    /// type. finalWaitTime is cut by each wait taken on the way, so the total length stays fixed.
    /// Level 2: 8 minus 0.76, 1 and 0.4 leaves 5.84, for 8 seconds in all. GingiMan: 1.4 seconds of
    /// waits, then 3.4 more plus 3.1 when the chef is active, or 6.5 when it is not; both give 7.9
    /// seconds.
    /// </summary>
    IEnumerator PlayCutScene(string animName, Almevia.CutSceneType sceneType)
    {
        // Cleared here, and not in StopPlayCutScene, so a stop from an earlier run does not block
        // this run's completion event.
        isStopCalled = false;
        Vector3 applincePos = RYGameSceneManager.SharedInstance().mEnvtSystem.getCurrentKitchenSet().transform.position;
        int applinceOrder = RYGameSceneManager.SharedInstance().mEnvtSystem.GetApplinceOrderLayer();
        // The chef draws two layers below the kitchen set's appliance layer. The extras draw above
        // it, and the gummy bear draws highest at plus 3.
        m_ryChefAnimationHint.ChangeSortingOrder(applinceOrder - 2);
        // Offsets from the kitchen set position; the GingiMan scene then sets the chef 0.3 lower,
        // at y minus 1.4.
        m_ryChefAnimationHint.transform.position = new Vector3(applincePos.x - 1.28f, applincePos.y - 1.1f, applincePos.z);
        if (sceneType == Almevia.CutSceneType.eCutScene_GingiMan)
        {
            m_ryChefAnimationHint.transform.position = new Vector3(applincePos.x - 1.28f, applincePos.y - 1.4f, applincePos.z);

            m_GingiManAnimation.ChangeSortingOrder(applinceOrder + 2);
            m_GingiManAnimation.transform.position = new Vector3(applincePos.x + 0.5f, applincePos.y - 0.12f, applincePos.z);
            // Each extra starts its animation while scaled to zero. After 1.4 seconds it is scaled
            // up and its animation is played again.
            m_GingiManAnimation.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
            m_GingiManAnimation.PlayCutSceneItemAnimation(GetItemAnimName(RYHintBobController.ItemAnimType.eGingiMan), false, 0f);

            m_HumpyAnimation.ChangeSortingOrder(applinceOrder + 2);
            m_HumpyAnimation.transform.position = new Vector3(applincePos.x - 1.8f, applincePos.y - 0.15f, applincePos.z);
            m_HumpyAnimation.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
            m_HumpyAnimation.PlayCutSceneItemAnimation(GetItemAnimName(RYHintBobController.ItemAnimType.eHumpy), false, 0f);

            m_GummyBearAnimation.ChangeSortingOrder(applinceOrder + 3);
            m_GummyBearAnimation.transform.position = new Vector3(applincePos.x + 1.0f, applincePos.y - 0.38f, applincePos.z);
            m_GummyBearAnimation.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
            m_GummyBearAnimation.PlayCutSceneItemAnimation(GetItemAnimName(RYHintBobController.ItemAnimType.eGummyBear), false, 0f);
        }

        float finalWaitTime = 8f;
        if (sceneType == Almevia.CutSceneType.eCutScene_GingiMan)
        {
            yield return new WaitForSeconds(1.0f);
            // Grows the chef from zero to 0.38 over 0.4 seconds, the same span as the wait that
            // follows.
            m_ryChefAnimationHint.transform.DOScale(new Vector3(0.38f,0.38f,0.38f), 0.4f);
            m_ryChefAnimationHint.PlayCutSceneItemAnimation(animName, false, 1f);
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_vo_cutscene4_humming, false, 0f, 1f, 1f);
            yield return new WaitForSeconds(0.4f);
            m_HumpyAnimation.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            m_GummyBearAnimation.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            m_GingiManAnimation.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);

            m_GingiManAnimation.PlayCutSceneItemAnimation(GetItemAnimName(RYHintBobController.ItemAnimType.eGingiMan), false, 1f);
            m_HumpyAnimation.PlayCutSceneItemAnimation(GetItemAnimName(RYHintBobController.ItemAnimType.eHumpy), false, 1f);
            m_GummyBearAnimation.PlayCutSceneItemAnimation(GetItemAnimName(RYHintBobController.ItemAnimType.eGummyBear), false, 1f);

            finalWaitTime = 6.5f;
            // The voice lines play only while the chef object is still active. If the chef is
            // hidden during the scene, for example by ResetBob, the scene keeps its timing but
            // stays silent.
            if (m_ryChefAnimationHint.gameObject.activeSelf)
            {
                // Takes away the 2.8 and 0.6 second waits below ahead of time, so the last wait
                // becomes 3.1 seconds.
                finalWaitTime -= 3.4f;
                yield return new WaitForSeconds(2.8f);
                if (m_ryChefAnimationHint.gameObject.activeSelf)
                {
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_vo_cutscene4_curiousity, false, 0f, 1f, 1f);
                }
                yield return new WaitForSeconds(0.6f);
                if (m_ryChefAnimationHint.gameObject.activeSelf)
                {
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_cutscene4_chasing, false, 0f, 1f, 1f);
                }
            }
        }
        else
        {
            m_HumpyAnimation.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            m_GummyBearAnimation.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            m_GingiManAnimation.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            m_ryChefAnimationHint.PlayCutSceneItemAnimation(animName, false, 1f);
        }

        // Raises the smoke to 255 after 0.76 seconds and lowers it to 100 one second later.
        // m_isSmokeRaised marks that window for StopPlayCutScene.
        if (sceneType == Almevia.CutSceneType.eCutSceneLvl_2)
        {
            yield return new WaitForSeconds(0.76f);
            finalWaitTime -= 0.76f;
            GameEventManager.Instance.onEventSmokeChange(255f);
            m_isSmokeRaised = true;
            yield return new WaitForSeconds(1.0f);
            finalWaitTime -= 1f;
            GameEventManager.Instance.onEventSmokeChange(100f);
            m_isSmokeRaised = false;
            finalWaitTime -= 0.4f;
            yield return new WaitForSeconds(0.4f);
            if (m_ryChefAnimationHint.gameObject.activeSelf)
            {
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_dropping_vegetables, false, 0f, 1f, 1f);
            }
        }

        // This 3.4 second cut covers the 0.6 and 2.8 second waits below and is taken only when the
        // chef is active, leaving a final wait of 4.6 seconds.
        if (sceneType == Almevia.CutSceneType.eCutSceneLvl_1)
        {
            if (m_ryChefAnimationHint.gameObject.activeSelf)
            {
                finalWaitTime -= 3.4f;
                yield return new WaitForSeconds(0.6f);
                if (m_ryChefAnimationHint.gameObject.activeSelf)
                {
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_vo_cutscene1_smelling, false, 0f, 1f, 1f);
                }
                yield return new WaitForSeconds(2.8f);
                if (m_ryChefAnimationHint.gameObject.activeSelf)
                {
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_vo_cutscene1_smiling, false, 0f, 1f, 1f);
                }
            }
        }
        else if (sceneType == Almevia.CutSceneType.eCutSceneLvl_3)
        {
            // Leaves 5.2 seconds for the final wait after the 2.8 second wait here.
            finalWaitTime -= 2.8f;
            yield return new WaitForSeconds(2.8f);
            if (m_ryChefAnimationHint.gameObject.activeSelf)
            {
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_vo_cutscene3_praising, false, 0f, 1f, 1f);
            }
        }
        yield return new WaitForSeconds(finalWaitTime);
        // The extra characters are hidden at the end of every scene. A stopped scene does not
        // get here, and StopPlayCutScene hides them instead.
        m_GummyBearAnimation.gameObject.SetActive(false);
        m_HumpyAnimation.gameObject.SetActive(false);
        m_GingiManAnimation.gameObject.SetActive(false);
        if (!isStopCalled)
        {
            GameEventManager.Instance.onEventCutSceneCompleate(false);
        }
        yield return null;
    }

    /// <summary>
    /// The flag is set even when no scene is running. Stopping the coroutine skips its own hiding
    /// step, so ActiveYemmies hides the extras instead after 0.7 seconds, whether a scene was
    /// running or not.
    /// </summary>
    public void StopPlayCutScene()
    {
        isStopCalled = true;
        if (m_playCutSceneRoutine != null)
        {
            StopCoroutine(m_playCutSceneRoutine);
            m_playCutSceneRoutine = null;
            // A scene stopped while its smoke is raised puts the smoke back, as the scene would have.
            if (m_isSmokeRaised)
            {
                GameEventManager.Instance.onEventSmokeChange(100f);
                m_isSmokeRaised = false;
            }
        }
        StartCoroutine(ActiveYemmies());
    }

    IEnumerator ActiveYemmies()
    {
        yield return new WaitForSeconds(0.7f);
        m_GummyBearAnimation.gameObject.SetActive(false);
        m_HumpyAnimation.gameObject.SetActive(false);
        m_GingiManAnimation.gameObject.SetActive(false);
    }

    /// <summary>
    /// Maps a scene type to the chef's animation name. Any type not listed returns an empty string.
    /// </summary>
    public string GetCutSceneBobAnimationName(Almevia.CutSceneType type)
    {
        string animationName = string.Empty;
        switch (type)
        {
            case Almevia.CutSceneType.eCutSceneLvl_1:
                animationName = "cut_lvl_1";
                break;
            case Almevia.CutSceneType.eCutSceneLvl_2:
                animationName = "cut_lvl_2";
                break;
            case Almevia.CutSceneType.eCutSceneLvl_3:
                animationName = "cut_lvl_3";
                break;
            case Almevia.CutSceneType.eCutScene_GingiMan:
                animationName = "cut_lvl_4_droid";
                break;
        }
        return animationName;
    }

    /// <summary>
    /// Maps a scene type to its string key; unlisted types return an empty string.
    /// </summary>
    public string GetCutSceneStringKey(Almevia.CutSceneType type)
    {
        string stringKey = string.Empty;
        switch (type)
        {
            case Almevia.CutSceneType.eCutSceneLvl_1:
                stringKey = "CutScene_1";
                break;
            case Almevia.CutSceneType.eCutSceneLvl_2:
                stringKey = "CutScene_2";
                break;
            case Almevia.CutSceneType.eCutSceneLvl_3:
                stringKey = "CutScene_3";
                break;
            case Almevia.CutSceneType.eCutScene_GingiMan:
                stringKey = "CutScene_AndroidMan";
                break;
        }
        return stringKey;
    }

    /// <summary>
    /// All three extras use the same animation name. Any other item type returns an empty string.
    /// </summary>
    public string GetItemAnimName(RYHintBobController.ItemAnimType itemType)
    {
        string animationName = string.Empty;
        switch (itemType)
        {
            case RYHintBobController.ItemAnimType.eGingiMan:animationName = "cut_sc_4";break;
            case RYHintBobController.ItemAnimType.eHumpy: animationName = "cut_sc_4"; break;
            case RYHintBobController.ItemAnimType.eGummyBear: animationName = "cut_sc_4"; break;
        }
        return animationName;
    }

    /// <summary>
    /// The ray effect turns a full -360 degrees relative every 2 seconds with endless loops. Both
    /// backgrounds fade in over 0.3 seconds, and the rays appear once the white fade ends.
    /// </summary>
    public void startTextAnimation()
    {
        mRayParticleEffect.transform.DORotate(new Vector3(0, 0, -360), 2f, RotateMode.Fast).SetRelative().SetLoops(-1);
        mPurpleBg.DOFade(205f/255f,0.3f);
        mWhiteBg.DOFade(222f / 255f, 0.3f).OnComplete(() => { mRayParticleEffect.gameObject.SetActive(true);mRayParticleEffect.Play(); });
        // The tween moves to the z position the object already has, so nothing moves. It serves as
        // a 2 second timer; when it ends, both backgrounds fade out and the rays are turned off.
        transform.DOMoveZ(transform.position.z, 2).OnComplete(() =>
        {
            mPurpleBg.DOFade(0, 0.3f);
            mWhiteBg.DOFade(0, 0.1f).OnComplete(() => { mRayParticleEffect.gameObject.SetActive(false); });
        });

        RYGameSceneManager.SharedInstance().mGridManager.stopBlackOverlay();
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_logo_animation, false, 0.0f, 1.0f, 1.0f);
        mLevelCompleteFantasticChef.gameObject.SetActive(true);
        // Removing the handler before adding it keeps a single subscription, so repeated calls do
        // not start the rewards more than once per completion.
        mLevelCompleteFantasticChef.AnimationState.Complete -= OnTextAnimComplete;
        mLevelCompleteFantasticChef.AnimationState.Complete += OnTextAnimComplete;
        // Plays the animation on track 0 once without looping, so Complete fires a single time.
        mLevelCompleteFantasticChef.AnimationState.SetAnimation(0, "animation", false);
    }

    void OnTextAnimComplete(TrackEntry inEntry)
    {
        // Starts the rewards, then unsubscribes and hides the animated logo, so it does not fire
        // again if the object is reused.
        StartCoroutine(RYGameSceneManager.SharedInstance().mGridManager.levelCompleteRewards());

        mLevelCompleteFantasticChef.AnimationState.Complete -= OnTextAnimComplete;
        mLevelCompleteFantasticChef.gameObject.SetActive(false);
    }

    IEnumerator TextAnimationCompleate()
    {
        // Starts the rewards after a fixed 4.4 second delay instead of waiting for an animation
        // event.
        yield return new WaitForSeconds(4.4f);
        StartCoroutine(RYGameSceneManager.SharedInstance().mGridManager.levelCompleteRewards());
    }
    #endregion
}
