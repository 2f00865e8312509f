/*
 * Shows and hides one UI screen with DOTween animations and keeps the shared
 * RYUserInterfaceManager in step. ShowDialogue sets the CanvasGroup alpha to 1, passes the stored
 * update data to UpdateDetails, activates the object and runs the entry animation. The close and
 * back handlers only act when this screen is the manager's current one and no exit animation is
 * running. They then run the exit animation. Its callbacks report to the manager, forward the
 * close payload, restore the position saved at entry and start the coroutine that closes the
 * top-most screen. Start and complete callbacks set and clear the manager's animation flag,
 * whether or not a tween actually plays.
 */
using DG.Tweening;
using Almevia.UserInterface;
using UnityEngine;
/// <summary>
/// An component that is used to show and hide user interface screen's
/// </summary>
/// 

namespace Almevia.UserInterface
{
    [RequireComponent(typeof(CanvasGroup))]
    public class RYUserInterface : MonoBehaviour, IUserInterface
    {
        /// <summary>
        /// Used to store update data.
        /// </summary>
        object mUpdateData;

        public object UI_UPDATE_DATA
        {          
            set
            {
                mUpdateData = value;
            }
        }

        #region PUBLIC_FUNCTIONS

        [SerializeField]
        private UserInterfaceStates mUserIntefaceState = UserInterfaceStates.NoState;

        [SerializeField]
        private UserInterfaceType mUserInterfaceType = UserInterfaceType.BackgroundVisiblePopUp;

        [SerializeField]
        private UserInterfaceEntryAnimation mUserInterfaceDisplayEntryAnimation;

        [SerializeField]
        private Ease mUIEntryEaseType = Ease.Linear;

        [SerializeField]
        private Ease mUIExitEaseType = Ease.Linear;

        [SerializeField]
        private UserInterfaceExitAnimation mUserInterfaceDisplayExitAnimation;

        /// <summary>
        /// Should the UI be destroyed when closing.
        /// </summary>
        [SerializeField]
        private bool mShouldDestroyOnClose = true;
        /// <summary>
        ///  Getter property
        ///  To check whether the UI should be Destroyed.
        /// </summary>
        public bool SHOULD_DESTROY
        {
            get
            {
                return mShouldDestroyOnClose;
            }
            // The setter is protected so subclasses can change destroy-on-close while other code
            // can only read it.
            protected set
            {
                mShouldDestroyOnClose = value;
            }
        }

        private CanvasGroup mCanvasElement = null;
        public CanvasGroup CANVAS_ELEMENT { get { return mCanvasElement; } }

        /// <summary>
        /// Get the UI state
        /// </summary>
        public UserInterfaceStates UI_STATE
        {
            get
            {
                return mUserIntefaceState;
            }
        }

        /// <summary>
        /// Get the UI type
        /// </summary>
        public UserInterfaceType UI_TYPE
        {
            get
            {
                return mUserInterfaceType;
            }
        }

        /// <summary>
        /// This function close's the UI screen
        /// </summary>
        public void OnCloseButtonClick()
        {
            // True only when the manager's current screen carries this screen's UI_STATE, so a
            // click on a screen that is not on top is ignored.
            bool isRelatedDialougeOpen = (RYUserInterfaceManager.SharedInstance().CURRENT_UI != null && RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE == UI_STATE);
            if (gameObject.activeSelf)
            {
                if (isRelatedDialougeOpen && !RYUserInterfaceManager.SharedInstance().UI_EXIT_ANIMATION_STATUS)
                {
                    // Set before the tween starts, so a second click during the exit animation
                    // fails the check above.
                    RYUserInterfaceManager.SharedInstance().UI_EXIT_ANIMATION_STATUS = true;
                    PerformUIExitAnimation();
                }
            }
        }

        /// <summary>
        /// Override this method to handle custom close functionality.
        /// </summary>
        public virtual void OnBackButtonClick()
        {
            // Same guard as OnCloseButtonClick. An override replaces this guard unless it calls
            // the base method.
            bool isRelatedDialougeOpen = (RYUserInterfaceManager.SharedInstance().CURRENT_UI != null && RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE == UI_STATE);
            if (gameObject.activeSelf)
            {
                if (isRelatedDialougeOpen && !RYUserInterfaceManager.SharedInstance().UI_EXIT_ANIMATION_STATUS)
                {
                    RYUserInterfaceManager.SharedInstance().UI_EXIT_ANIMATION_STATUS = true;
                    PerformUIExitAnimation();
                }
            }
        }

        /// <summary>
        /// Use this method to directly set content before displaying screen if any.
        /// </summary>
        public virtual void UpdateDetails(object data)
        {
        }

        #endregion PUBLIC_FUNCTIONS

       

        #region MONOBEHAVIOUR_METHODS
        void Awake()
        {
            try
            {
                // RequireComponent ensures a CanvasGroup exists. It is fetched again in OnEnable
                // so ShowDialogue can set its alpha.
                mCanvasElement = this.GetComponent<CanvasGroup>();
            }
            catch
            {

            }
        }

        void OnEnable()
        {
            try
            {
                mCanvasElement = this.GetComponent<CanvasGroup>();
            }
            catch
            {

            }
        }
        #endregion MONOBEHAVIOUR_METHODS

        #region UI_ANIMATION_HANDLING

        public virtual void OnDialogueEntryAnimationCompleted()
        {
            // Clears the manager's animation flag and enables its event system, so input resumes
            // only once the entry has finished.
            RYUserInterfaceManager.SharedInstance().UI_ANIMATION_STATUS = false;
            RYUserInterfaceManager.SharedInstance().EVENT_SYSTEM.enabled = true;
        }

        public virtual void OnDialogueEntryAnimationStarted()
        {
            // A full-screen UI starts the manager's coroutine that closes the previous screen as
            // soon as its own entry begins.
            if (mUserInterfaceType == UserInterfaceType.CompleteUI)
            {
                StartCoroutine(RYUserInterfaceManager.SharedInstance().ClosePreviousUI(this));
            }
            RYUserInterfaceManager.SharedInstance().UI_ANIMATION_STATUS = true;
        }

        public virtual void OnDialogueExitAnimationCompleted()
        {
            // The payload stored by SetPopUpCloseCallbackData goes to the manager before it is
            // cleared. A later close passes null unless new data is set.
            RYUserInterfaceManager.SharedInstance().OnPopUpClosed(mUserInterfaceInteractionData);
            mUserInterfaceInteractionData = null;
            // Puts the panel back at the world position captured in PerformUIEntryAnimation, which
            // undoes the offscreen move of the slide exit.
            transform.position = mInitialTransformPosition;
            StartCoroutine(RYUserInterfaceManager.SharedInstance().ClosingTopMostUI());
            RYUserInterfaceManager.SharedInstance().UI_ANIMATION_STATUS = false;
        }

        public virtual void OnDialogueExitAnimationStarted()
        {
            RYUserInterfaceManager.SharedInstance().UI_ANIMATION_STATUS = true;
        }

        /// <summary>
        /// Payload passed to the manager when this screen closes: the source screen state, a close
        /// status (neutral by default) and an optional extra object.
        /// </summary>
        public class UserInterfaceCommunicationData
        {
            public object mOtherData = null;
            public UserInterfaceStates mSourceState = UserInterfaceStates.NoState;
            public AlertStatus mCloseStatus = AlertStatus.eNuetral;

            public UserInterfaceCommunicationData(UserInterfaceStates inSource, AlertStatus inStatus = AlertStatus.eNuetral, object otherData = null)
            {
                mSourceState = inSource;
                mCloseStatus = inStatus;
                mOtherData = otherData;
            }
        }

        public void ShowDialogue()
        {
            // Alpha is forced to 1 in case the group was faded earlier. Without a CanvasGroup this
            // step is skipped.
            if (mCanvasElement != null)
            {
                mCanvasElement.alpha = 1.0f;
            }

            // Content is filled in before SetActive, so the first visible frame already shows it.
            UpdateDetails(mUpdateData);

            this.gameObject.SetActive(true);
            PerformUIEntryAnimation();
        }

        UserInterfaceCommunicationData mUserInterfaceInteractionData = null;

        public virtual void OnPopUpClosed(UserInterfaceCommunicationData inData)
        {

        }

        public void SetPopUpCloseCallbackData(UserInterfaceCommunicationData inData)
        {
            mUserInterfaceInteractionData = inData;
        }

        /// <summary>
        /// Moves this screen among its siblings by a relative amount. For example, from index 2
        /// with indexOrder 1 it moves to index 3, and later siblings draw on top in UGUI.
        /// </summary>
        private void ChangeDepth(int indexOrder)
        {
            int index = transform.GetSiblingIndex();
            transform.SetSiblingIndex(index + indexOrder);
        }

        RectTransform mRect;

        Vector3 mInitialTransformPosition = Vector3.zero;
        Vector3 mInitialAnchoredPosition = Vector3.zero;

        void PerformUIEntryAnimation()
        {
            // Saved here so OnDialogueExitAnimationCompleted can restore the panel after a slide.
            mInitialTransformPosition = transform.position;
            mInitialAnchoredPosition = GetComponent<RectTransform>().anchoredPosition;

            if (mUserInterfaceDisplayEntryAnimation != UserInterfaceEntryAnimation.Default && RYUtilities.IS_LOW_END == false)
            {
                switch (mUserInterfaceDisplayEntryAnimation)
                {
                    case UserInterfaceEntryAnimation.DialogueScalefromZero:

                        // Kills any running tween on the transform, so a half-finished tween does
                        // not fight the new scale-in.
                        transform.DOKill();
                        transform.localScale = Vector3.zero;
                        if (mUserInterfaceType == UserInterfaceType.BackgroundVisiblePopUp)
                        {
                            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_dialog_open_01);
                        }
                        // OutBack overshoots past 1 before settling over 0.5 s.
                        // OnDialogueEntryAnimationStarted fires when the tween starts, not at this
                        // line.
                        transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).OnStart(OnDialogueEntryAnimationStarted)
                            .OnComplete(OnDialogueEntryAnimationCompleted);

                        break;

                    case UserInterfaceEntryAnimation.DialogueSlidefromLeft:
                        float pannelWidth = this.gameObject.GetComponent<RectTransform>().rect.width;
                        transform.transform.localPosition = Vector3.zero;
                        // Starts one panel width along +x from the parent origin, e.g. x = 800 for
                        // an 800-wide rect. It then moves to zero over 0.6 s, snapping to whole
                        // units.
                        transform.transform.localPosition = new Vector3(pannelWidth, 0, 0);
                        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_goal_panel_sliding_in_01);
                        transform.DOKill();
                        transform.DOLocalMove(Vector3.zero, 0.6f, true).OnComplete(OnDialogueEntryAnimationCompleted).SetEase(mUIEntryEaseType).OnStart(OnDialogueEntryAnimationStarted);

                        break;

                    default:
                        // Any other entry value shows the screen at full scale with no tween.
                        transform.localScale = Vector3.one;
                        OnDialogueEntryAnimationStarted();
                        OnDialogueEntryAnimationCompleted();
                        break;
                }
            }
            else
            {
                // The no-animation path still runs both callbacks in order, so the manager flags
                // and event system end the same as after a tween.
                OnDialogueEntryAnimationStarted();
                OnDialogueEntryAnimationCompleted();
            }
        }

        void PerformUIExitAnimation()
        {
            Vector3 endPosition = new Vector3();
            if (mUserInterfaceDisplayExitAnimation != UserInterfaceExitAnimation.Default && RYUtilities.IS_LOW_END == false)
            {
                switch (mUserInterfaceDisplayExitAnimation)
                {
                    case UserInterfaceExitAnimation.DialogueScaletoZero:

                        // Scale restarts from 1, so the 0.2 s shrink to zero always covers the
                        // full range.
                        transform.localScale = Vector3.one;
                        if (mUserInterfaceType == UserInterfaceType.BackgroundVisiblePopUp)
                        {
                            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_dialog_close_01);
                        }
                        else if (mUserInterfaceType == UserInterfaceType.CompleteUI)
                        {
                            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
                        }
                        transform.DOScale(Vector3.zero, 0.2f).OnComplete(OnDialogueExitAnimationCompleted).OnStart(OnDialogueExitAnimationStarted);

                        break;

                    case UserInterfaceExitAnimation.DialogueSlidetoRight:
                        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_goal_panel_sliding_in_01);
                        float pannelWidth = this.gameObject.GetComponent<RectTransform>().rect.width;
                        float offset = 10;
                        pannelWidth += offset;
                        // Ends at -(width + 10), e.g. -410 for a 400-wide panel, so the panel
                        // moves past its own width with a 10-unit margin.
                        transform.DOLocalMove(new Vector3(-pannelWidth, 0f, 0), 0.3f, true).OnComplete(OnDialogueExitAnimationCompleted).SetEase(mUIExitEaseType).OnStart(OnDialogueExitAnimationStarted);

                        break;
                }
            }
            else
            {
                // Both callbacks run immediately, so the manager is told of the close and
                // ClosingTopMostUI starts without waiting.
                OnDialogueExitAnimationStarted();
                OnDialogueExitAnimationCompleted();
            }
        }
        #endregion
    }
}
