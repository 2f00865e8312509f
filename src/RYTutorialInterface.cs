using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using Almevia;
using Almevia.UserInterface;

/// <summary>
/// The tutorial layer over the screens: a dialogue with the step's title and text, the tutorial
/// chef, a dimming overlay and a pointing hand. RYTutorialManager fills it with a RYTutorialDetail;
/// the screens send TutorialUIRelatedData commands to show or hide its parts or to animate the chef.
/// </summary>
public class RYTutorialInterface : RYUserInterface
{
    public RYChefAnimation mChefModel;

    [SerializeField] private GameObject m_dialogue;
    [SerializeField] private TextMeshProUGUI m_titleText;
    [SerializeField] private TextMeshProUGUI m_descriptionText;
    [SerializeField] private Image m_overlay;
    [SerializeField] private GameObject m_hand;

    private bool m_pulsing;
    private int m_chefId = -1;

    /// <summary>
    /// True while the dialogue plays its entry animation.
    /// </summary>
    public bool isDialogueAnimating { get; private set; }

    public override void UpdateDetails(object data)
    {
        RYTutorialDetail detail = data as RYTutorialDetail;
        if (detail != null)
        {
            ShowTutorial(detail);
            return;
        }
        TutorialUIRelatedData command = data as TutorialUIRelatedData;
        if (command == null)
        {
            return;
        }
        switch (command.mType)
        {
            case TutorialScreenCommand.eShow:
            case TutorialScreenCommand.eHide:
                SetElementsActive(command.mElements, command.mType == TutorialScreenCommand.eShow);
                break;
            case TutorialScreenCommand.eTutorialMessage:
                // Puts the current step's text back on the listed elements and shows them.
                RYTutorialDetail current = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
                if (current != null)
                {
                    SetTexts(current);
                }
                SetElementsActive(command.mElements, true);
                break;
            case TutorialScreenCommand.eChefAnimation:
                // Parameters: the ChefAnimationStatus and whether it loops.
                if (command.mParams != null && command.mParams.Count > 0 && mChefModel != null)
                {
                    bool loop = command.mParams.Count > 1 && Convert.ToBoolean(command.mParams[1]);
                    mChefModel.PlayChefAnimation((ChefAnimationStatus)command.mParams[0], loop);
                }
                break;
        }
    }

    /// <summary>
    /// Shows a step: its text in the dialogue, which grows in and then raises
    /// EventTutorialDialogAnimationCompleted, and the tutorial chef when the step asks for one.
    /// The hand of an earlier step is hidden; the overlay is left as the callers set it.
    /// </summary>
    void ShowTutorial(RYTutorialDetail inDetail)
    {
        gameObject.SetActive(true);
        HideTutorialHand();
        SetTexts(inDetail);
        if (mChefModel != null)
        {
            mChefModel.gameObject.SetActive(inDetail.REQUIRE_CHEF);
            if (inDetail.REQUIRE_CHEF)
            {
                if (m_chefId != inDetail.CHEF_ID)
                {
                    m_chefId = inDetail.CHEF_ID;
                    mChefModel.AssignChefProperties(m_chefId);
                }
                mChefModel.PlayChefAnimation(ChefAnimationStatus.eTutIdle, true);
            }
        }
        isDialogueAnimating = true;
        m_dialogue.SetActive(true);
        m_dialogue.transform.DOKill();
        m_pulsing = false;
        m_dialogue.transform.localScale = Vector3.zero;
        m_dialogue.transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack).OnComplete(OnDialogueShown);
    }

    void OnDialogueShown()
    {
        isDialogueAnimating = false;
        GameEventManager.Instance.onEventTutorialDialogAnimationCompleted();
    }

    /// <summary>
    /// A tap on the dialogue (the step's prompt): a step that waits for no move of the player tells the
    /// screen on top, which moves it on.
    /// </summary>
    public void OnClickTutorialPrompt()
    {
        RYTutorialDetail current = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
        if (current != null && RYTutorialManager.SharedInstance().TUTORIAL_IN_VIEW && !current.REQUIRE_GESTURE)
        {
            GameEventManager.Instance.onEventForcedTutorialClicked(current.TUTORIAL_ID);
        }
    }

    void SetTexts(RYTutorialDetail inDetail)
    {
        m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString(inDetail.TITLE);
        m_descriptionText.text = RYLocalizationManager.SharedInstance().getLocalizedString(inDetail.DESCRIPTION);
    }

    void SetElementsActive(List<TutorialElements> inElements, bool inActive)
    {
        if (inElements == null)
        {
            return;
        }
        for (int i = 0; i < inElements.Count; i++)
        {
            if (inElements[i] == TutorialElements.eTutorialDialogue)
            {
                m_dialogue.SetActive(inActive);
            }
            else if (mChefModel != null)
            {
                mChefModel.gameObject.SetActive(inActive);
            }
        }
    }

    /// <summary>
    /// Dims the screen behind the tutorial; inFillAmount is the part of the screen covered
    /// (1 covers it all, less leaves the board's match area uncovered).
    /// </summary>
    public void EnableOverlay(float inFillAmount = 1f)
    {
        m_overlay.gameObject.SetActive(true);
        m_overlay.fillAmount = inFillAmount;
    }

    public void DiableOverlay()
    {
        m_overlay.gameObject.SetActive(false);
    }

    /// <summary>
    /// Puts the hand at inPosition (local to this layer, where the pointed-at button was moved)
    /// and keeps it tapping; inCallback runs once the hand is in place.
    /// </summary>
    public void AnimateHand(Vector3 inPosition, TutorialHandAnimElements inElement, Action inCallback = null)
    {
        HideTutorialHand();
        if (inElement == TutorialHandAnimElements.eNone)
        {
            return;
        }
        m_hand.SetActive(true);
        m_hand.transform.SetAsLastSibling();
        m_hand.transform.localPosition = inPosition;
        m_hand.transform.localScale = Vector3.one;
        m_hand.transform.DOScale(0.8f, 0.4f).SetLoops(-1, LoopType.Yoyo);
        if (inCallback != null)
        {
            inCallback();
        }
    }

    public void HideTutorialHand()
    {
        m_hand.transform.DOKill();
        m_hand.SetActive(false);
    }

    /// <summary>
    /// Run as a coroutine: the hand traces the current step's match path over the board, again
    /// and again, until the step changes or the player's touch hides the hand.
    /// </summary>
    public IEnumerator AnimateMatch()
    {
        RYTutorialDetail tutorial = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
        RYGridManager grid = RYGameSceneManager.SharedInstance().mGridManager;
        if (tutorial == null || tutorial.MATCH_CELLS == null || grid == null)
        {
            yield break;
        }
        List<Vector3> path = new List<Vector3>();
        for (int i = 0; i < tutorial.MATCH_CELLS.Count; i++)
        {
            int id = Convert.ToInt32(tutorial.MATCH_CELLS[i]);
            RYCell cell = grid.getCellAtPosition(grid.getRowIndexById(id), grid.getColumnIndexById(id));
            if (cell != null)
            {
                path.Add(cell.transform.position);
            }
        }
        if (path.Count == 0)
        {
            yield break;
        }
        HideTutorialHand();
        m_hand.SetActive(true);
        const float stepTime = 0.3f;
        while (m_hand.activeSelf && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL == tutorial)
        {
            m_hand.transform.position = path[0];
            for (int i = 1; i < path.Count && m_hand.activeSelf; i++)
            {
                for (float t = 0f; t < stepTime && m_hand.activeSelf; t += Time.deltaTime)
                {
                    m_hand.transform.position = Vector3.Lerp(path[i - 1], path[i], t / stepTime);
                    yield return null;
                }
                m_hand.transform.position = path[i];
            }
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Starts or stops the dialogue's pulse that asks the player to look at it.
    /// </summary>
    public void animatePlusatingDialog(bool inAnimate)
    {
        if (m_pulsing)
        {
            m_dialogue.transform.DOKill();
            m_dialogue.transform.localScale = Vector3.one;
        }
        m_pulsing = inAnimate;
        if (inAnimate)
        {
            m_dialogue.transform.DOScale(1.05f, 0.5f).SetLoops(-1, LoopType.Yoyo);
        }
    }

    /// <summary>
    /// Hides the layer. While a step is still in view (a pause) its parts keep their state, so
    /// showing the layer again brings the step back; once no step is in view they are hidden too.
    /// </summary>
    public void CloseTutorials()
    {
        if (!RYTutorialManager.SharedInstance().TUTORIAL_IN_VIEW)
        {
            HideTutorialHand();
            DiableOverlay();
            m_dialogue.SetActive(false);
            if (mChefModel != null)
            {
                mChefModel.gameObject.SetActive(false);
            }
        }
        isDialogueAnimating = false;
        gameObject.SetActive(false);
    }
}
