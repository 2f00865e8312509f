using Almevia;
using Almevia.UserInterface;

/// <summary>
/// Runs the tutorial steps of a screen. InitiateTutorialForLevel picks the first step for the screen
/// and level from the tutorial config, DisplayTheCurrentTutorial shows it on the tutorial layer,
/// TriggerCurrentTutorialExecuted records it as done and moves to its next_id step, and EndTutorial
/// closes the layer.
/// </summary>
public class RYTutorialManager
{
    private static RYTutorialManager mGlobalRef;

    private RYTutorialDetail mCurrentTutorial;
    private UserInterfaceStates mTutorialState = UserInterfaceStates.NoState;
    private bool mTutorialInView;

    /// <summary>
    /// Set while the tutorial dialogue plays its entry animation.
    /// </summary>
    public bool mTutorialAnimating;

    public static RYTutorialManager SharedInstance()
    {
        if (mGlobalRef == null)
        {
            mGlobalRef = new RYTutorialManager();
            GameEventManager.Instance.EventTutorialDialogAnimationCompleted += mGlobalRef.OnTutorialDialogAnimationCompleted;
        }
        return mGlobalRef;
    }

    public RYTutorialDetail CURRENT_TUTORIAL { get { return mCurrentTutorial; } }

    public bool TUTORIAL_IN_VIEW { get { return mTutorialInView; } }

    /// <summary>
    /// A tutorial is running and has steps left.
    /// </summary>
    public bool HAS_NEXT_TUTORIAL { get { return mCurrentTutorial != null; } }

    /// <summary>
    /// The step on screen must be done before the player may do anything else (config force_type).
    /// </summary>
    public bool FORCED_TUTORIAL
    {
        get { return mCurrentTutorial != null && mTutorialInView && (int)mCurrentTutorial.MANDATORY_LEVEL > 0; }
    }

    public void InitiateTutorialForLevel(UserInterfaceStates inState, int inLevel)
    {
        mTutorialState = inState;
        int tutorialId = RYTutorialDetailsManager.SharedInstance().CheckIfTutorialAvailbale(inState, inLevel);
        mCurrentTutorial = tutorialId == -1 ? null : RYTutorialDetailsManager.SharedInstance().GetTutorialDetails(inState, tutorialId);
        mTutorialInView = false;
    }

    /// <summary>
    /// Makes the booster tutorial of a special chef current, when it exists and was not done yet.
    /// </summary>
    public void SetSpecialChefBoosterTutorial(IngredientBoosters inBooster)
    {
        int tutorialId = RYTutorialDetailsManager.SharedInstance().CheckForBoosterTutorials(UserInterfaceStates.GameScene, inBooster);
        if (tutorialId != -1 && !RYUserConfigManager.SharedInstance().HasCompletedTutorial(tutorialId))
        {
            mTutorialState = UserInterfaceStates.GameScene;
            mCurrentTutorial = RYTutorialDetailsManager.SharedInstance().GetTutorialDetails(UserInterfaceStates.GameScene, tutorialId);
        }
    }

    public void DisplayTheCurrentTutorial()
    {
        if (mCurrentTutorial == null)
        {
            return;
        }
        mTutorialInView = true;
        mTutorialAnimating = true;
        RYTutorialInterface tutorials = RYUserInterfaceManager.SharedInstance().mTutorials;
        tutorials.gameObject.SetActive(true);
        tutorials.UpdateDetails(mCurrentTutorial);
    }

    /// <summary>
    /// The step on screen was done: it is saved as completed and its next step becomes current.
    /// </summary>
    public void TriggerCurrentTutorialExecuted()
    {
        if (mCurrentTutorial == null)
        {
            return;
        }
        RYUserConfigManager.SharedInstance().SetTutorialProgress(mCurrentTutorial.TUTORIAL_ID);
        mTutorialInView = false;
        int nextId = mCurrentTutorial.NEXT_ID;
        mCurrentTutorial = nextId > 0 ? RYTutorialDetailsManager.SharedInstance().GetTutorialDetails(mTutorialState, nextId) : null;
        if (mCurrentTutorial == null)
        {
            EndTutorial();
        }
    }

    /// <summary>
    /// Closes the tutorial layer. With inCompleted the step still current is saved as done;
    /// leaving the level ends it without that.
    /// </summary>
    public void EndTutorial(bool inCompleted = true)
    {
        if (inCompleted && mCurrentTutorial != null)
        {
            RYUserConfigManager.SharedInstance().SetTutorialProgress(mCurrentTutorial.TUTORIAL_ID);
        }
        mCurrentTutorial = null;
        mTutorialInView = false;
        mTutorialAnimating = false;
        if (RYUserInterfaceManager.SharedInstance() != null && RYUserInterfaceManager.SharedInstance().mTutorials != null)
        {
            RYUserInterfaceManager.SharedInstance().mTutorials.CloseTutorials();
        }
    }

    private void OnTutorialDialogAnimationCompleted()
    {
        mTutorialAnimating = false;
    }
}
