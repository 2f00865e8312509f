using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Almevia;
using Almevia.UserInterface;

/// <summary>
/// Opens the screen for a UserInterfaceStates value and keeps the stack of open screens. A screen is
/// the instance already open or kept (not destroyed on close), or else the entry of mUserInterfacePrefabs
/// whose UI_STATE matches: itself when it is a screen of the scene under mUserInterfaceRoot, else a clone
/// of the prefab placed there. The screens run their own entry and exit animations (RYUserInterface) and
/// report each phase back here.
/// </summary>
public class RYUserInterfaceManager : MonoBehaviour
{
    private static RYUserInterfaceManager mGlobalRef;

    [SerializeField]
    private RYUserInterface[] mUserInterfacePrefabs;

    [SerializeField]
    private Transform mUserInterfaceRoot;

    [SerializeField]
    private UserInterfaceStates mStartUserInterface = UserInterfaceStates.NoState;

    [SerializeField]
    private Image mPopUpBackground;

    [SerializeField]
    private GameObject mCommonSplash;

    [SerializeField]
    private EventSystem mEventSystem;

    [SerializeField]
    private RYAchievementPanel mAchievementPanelPrefab;

    public RYSimpleDialogue mSimpleDialogue;
    public RYTutorialInterface mTutorials;
    public Transform mProgressEditUI;

    private List<RYUserInterface> mUserInterfaceStack = new List<RYUserInterface>();
    private List<RYUserInterface> mKeptUserInterfaces = new List<RYUserInterface>();
    private Queue<AchievedPanelDataStruct> mAchievementPanelQueue = new Queue<AchievedPanelDataStruct>();
    private bool mAchievementPanelInView;

    public static RYUserInterfaceManager SharedInstance()
    {
        return mGlobalRef;
    }

    /// <summary>
    /// Set while an entry or exit animation runs.
    /// </summary>
    public bool UI_ANIMATION_STATUS { get; set; }

    /// <summary>
    /// Set by a screen when its close starts; cleared once the closed screen has left the stack.
    /// </summary>
    public bool UI_EXIT_ANIMATION_STATUS { get; set; }

    public EventSystem EVENT_SYSTEM { get { return mEventSystem; } }

    /// <summary>
    /// The topmost open screen, or null when none is open.
    /// </summary>
    public RYUserInterface CURRENT_UI
    {
        get { return mUserInterfaceStack.Count > 0 ? mUserInterfaceStack[mUserInterfaceStack.Count - 1] : null; }
    }

    void Awake()
    {
        mGlobalRef = this;
        if (mUserInterfaceRoot == null)
        {
            mUserInterfaceRoot = transform;
        }
    }

    void Start()
    {
        if (mStartUserInterface != UserInterfaceStates.NoState)
        {
            DisplayUserInterface(mStartUserInterface);
            RYAnalyticsEventManager.SharedInstance().SplashLoadingOnce(true);
        }
    }

    void OnDestroy()
    {
        if (mGlobalRef == this)
        {
            mGlobalRef = null;
        }
    }

    /// <summary>
    /// Opens the screen for inState on top of the stack with data for its UpdateDetails. A screen that
    /// is already open is moved to the top and shown again. Input stays off until its entry completes.
    /// </summary>
    public void DisplayUserInterface(UserInterfaceStates inState, object data = null)
    {
        RYUserInterface screen = GetAnyUSerInterfaceInHierarchy(inState);
        if (screen != null)
        {
            mUserInterfaceStack.Remove(screen);
        }
        else
        {
            screen = mKeptUserInterfaces.Find(ui => ui != null && ui.UI_STATE == inState);
            if (screen == null)
            {
                screen = CreateUserInterface(inState);
                if (screen == null)
                {
                    Debug.LogError("RYUserInterfaceManager : no screen for " + inState);
                    return;
                }
            }
        }

        if (mEventSystem != null)
        {
            mEventSystem.enabled = false;
        }
        UI_EXIT_ANIMATION_STATUS = false;
        mUserInterfaceStack.Add(screen);
        screen.transform.SetAsLastSibling();
        UpdatePopUpBackground();
        screen.UI_UPDATE_DATA = data;
        screen.ShowDialogue();
    }

    private RYUserInterface CreateUserInterface(UserInterfaceStates inState)
    {
        if (mUserInterfacePrefabs == null)
        {
            return null;
        }
        foreach (RYUserInterface prefab in mUserInterfacePrefabs)
        {
            if (prefab != null && prefab.UI_STATE == inState)
            {
                // A screen placed in the scene under the root is used itself; a prefab is cloned.
                RYUserInterface screen = prefab.transform.parent == mUserInterfaceRoot ? prefab : Instantiate(prefab, mUserInterfaceRoot, false);
                screen.gameObject.SetActive(false);
                if (!screen.SHOULD_DESTROY)
                {
                    mKeptUserInterfaces.Add(screen);
                }
                return screen;
            }
        }
        return null;
    }

    /// <summary>
    /// The open screen for inState anywhere in the stack, or null.
    /// </summary>
    public RYUserInterface GetAnyUSerInterfaceInHierarchy(UserInterfaceStates inState)
    {
        for (int i = mUserInterfaceStack.Count - 1; i >= 0; i--)
        {
            if (mUserInterfaceStack[i] != null && mUserInterfaceStack[i].UI_STATE == inState)
            {
                return mUserInterfaceStack[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Started by a full screen when its entry starts: once the entry has finished, every other
    /// screen in the stack is closed, so both stay visible while the tween runs.
    /// </summary>
    public IEnumerator ClosePreviousUI(RYUserInterface inUserInterface)
    {
        yield return null;
        while (UI_ANIMATION_STATUS)
        {
            yield return null;
        }
        for (int i = mUserInterfaceStack.IndexOf(inUserInterface) - 1; i >= 0; i--)
        {
            RYUserInterface screen = mUserInterfaceStack[i];
            mUserInterfaceStack.RemoveAt(i);
            HideUserInterface(screen);
        }
        UpdatePopUpBackground();
    }

    /// <summary>
    /// Started by the top screen when its exit animation ends: it leaves the stack and the screen
    /// below becomes current, with input back on.
    /// </summary>
    public IEnumerator ClosingTopMostUI()
    {
        if (mUserInterfaceStack.Count > 0)
        {
            RYUserInterface screen = mUserInterfaceStack[mUserInterfaceStack.Count - 1];
            mUserInterfaceStack.RemoveAt(mUserInterfaceStack.Count - 1);
            HideUserInterface(screen);
        }
        UpdatePopUpBackground();
        UI_EXIT_ANIMATION_STATUS = false;
        if (mEventSystem != null)
        {
            mEventSystem.enabled = true;
        }
        yield break;
    }

    /// <summary>
    /// Hands the data of a closing pop-up to the screen below it.
    /// </summary>
    public void OnPopUpClosed(RYUserInterface.UserInterfaceCommunicationData inData)
    {
        if (mUserInterfaceStack.Count > 1 && mUserInterfaceStack[mUserInterfaceStack.Count - 2] != null)
        {
            mUserInterfaceStack[mUserInterfaceStack.Count - 2].OnPopUpClosed(inData);
        }
    }

    private void HideUserInterface(RYUserInterface inScreen)
    {
        if (inScreen == null)
        {
            return;
        }
        if (inScreen.SHOULD_DESTROY)
        {
            Destroy(inScreen.gameObject);
        }
        else
        {
            inScreen.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The pop-up background shows right behind the topmost screen when it is a pop-up that keeps
    /// the screens below visible.
    /// </summary>
    private void UpdatePopUpBackground()
    {
        if (mPopUpBackground == null)
        {
            return;
        }
        RYUserInterface top = CURRENT_UI;
        bool show = top != null && top.UI_TYPE == UserInterfaceType.BackgroundVisiblePopUp && mUserInterfaceStack.Count > 1;
        mPopUpBackground.gameObject.SetActive(show);
        if (show)
        {
            mPopUpBackground.transform.SetParent(top.transform.parent, false);
            mPopUpBackground.transform.SetSiblingIndex(top.transform.GetSiblingIndex());
        }
    }

    public void UpdatePopUpBgAlpha(float inAlpha)
    {
        if (mPopUpBackground != null)
        {
            Color color = mPopUpBackground.color;
            color.a = inAlpha;
            mPopUpBackground.color = color;
        }
    }

    public void SetCommonSplashActive(bool isActive)
    {
        if (mCommonSplash != null)
        {
            mCommonSplash.SetActive(isActive);
        }
    }

    /// <summary>
    /// Plays a copy of inParticle under inParent at inLocalPosition and destroys it after inLifeTime
    /// seconds.
    /// </summary>
    public GameObject PlayParticle(ParticleSystem inParticle, Transform inParent, Vector3 inLocalPosition, float inLifeTime)
    {
        if (inParticle == null)
        {
            return null;
        }
        ParticleSystem particle = Instantiate(inParticle, inParent, false);
        particle.transform.localPosition = inLocalPosition;
        particle.Play();
        Destroy(particle.gameObject, inLifeTime);
        return particle.gameObject;
    }

    /// <summary>
    /// Queues an achievement banner; banners show one at a time.
    /// </summary>
    public void DisplayAchievementPanel(AchievedPanelDataStruct inData)
    {
        mAchievementPanelQueue.Enqueue(inData);
        if (!mAchievementPanelInView)
        {
            ShowNextAchievementPanel();
        }
    }

    private void ShowNextAchievementPanel()
    {
        mAchievementPanelInView = false;
        if (mAchievementPanelPrefab == null || mAchievementPanelQueue.Count == 0)
        {
            return;
        }
        mAchievementPanelInView = true;
        RYAchievementPanel panel = Instantiate(mAchievementPanelPrefab, mUserInterfaceRoot, false);
        panel.transform.SetAsLastSibling();
        panel.InitPanel(mAchievementPanelQueue.Dequeue());
    }

    /// <summary>
    /// Called by a banner when it has left the screen.
    /// </summary>
    public void RemovedAchievementPanel()
    {
        ShowNextAchievementPanel();
    }

    public void displayApplicationQuitDialogue()
    {
        Dictionary<string, object> packet = new Dictionary<string, object>();
        packet["alert_type"] = SimpleAlertTypes.eAndroidQuit;
        packet["title"] = "quit_title";
        packet["desc"] = "quit_desc";
        mSimpleDialogue.DisplaySimpleDialogue(packet);
    }
}
