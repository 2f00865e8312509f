/*
 * Runs the life of a collectible on a grid cell: it shows a Spine animation, pulses, and when
 * collected flies to the matching goal slot on the game screen. setCollectible stores the id and
 * the starting scale. collectCollectible clears the id, reports it to the player, and then chains
 * collectibleCollectionAnimation, moveCollectible and moveCompleted through tween callbacks.
 * Because the id is already eNone by the time updateSprite runs at the end of the flight, the
 * Spine object is hidden.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using Spine;
using DG.Tweening;
using Almevia;

public class RYCollectible : MonoBehaviour
{
    [SerializeField]
    Renderer mRenderer;

    [SerializeField]
    private cellSpinAnimationModel m_collectibleSpine;

    [SerializeField]
    private Collectibles m_collectibleId = Collectibles.eNone;
    /// <summary>
    /// Holds the id that was just collected, because m_collectibleId is cleared before the flight
    /// starts.
    /// </summary>
    private Collectibles m_temporaryCollectibleId = Collectibles.eNone;

    /// <summary>
    /// Captured in setCollectible; stopTween restores the scale to this value after stopping a
    /// punch.
    /// </summary>
    Vector3 intialScale;

    private bool isSimpleAnimationRunning;

    public void fadeCollectible()
    {
        Color color = Color.white;
        // Half alpha marks the collectible as faded. playWaveAnimation plays nothing while alpha
        // is not exactly 1.
        color.a = 0.5f;
        m_collectibleSpine.changecol(color);
    }

    public void Awake()
    {
        SkeletonDataAsset asset = RYCellDisplayManager.SharedInstance().getNapkinSkeletonData();
        m_collectibleSpine.setSkeletonAsset(asset);

        // A low sorting order while on the grid; the collection animation raises it to 45 so the
        // flight draws on top.
        mRenderer.sortingOrder = 4;
    }
    
    public void animateCollectible()
    {
        Color color = Color.white;
        color.a = 1;
        m_collectibleSpine.changecol(color);

        isSimpleAnimationRunning = true;
        Hashtable args = new Hashtable();
        args["time"] = 1.6f;
        args["islocal"] = true;
        args["amount"] = new Vector3(-0.25f, -0.25f, 0);
        args["easetype"] = iTween.EaseType.linear;
        // Loops the punch until stopTween calls iTween.Stop.
        args["looptype"] = iTween.LoopType.loop;
        iTween.PunchScale(this.gameObject, args);
    }

    public void animateCollectibleOnce(int round)
    {
        Color color = Color.white;
        color.a = 1;
        m_collectibleSpine.changecol(color);

        Hashtable args = new Hashtable();
        isSimpleAnimationRunning = true;
        args["time"] = 1.6f;
        args["islocal"] = true;
        args["amount"] = new Vector3(-0.25f, -0.25f, 0);
        args["easetype"] = iTween.EaseType.linear;
        // Chains itself through iTween's oncomplete with round + 1. Starting at 0 gives punches
        // for rounds 0, 1, 2 and 3, which is four in total. Round 3 adds no callback, so the chain
        // ends there.
        if (round < 3)
        {
            args["oncomplete"] = "animateCollectibleOnce";
            args["oncompleteparams"] = round + 1;
            args["oncompletetarget"] = this.gameObject;
        }
        iTween.PunchScale(this.gameObject, args);
    }

    public void stopTween()
    {
        if (isSimpleAnimationRunning)
        {
            isSimpleAnimationRunning = false;
            iTween.Stop(gameObject);
            transform.localScale = intialScale;
        }
    }

    public void collectCollectible()
    {
        // An empty slot does nothing. Because the id is reset below, a second call on the same
        // cell is also a no-op.
        if (m_collectibleId != Collectibles.eNone)
        {
            Color color = Color.white;
            color.a = 1;
            m_collectibleSpine.changecol(color);

            m_temporaryCollectibleId = m_collectibleId;
            RYGamePlayer.SharedInstance().collectedCollectible(m_temporaryCollectibleId);
            m_collectibleId = Collectibles.eNone;
            resetNapkinAlpha();
            StartCoroutine(collectibleCollectionAnimation());
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_cookies_collection);
        }
    }

    IEnumerator collectibleCollectionAnimation()
    {
        // Waits one frame before the tweens start.
        yield return null;
        Color color = Color.white;
        color.a = 1;
        m_collectibleSpine.changecol(color);

        Vector3 currentScale = gameObject.transform.localScale;
        transform.DOPunchScale(new Vector3(1.3f, 1.3f, 1.3f), 1.0f, 10, 1).SetEase(Ease.InBounce);
        transform.DORotate(new Vector3(0, 0, 360), 0.5f).SetRelative(true);
        // After 0.8 s at 1.8 times the scale, the completion hands off to moveCollectible for the
        // flight.
        transform.DOScale((currentScale)*1.8f, 0.8f).OnComplete(moveCollectible);

        mRenderer.sortingOrder = 45;
    }

    Vector3 destinationPosition()
    {
        // A fallback target, used when getGoalPosition throws.
        Vector3 destination = new Vector3(-2.5f, 5.0f, 0);

        RYGamePlayScreen inScreen = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(Almevia.UserInterface.UserInterfaceStates.GameScene) as RYGamePlayScreen;
        // The goal slot index is 1 if any recipe goal exists, plus the number of non-recipe goals
        // listed before the first collectible goal. For example, goals [Recipe, Other,
        // Collectible] give 1 from the first loop. In the second loop Recipe is skipped, Other
        // raises it to 2, and Collectible stops the count, so the index is 2.
        int index = 0;

        List<GoalDetail> goal_details = RYGamePlayer.SharedInstance().GOAL_DETAILS;
        for (int i = 0; i < goal_details.Count; i++)
        {
            if (goal_details[i].GOAL_TYPE == GoalType.eRecipe)
            {
                index++;
                break;
            }
        }

        for (int i = 0; i < goal_details.Count; i++)
        {
            if (goal_details[i].GOAL_TYPE == GoalType.eCollectible)
                break;
            if (goal_details[i].GOAL_TYPE == GoalType.eRecipe)
                continue;
            else
                index++;
        }

        try
        {
            destination = inScreen.getGoalPosition(index);
        }
        catch
        {

        }

        return (destination);
    }

    void moveCollectible()
    {
        resetNapkinAlpha();
        transform.DOMove(destinationPosition(),0.6f).OnComplete(moveCompleted).SetEase(Ease.Linear);
        // Shrinks to 40% over the same 0.6 s as the move. Its completion calls updateSprite, which
        // hides the Spine object because the id is now eNone.
        transform.DOScale(gameObject.transform.localScale * 0.4f, 0.6f).OnComplete(updateSprite).SetEase(Ease.Linear);
    }

    void moveCompleted()
    {
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01);
        updateSprite();
        // The goals panel is refreshed only after arrival, so the count changes when the
        // collectible lands.
        RYGamePlayer.SharedInstance().updateCollectibleGoalsPanel();
    }

    public Collectibles COLLECTIBLE_ID
    {
        get
        {
            return (m_collectibleId);
        }
    }

    public void setCollectible(Collectibles id)
    {
        intialScale = gameObject.transform.localScale;
        m_collectibleId = id;
        updateSprite();
    }

    public void resetNapkinAlpha()
    {
        Color color = Color.white;
        color.a = 1;
        m_collectibleSpine.changecol(color);
    }

    public void playWaveAnimation()
    {
        if(m_collectibleSpine != null)
        {
            string animation = "";
            // Only non-blueberry collectibles play the one-shot light_fly here, and only when they
            // are not faded.
            if (m_collectibleId == Collectibles.eBlueberryJam)
            {
                animation = "b_lvl_4_idle";
            }
            else
            {
                animation = "light_fly";
                GridColor color = RYGridConfigManger.Instance().getGridColorForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
                if (m_collectibleSpine.SPINE_COLOR.a == 1)
                {
                    m_collectibleSpine.playAnimationNoRandom(animation, false, (bool val) => { });
                }
            }
        }
    }

    void updateSprite()
    {
        if (m_collectibleId == Collectibles.eNone)
        {
            m_collectibleSpine.gameObject.SetActive(false);
        }
        else
        {
            m_collectibleSpine.gameObject.SetActive(true);

            string animation = "";
            // Blueberry jam swaps to the blocker skeleton and loops its own idle. All other ids
            // keep the napkin skeleton set in Awake.
            if (m_collectibleId == Collectibles.eBlueberryJam)
            {
                SkeletonDataAsset asset = RYCellDisplayManager.SharedInstance().getBlockerSkeletonData(IngredientBlockers.eBlueberry);
                m_collectibleSpine.setSkeletonAsset(asset);
                animation = "b_lvl_4_idle";
                m_collectibleSpine.playAnimation(animation, true);
            }
            else
            {
                animation = "light_idle";
                GridColor color = RYGridConfigManger.Instance().getGridColorForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
                m_collectibleSpine.playAnimation(animation, true);
            }
        }
    }
}
