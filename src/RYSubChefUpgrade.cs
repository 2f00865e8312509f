/*
 * Drives a chef's upgrade screen and its info view through DOTween scale, move and fade sequences.
 * UpdateChefUpgradeScreen caches the chef id, spine object, grayscale material, ingredient type
 * and owning RYChefDescriptionScreen, loads evolve and upgrade levels from RYUserConfigManager,
 * and fills the booster, cooking speed, skill cards, progress bar and colours.
 * ResetChefUpgradeScreen collapses every element to zero scale so StartFirstAnimation can grow
 * them back in. After a promotion, a chain of tween callbacks starting at updateProgressBar(false)
 * advances the bar, counts the cooking speed up, refreshes the screen, replays the chef and ends
 * in FinishPromoteAnimation. isAnimating is set by the promote and info-toggle paths and cleared
 * by the last callback of each sequence; chef taps and the idle loop check it and use
 * isChefAnimating for their own sequences.
 */
using UnityEngine;
using System.Collections.Generic;
using Almevia;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;
using System.Collections;

public class RYSubChefUpgrade : MonoBehaviour {


	[SerializeField] private SkillCardScriptableData				mSkillCardData;
    [SerializeField] private RYChefUpgradeAnimation					mUpgradeAnimation;

	#region UI Variables

	/// <summary>
	/// One chef spine UI per evolve stage; AssignChefPropertiesToAllChef gives slot i look i+1, so
	/// the current chef is read at index evolveLevel-1 and the other slots act as smaller previews.
	/// </summary>
	[SerializeField] private RYChefUI[] 	        m_UpgradeScreenChefUI;
    [SerializeField] public RYChefUI			    ryBoooster;
	[SerializeField] private TextMeshProUGUI		m_CookingSpeedText;             //Static Text
	[SerializeField] private TextMeshProUGUI		m_PowerText;					//Static text
	[SerializeField] private TextMeshProUGUI		m_SkillRequiredText;			//Static Text
	[SerializeField] private TextMeshProUGUI		m_PromoteText;                  //Static Text
	/// <summary>
	/// Its interactable flag is cleared by UpdateChefUpgradeScreen and set again five seconds after
	/// SetUpgradButtonState runs.
	/// </summary>
	[SerializeField] public Button                  m_PromoteButton;

	[SerializeField] private TextMeshProUGUI		m_GetSkillCardFromText;		



    [SerializeField] private Button 		        m_InfoButton;                   //InfoButton
	
	[SerializeField] private GameObject 	        m_ScorePanel;					//Score panel
	[SerializeField] private GameObject	 	        m_CardBase;					//CardBase Object
	[SerializeField] private GameObject 	        m_ChefBoxPanel;				//ChefBox Panel
	[SerializeField] private Image 			        m_GlowImg;						//GlowImg
	[SerializeField] private Image 			        m_BaseLineImg;					//baseLineImg

	[SerializeField] private Image 			        m_ProgressBarDull;				//ProgressBarDullImg
	[SerializeField] private Image 			        m_ProgressBarGlow;				//ProgressBarGlowImg
	/// <summary>
	/// Progress markers, two per evolve stage; each entry's index is compared with
	/// (evolveLevel-1)*2 + upgradelevel to decide whether it is gray, ticked or current.
	/// </summary>
	[SerializeField] private Image[] 		        m_UpgrageFullImg;				//Upgrade Full Img

	/// <summary>
	/// Parallel to m_UpgrageFullImg: one tick object per marker, indexed with the same i.
	/// </summary>
	[SerializeField] private GameObject[] 	        m_UpgradeFullCompleateObj;		//Upgrade Full Compleate Img
	/// <summary>
	/// Indexed with i/2, so one level number serves each even/odd marker pair; it needs at least
	/// half as many entries as m_UpgrageFullImg.
	/// </summary>
	[SerializeField] private TextMeshProUGUI[]      m_UpgradeFullLevelNo;			//Level Number Img
	[SerializeField] private TextMeshProUGUI		m_CookingSpeedValue;

	[SerializeField] private Image[]				Skill_CompleateImg;				//skill compleate image
	[SerializeField] private Image[]				SkillExtraRotateImg;			//skillExtraRoyateImg
    [SerializeField] private Image[]				Skill_BaseImg;					//skillBaseImg
    [SerializeField] private Image[]				Skill_CardImg;					//skillCardImg
	/// <summary>
	/// Fixed card slots: ArrangeCardPosstion uses slots 0, 1 and 2 for three cards, slot 1 for one
	/// card, and slots 3 and 4 for two cards.
	/// </summary>
	[SerializeField] private Transform[]  			Skill_BaseFixPosstion;          //card postions to shift
	[SerializeField] private TextMeshProUGUI[]		m_CardCurrentSkillValue;		//skill number  10
	[SerializeField] private TextMeshProUGUI[]		m_CardOutOfSkillValue;			//skill number  12

	[SerializeField] public GameObject              chefBoxButton;				    //chefbox button
	[SerializeField] public RYBoxSpineUI 			m_RYBoxSpineUI;			    //Hold Box spine for Animation

	//info screen UI
	[SerializeField] private Sprite			        m_InfoButtonSprite;	    //infoButton
	[SerializeField] private Sprite			        m_InfoToBackButtonSprite;	    //infoToBackButton

    [SerializeField] private VerticalLayoutGroup    m_VerticalLayoutGroup;		//verticalLayout

	[SerializeField] private GameObject 	        infoTextPanel;				//InfoTextPanel
	[SerializeField] private GameObject	 	        infoCookingSpeedPanel;					//InfoCookingPanel
	[SerializeField] private GameObject 	        infoPowerPanel;				//InfoPanel
	[SerializeField] private TextMeshProUGUI	    m_ChefDescriptionText;			//infoDescriptionText
	/// <summary>
	/// The point the current chef flies to and dances at after a promotion that starts a new evolve
	/// stage.
	/// </summary>
	[SerializeField] public GameObject 		        infoScreenTransform;			//Holds an empty object to determin the postion of chef to be go
	/// <summary>
	/// The point the current chef moves to when the info view opens.
	/// </summary>
	[SerializeField] private GameObject				NewInfoScreenTransform;			//Holds an empty object to determin the postion of chef to be go

	[SerializeField] private Button 				m_ChefButton;					//move near chef to animate onec in a while

	[SerializeField] private GameObject				m_NewCookingSpeedPanel;
	[SerializeField] private TextMeshProUGUI 		m_CookingSpeedUpgradeToText;
	[SerializeField] private TextMeshProUGUI		m_CookingSpeedUpgradeToValue;
	[SerializeField] private TextMeshProUGUI		m_CongratulationText;
	[SerializeField] private TextMeshProUGUI		m_ChefUpgradedText;
	[SerializeField] private TextMeshProUGUI		m_FullUpgradeText;
	[SerializeField] private TextMeshProUGUI[]		m_SkillCardName;
	[SerializeField] private Image[]	        	skillNameHolderImg;



	[SerializeField] private TextMeshProUGUI		m_InfoCookingHeaderText;
	[SerializeField] private TextMeshProUGUI		m_InfoCookingValue;
	[SerializeField] private TextMeshProUGUI		m_InfoPowerHeaderText;
	[SerializeField] private TextMeshProUGUI		m_BoosterLevelText;
	[SerializeField] private TextMeshProUGUI		m_BoosterTitleText;
	[SerializeField] private TextMeshProUGUI		m_BoosterDescriptionText;

	/// <summary>
	/// Booster positions for the upgrade view and the info view; MoveBoosterToUpgradecreen and
	/// MoveBoosterToInfoscreen snap the booster between them.
	/// </summary>
	[SerializeField] private GameObject mBoosterPosUpgradeScreen;
	[SerializeField] private GameObject mBoosterPosInfoScreen;


	//info booster button publick showing
	[SerializeField] private Image					mChefBaseImg;
	[SerializeField] private Image					mInfoBoosterBorderSpeedImg;
	[SerializeField] private Image					mInfoBoosterBorderPowerImg;
	[SerializeField] private Image					mInfoBoosterTextBaseSpeedImg;
	[SerializeField] private Image					mInfoBoosterTextBasePowerImg;
	[SerializeField] private GameObject				mGetNowButtonObj;
	[SerializeField] private TextMeshProUGUI		m_ChefCostText;
	[SerializeField] private TextMeshProUGUI		m_GetNowText;



	/// <summary>
	/// Every element is tinted in updateScreenColor, but only the parent of element 0 is scaled, as
	/// one group.
	/// </summary>
	[SerializeField] private Image[]				m_BackRayGlowObj;

   

	#endregion 

	#region private variables
	/// <summary>
	/// World positions of the chef UIs captured in InitializeText; CommonUiAdjustment and the
	/// return tweens put moved chefs back here.
	/// </summary>
	private Vector3[]			m_ChefsPossition;
	/// <summary>
	/// Resting position of the flying cooking-speed label, restored before each count-up.
	/// </summary>
	private  Vector3			m_cookingSpeedPos;

	/// <summary>
	/// Card requirements read by DisplayNextUpgradeCards; emptied by clearCardDetailList at every
	/// refresh.
	/// </summary>
	private List<CardDetail> 	CardDetailList = new List<CardDetail>(); 

	/// <summary>
	/// Guards a tap or idle-loop chef animation so another cannot start until the running one
	/// finishes.
	/// </summary>
	private bool				isChefAnimating = false;

	/// <summary>
	/// True while the info view is open or opening; flipped by OnPressedInfoButton and reset by
	/// CommonUiAdjustment.
	/// </summary>
	private bool isInfoScreen = false;

	private int myCurrentChefId;

	private GameObject myChefSpineOjb;

	private Material myGrayScaleMat;

	private IngredientsType myCurrentIngredientsType;

	private RYChefDescriptionScreen mChefDescriptionScreen;

	private bool	isSpecialChef;

	private bool	isPurchesedChef;

    /// <summary>
    /// Loaded in updateChefLevel; evolveLevel must be at least 1 because chef arrays are indexed
    /// with evolveLevel-1, and OnClickPromoteChefButton treats upgradelevel as either 0 or
    /// non-zero.
    /// </summary>
    private int     evolveLevel;
    private int     nextEvolveLevel;
    private int     upgradelevel;
    private int     nextUpgradeLevel;
    /// <summary>
    /// Set once evolveLevel reaches 5; m_FullUpgradeText then takes the place of the card panel.
    /// </summary>
    private bool    isFullUpgraded = false;

	/// <summary>
	/// True only when every shown skill card is complete; DisplayNextUpgradeCards computes it and
	/// OnClickPromoteChefButton requires it.
	/// </summary>
	private bool isActiveUpgradeButton = false;

	/// <summary>
	/// Set while a promotion or an info-view transition plays; cleared by FinishPromoteAnimation,
	/// FinishUpgradeToInfoScreenAnimation, FinishInfoToUpgradeScreenAnimation and
	/// CommonUiAdjustment.
	/// </summary>
	private bool isAnimating = false;

	#endregion

	/// <summary>
	/// Must run before ResetChefUpgradeScreen, because CommonUiAdjustment reads m_ChefsPossition
	/// and would hit a null array otherwise.
	/// </summary>
	public void  InitializeText()
	{
        // These are world positions taken at this call, so the chefs must already be at their
        // resting layout.
        m_ChefsPossition             =  new Vector3[m_UpgradeScreenChefUI.Length];

        for (int i = 0; i < m_UpgradeScreenChefUI.Length; i++) {
            m_ChefsPossition[i] = m_UpgradeScreenChefUI[i].transform.position;
        }

		m_cookingSpeedPos = m_CookingSpeedUpgradeToValue.transform.position;

		m_CookingSpeedText.text 			= RYLocalizationManager.SharedInstance().getLocalizedString("cooking_speed");
		m_PowerText.text 					= RYLocalizationManager.SharedInstance().getLocalizedString("power");
		m_SkillRequiredText.text 			= RYLocalizationManager.SharedInstance().getLocalizedString("mastery_skills_required");
		m_PromoteText.text 					= RYLocalizationManager.SharedInstance().getLocalizedString("upgrade");

		m_GetSkillCardFromText.text 		= RYLocalizationManager.SharedInstance().getLocalizedString("get_mastery_cards_text");


		m_CookingSpeedUpgradeToText.text    = RYLocalizationManager.SharedInstance().getLocalizedString("cooking_speed");
		m_CongratulationText.text           = RYLocalizationManager.SharedInstance().getLocalizedString("congratulation");
		m_ChefUpgradedText.text             = RYLocalizationManager.SharedInstance().getLocalizedString("chef_upgraded");
		m_FullUpgradeText.text              = RYLocalizationManager.SharedInstance().getLocalizedString("full_upgraded");

		m_InfoCookingHeaderText.text        = RYLocalizationManager.SharedInstance().getLocalizedString("cooking_speed");
		m_InfoPowerHeaderText.text          = RYLocalizationManager.SharedInstance().getLocalizedString("power");

		m_GetNowText.text 					= RYLocalizationManager.SharedInstance().getLocalizedString("get_now");
	}

	/// <summary>
	/// Resets the upgrade animation, passing true, and then collapses the screen to its pre-entry
	/// state.
	/// </summary>
	public void ResetChefUpgradeScreen()
	{
		mUpgradeAnimation.ResetAnimation(true);

        CommonUiAdjustment();
	}

	#region private functions

	/// <summary>
	/// Each element's tweens are killed before its scale is zeroed, so a tween left over from a
	/// previous visit cannot overwrite the reset values.
	/// </summary>
	private void CommonUiAdjustment()
	{
		m_InfoButton.transform.DOKill();
		m_InfoButton.transform.localScale				= Vector3.zero;
        


		m_ScorePanel.transform.DOKill();
		m_ScorePanel.transform.localScale				= Vector3.zero;


		ryBoooster.transform.DOKill();
		ryBoooster.transform.localScale					= Vector3.zero;

		m_CardBase.transform.DOKill();
		m_CardBase.transform.localScale					= Vector3.zero;
		m_CardBase.gameObject.SetActive(true);

		 
		m_ChefBoxPanel.transform.DOKill();
		// Only Y is zeroed, so the panel later grows vertically.
		m_ChefBoxPanel.transform.localScale				= new Vector3(1f, 0f, 1f);

		m_GlowImg.transform.DOKill();
		m_GlowImg.transform.localScale					= Vector3.zero;

		m_BaseLineImg.transform.DOKill();
		m_BaseLineImg.transform.localScale				= Vector3.zero;

		m_ProgressBarDull.transform.DOKill();
		m_ProgressBarDull.transform.localScale			= Vector3.zero;

		m_ProgressBarGlow.transform.DOKill();
		m_ProgressBarGlow.transform.localScale			= Vector3.zero;

		for (int i = 0; i < m_UpgrageFullImg.Length; i++) {
			m_UpgrageFullImg[i].transform.DOKill();
			m_UpgrageFullImg[i].transform.localScale		= Vector3.zero;
		}

		// Chefs moved by the info view or by the promotion dance return to the positions captured
		// in InitializeText.
		for (int i = 0; i < m_UpgradeScreenChefUI.Length; i++) {
			m_UpgradeScreenChefUI[i].transform.DOKill();
			m_UpgradeScreenChefUI[i].transform.localScale		= Vector3.zero;
			m_UpgradeScreenChefUI[i].transform.position			= m_ChefsPossition[i];
		}

		m_CookingSpeedUpgradeToValue.transform.position		= m_cookingSpeedPos;

		// The info state and button sprite are reset together with the panels, so the next info
		// tap opens the info view.
		isInfoScreen	=	false;
		m_InfoButton.image.sprite 							= m_InfoButtonSprite;

		infoTextPanel.transform.DOKill();
		infoTextPanel.transform.localScale					= Vector3.zero;
		infoTextPanel.SetActive(false);

		infoCookingSpeedPanel.transform.DOKill();
		infoCookingSpeedPanel.transform.localScale			= Vector3.zero;
		infoCookingSpeedPanel.SetActive(false);

		infoPowerPanel.transform.DOKill();
		infoPowerPanel.transform.localScale					= Vector3.zero;
		infoPowerPanel.SetActive(false);

		mChefBaseImg.transform.DOKill();
		mChefBaseImg.transform.localScale					= Vector3.zero;

		m_ChefDescriptionText.transform.DOKill();
		m_ChefDescriptionText.transform.localScale			= Vector3.zero;

		isAnimating 										= false;

		m_ChefButton.interactable							= false;


		m_ChefButton.gameObject.SetActive(false);

		isChefAnimating										= false;

		m_NewCookingSpeedPanel.transform.DOKill();
		m_NewCookingSpeedPanel.transform.localScale 		= Vector3.zero;

		m_CookingSpeedUpgradeToValue.transform.DOKill();
		m_CookingSpeedUpgradeToValue.transform.localScale 	= Vector3.zero;

		m_CongratulationText.transform.DOKill();
		m_CongratulationText.transform.localScale			= Vector3.zero;

		m_ChefUpgradedText.transform.DOKill();
		m_ChefUpgradedText.transform.localScale 			= Vector3.zero;

		m_FullUpgradeText.transform.DOKill();
		m_FullUpgradeText.transform.localScale 				= Vector3.zero;

		mGetNowButtonObj.transform.DOKill();
		mGetNowButtonObj.transform.localScale				= Vector3.zero;


		// The ray glow group is reached through the parent of element 0, so the array needs at
		// least one entry.
		m_BackRayGlowObj[0].transform.parent.transform.DOKill();
		m_BackRayGlowObj[0].transform.parent.transform.localScale = Vector3.zero;

		// Only tweens are killed here; the promote button's scale is left as it is.
		m_PromoteButton.transform.DOKill();

	}

	/// <summary>
	/// Tween callback that swaps the previous screen's chef spine for this screen's current chef;
	/// the object is turned off and on again before its idle loop starts.
	/// </summary>
	void FinishMainChefScale()
	{
		GetPrevScreenChefSpine().SetActive(false);

		m_UpgradeScreenChefUI[evolveLevel-1].gameObject.SetActive(false);
		m_UpgradeScreenChefUI[evolveLevel-1].gameObject.SetActive(true);
		m_UpgradeScreenChefUI[evolveLevel-1].PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true);		
	}


	/// <summary>
	/// With isBypssToInfoScreen the current chef is sized at once and the info view opens directly.
	/// Otherwise the upgrade view builds up in waves: bars and markers at 0s, other chefs and glow
	/// at 0.5s, booster and score at 1s, cards or full-upgrade text at 1.5s, and chef box panel and
	/// info button at 2s.
	/// </summary>
	public void StartFirstAnimation(bool isBypssToInfoScreen)
	{	
		if (isBypssToInfoScreen) {
            float scale            = 0.7f;
            // GetAdjustScaleValue on the description screen adapts the base scale to the chef id.
            scale                  = mChefDescriptionScreen.GetAdjustScaleValue(scale, GetMyCurrentChefId());
            m_UpgradeScreenChefUI[(evolveLevel-1)].transform.localScale 			= new Vector3(scale, scale, scale);

			FinishMainChefScale();
			StartUpgradeToInfoScreenAnimation();
		}
		else
		{
			m_BaseLineImg.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
			m_ProgressBarDull.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);

			m_ProgressBarGlow.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);

			for (int i = 0; i < m_UpgrageFullImg.Length; i++) {
				// Example: evolveLevel 2 with upgradelevel 0 gives index 2, an even marker, which
				// is drawn at 1.4 as the current one; with upgradelevel 1 the index is 3, which is
				// odd, so no marker is enlarged.
				int index = ((evolveLevel-1) * 2 + upgradelevel);
				if(i == index && i%2 == 0)
					m_UpgrageFullImg[i].transform.DOScale(new Vector3(1.4f, 1.4f, 1.4f), 0.5f).SetEase(Ease.OutBack);
				else
					m_UpgrageFullImg[i].transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
			}


            for (int i = 0; i < m_UpgradeScreenChefUI.Length; i++) {
                if (i + 1 != evolveLevel) {
                    m_UpgradeScreenChefUI[i].gameObject.SetActive(false);
                    m_UpgradeScreenChefUI[i].gameObject.SetActive(true);

                    // Preview size grows with the slot: slot 0 gets 0.36 and slot 3 gets 0.48,
                    // before the per-chef adjustment.
                    float scale   = 0.36f + 0.04f * i;

                    scale         = mChefDescriptionScreen.GetAdjustScaleValue(scale, GetMyCurrentChefId());
                    m_UpgradeScreenChefUI[i].transform.DOScale(new Vector3(scale, scale, scale), 0.5f).SetEase(Ease.OutBack).SetDelay(0.5f);
                }
                else {
                    float scale       = 0.7f;
                    scale             = mChefDescriptionScreen.GetAdjustScaleValue(scale, GetMyCurrentChefId());
                    // The current chef's scale tween starts, then its object is deactivated and
                    // moved above its siblings; FinishMainChefScale shows it again and hides the
                    // previous screen's spine when the tween ends.
                    m_UpgradeScreenChefUI[i].transform.DOScale(new Vector3(scale, scale, scale), 0.5f).SetEase(Ease.OutBack).OnComplete(FinishMainChefScale);

                    m_UpgradeScreenChefUI[i].gameObject.SetActive(false);

                    m_UpgradeScreenChefUI[i].transform.SetAsLastSibling();
                }
            }

			m_GlowImg.transform.DOScale(Vector3.one, 0.5f).SetDelay(0.5f).SetEase(Ease.OutBack);

			ryBoooster.transform.DOScale(new Vector3(0.7f, 0.7f, 0.7f),0.5f).SetDelay(1f).SetEase(Ease.OutBack);

			m_ScorePanel.transform.DOScale(Vector3.one, 0.5f).SetDelay(1f).SetEase(Ease.OutBack);

			m_ChefBoxPanel.transform.DOScale(Vector3.one, 0.5f).SetDelay(2f).SetEase(Ease.OutBack);

			m_InfoButton.transform.DOScale(Vector3.one, 0.5f).SetDelay(2f).SetEase(Ease.OutBack).OnComplete(FinishFirstAnimation);


			// The chef box button is interactable only when the user config allows the chef box,
			// yet it is still shown while the card tutorial executes.
			if (RYUserConfigManager.SharedInstance().CanShowChefBox()) {
				chefBoxButton.GetComponent<Button>().interactable = true;
			} 
			else {
				chefBoxButton.GetComponent<Button>().interactable = false;
			}


			if(RYUserConfigManager.SharedInstance().CanShowChefBox() || mChefDescriptionScreen.CARD_TUTORIAL_EXECUTING)
			{
				chefBoxButton.SetActive(true);
				m_GetSkillCardFromText.gameObject.SetActive(true);
				chefBoxButton.transform.DOScale(Vector3.one, 0.5f).SetDelay(2f);
                m_RYBoxSpineUI.AssignBoxProperties(ChefBoxes.eCommonChefBox);
                m_RYBoxSpineUI.PlayBoxAnimation(ChefBoxesAnimation.eBoxIdel, true);
                m_RYBoxSpineUI.gameObject.SetActive(false);
                m_RYBoxSpineUI.gameObject.SetActive(true);
			}
			else
			{
				chefBoxButton.SetActive(false);
				m_GetSkillCardFromText.gameObject.SetActive(false);
			}

            // Full-upgraded chefs get the full-upgrade text in place of the card panel.
            if (isFullUpgraded) {
                m_FullUpgradeText.transform.DOScale(Vector3.one, 0.5f).SetDelay(1.5f).SetEase(Ease.OutBack);
            }
			else {
                m_CardBase.transform.DOScale(Vector3.one, 0.5f).SetDelay(1.5f).SetEase(Ease.OutBack);
            }
		}
	}

    void FinishFirstAnimation()
    {
        if (mChefDescriptionScreen != null) {
        }
    }

    /// <summary>
    /// Entries are set to null before Clear; the list is empty afterwards.
    /// </summary>
    void clearCardDetailList()
	{
		for (int i = 0; i<CardDetailList.Count; i++) {
            CardDetailList[i] = null;			
		}
		CardDetailList.Clear();		
	}


    /// <summary>
    /// Loads both level fields for the chef; an evolveLevel of 5 or more marks it full upgraded, so
    /// 4 gives false and 5 gives true.
    /// </summary>
    public void updateChefLevel(int ChefId)
    {
        evolveLevel                 = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)ChefId);
        upgradelevel                = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel((ChefType)ChefId);

        if (evolveLevel >= 5) {
            isFullUpgraded = true;
        }
        else {
            isFullUpgraded = false;
        }

    }


    /// <summary>
    /// Every slot gets the same chef and a look one higher than its index, which is what lets
    /// evolveLevel-1 select the current stage.
    /// </summary>
    void AssignChefPropertiesToAllChef(int ChefId)
    {
        for (int i = 0; i < m_UpgradeScreenChefUI.Length; i++) {
            m_UpgradeScreenChefUI[i].AssignChefProperties(ChefId);
            m_UpgradeScreenChefUI[i].ChangeChefLook(i + 1);

        }
    }

    /// <summary>
    /// Refreshes the booster visuals and texts from the current stage's chef UI and writes the
    /// cooking speed to both the upgrade view and the info view.
    /// </summary>
    public void updateBoosterAndCookingSpeed()
    {
        // Reads INGRDIENT_TYPE and CHEF_BOOSTER from the current chef UI, so
        // AssignChefPropertiesToAllChef must already have run for this chef.
        ryBoooster.AssignIngredientProperties(m_UpgradeScreenChefUI[(evolveLevel-1)].INGRDIENT_TYPE, (ChefType)myCurrentChefId);


        string m_BoosterAnim            = RYCellDisplayManager.SharedInstance().getIngredientBoosterAnimationNames(myCurrentChefId,
                                                                                                                    m_UpgradeScreenChefUI[evolveLevel-1].INGRDIENT_TYPE ,
                                                                                                                    m_UpgradeScreenChefUI[evolveLevel-1].CHEF_BOOSTER,
                                                                                                                    -1);
        
        ryBoooster.PlayIngredientAnimation(m_BoosterAnim, true);
        // The object is turned off and on after the new animation is assigned, which runs its
        // disable and enable callbacks.
        ryBoooster.gameObject.SetActive(false);
        ryBoooster.gameObject.SetActive(true);

        MoveBoosterToUpgradecreen();

        // While the chef box is not yet available, the booster animation is replayed through
        // PauseBoosterSpineAnimation.
        if (!RYUserConfigManager.SharedInstance().CanShowChefBox()) {
            PauseBoosterSpineAnimation();
        }


        // Convert.ToInt16 throws OverflowException if the value lies outside -32768..32767.
        int cookingSpeed                    = System.Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefUpgradeData(GetMyCurrentChefId(),
                                                                                                                             ChefParam.eChefHitPoint,
                                                                                                                             upgradelevel,
                                                                                                                             evolveLevel));
        m_CookingSpeedValue.text            = cookingSpeed.ToString();
        m_InfoCookingValue.text             = cookingSpeed.ToString();

        // The booster range is shifted down by one and negatives are clamped to zero: range 3
        // reads entry 2, while range 0 and range 1 both read entry 0.
        int boosterLevel                    = m_UpgradeScreenChefUI[(evolveLevel-1)].BOOSTER_RANGE;
        boosterLevel--;
        boosterLevel                        = (boosterLevel <= -1) ? 0 : boosterLevel;

        m_BoosterLevelText.text             = RYChefDetailManager.SharedInstance().GetBoosterDetails(m_UpgradeScreenChefUI[(evolveLevel-1)].CHEF_BOOSTER,
                                                                                                        BoosterParam.eStrengthDisplay,
                                                                                                        boosterLevel);
        
        m_BoosterTitleText.text             = RYChefDetailManager.SharedInstance().GetBoosterDetails(m_UpgradeScreenChefUI[(evolveLevel-1)].CHEF_BOOSTER,
                                                                                                        BoosterParam.eName,
                                                                                                        boosterLevel);
        
        m_BoosterDescriptionText.text       = RYChefDetailManager.SharedInstance().GetBoosterDetails(m_UpgradeScreenChefUI[(evolveLevel-1)].CHEF_BOOSTER,
                                                                                                        BoosterParam.eDescription,
                                                                                                        boosterLevel);
        
    }

    /// <summary>
    /// Immediate mode sets the fill to the current level's fraction. Animated mode tweens from that
    /// fraction one step further (0.125, one of eight) over one second and then continues the
    /// promotion chain in ProgressBarIncreased.
    /// </summary>
    void updateProgressBar(bool isImmediate)
    {
        if (isImmediate) {
            m_ProgressBarGlow.fillAmount    = GetProgressBarValue();
        }
        else {
            // The start value uses the levels still cached in the fields; ProgressBarIncreased
            // reloads them only after the tween.
            float currentValue              = GetProgressBarValue();

            float nextValue                 = currentValue + 0.125f;

            DOTween.To(ProgressBarIncresing, currentValue, nextValue, 1).OnComplete(ProgressBarIncreased);
        }
    }

    void ProgressBarIncresing(float value)
    {
        m_ProgressBarGlow.fillAmount = value;
    }

    /// <summary>
    /// Reloads the levels, snaps the bar to the exact new fraction, recolours the markers and then
    /// starts the cooking-speed count-up.
    /// </summary>
    void ProgressBarIncreased()
    {
        updateChefLevel(GetMyCurrentChefId());

        updateProgressBar(true);

        updateGlowDullBarLevel(GetgrayScaleMat());

        startAnimationCookingSpeed();
    }

    /// <summary>
    /// Timeline: the congratulation text fades and shrinks in from scale 4 at 0s, the chef-upgraded
    /// text at 0.6s, the speed panel appears at 1.6s, and the count-up starts at 1.9s and runs for
    /// one second.
    /// </summary>
    void startAnimationCookingSpeed()
    {
        float delay = 0f;
        // Zero-duration fades make both texts fully transparent before they fade back in.
        m_CongratulationText.DOFade(0f, 0f);
        m_ChefUpgradedText.DOFade(0f, 0f);

        m_CongratulationText.transform.localScale   = new Vector3(4f, 4f, 4f);
        m_ChefUpgradedText.transform.localScale     = new Vector3(4f, 4f, 4f);

        m_CongratulationText.DOFade(1f, 0.4f).SetDelay(delay).SetEase(Ease.OutBack);
        m_CongratulationText.transform.DOScale(Vector3.one, 0.4f).SetDelay(delay).SetEase(Ease.OutBack);

        delay += 0.6f;

        m_ChefUpgradedText.DOFade(1f, 0.4f).SetDelay(delay).SetEase(Ease.OutBack);
        m_ChefUpgradedText.transform.DOScale(Vector3.one, 0.4f).SetDelay(delay).SetEase(Ease.OutBack);


        // The target speed comes from the freshly loaded levels. The start value is parsed from
        // m_CookingSpeedValue, which still shows the old number because
        // updateBoosterAndCookingSpeed rewrites it only later, in cookingSpeedReached.
        int CookingSpeedLevel                       = System.Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefUpgradeData(GetMyCurrentChefId(),
                                                                                                                             ChefParam.eChefHitPoint,
                                                                                                                             upgradelevel,
                                                                                                                             evolveLevel));
        
        int CurrentCookingSpeed                     = System.Convert.ToInt16(m_CookingSpeedValue.text);

        m_CookingSpeedUpgradeToValue.text           = CurrentCookingSpeed.ToString();
        m_CookingSpeedUpgradeToValue.transform.position = m_cookingSpeedPos;


        delay ++;

        m_NewCookingSpeedPanel.transform.DOScale(Vector3.one, 0.1f).SetDelay(delay).SetEase(Ease.OutBack);

        m_CookingSpeedUpgradeToValue.transform.DOScale(Vector3.one, 0.1f).SetDelay(delay).SetEase(Ease.OutBack);

        delay += 0.3f;      

        // IncreasingCookingSpeed rounds each tween step, so an old speed of 120 and a new speed of
        // 150 show "+120" climbing to "+150".
        DOTween.To(IncreasingCookingSpeed, CurrentCookingSpeed, CookingSpeedLevel, 1).SetDelay(delay).OnComplete(CookingSpeedIncreased);      
    }

    void IncreasingCookingSpeed(float value)
    {
        int count   = System.Convert.ToInt16(value);

        m_CookingSpeedUpgradeToValue.text = "+" + count.ToString();
    }

    /// <summary>
    /// Shrinks the panel, then after 0.2s flies the label onto the main cooking-speed text over
    /// 0.6s.
    /// </summary>
    void CookingSpeedIncreased()
    {
        float delay = 0f;
        m_NewCookingSpeedPanel.transform.DOScale(Vector3.zero, 0.1f).SetDelay(delay);

        delay += 0.2f;

        m_CookingSpeedUpgradeToValue.transform.DOMove(m_CookingSpeedValue.transform.position, 0.6f).SetDelay(delay).SetEase(Ease.InBack).OnComplete(cookingSpeedReached);
    }

    /// <summary>
    /// Hides the flown label, punches the score panel and rewrites texts, cards and tints with the
    /// new levels before the chef is replayed.
    /// </summary>
    void cookingSpeedReached()
    {
        m_CookingSpeedUpgradeToValue.transform.localScale   = Vector3.zero;

        m_ScorePanel.transform.DOPunchScale(new Vector3(1.2f, 1.2f, 1.2f), 0.15f);

        updateBoosterAndCookingSpeed();

        updateNewCardSetToShow(GetMyCurrentChefId());

        updateChefTintColor(GetCurrentIngredientsType());

        StartAnimationAfterUpgrade();
    }

    /// <summary>
    /// An upgradelevel of 1 after the reload means the promotion stayed within the stage, so the
    /// other chefs are only resized. Any other value means a new evolve stage began, so the bars,
    /// markers and other chefs shrink away before the dance in FinishBoosterAnimation.
    /// </summary>
    void StartAnimationAfterUpgrade()
    {
        if (upgradelevel != 1) {
             
            m_GlowImg.transform.DOScale(Vector3.zero, 0.1f);

            m_BaseLineImg.transform.DOScale(Vector3.zero, 0.1f);

            m_ProgressBarDull.transform.DOScale(Vector3.zero, 0.1f);

            m_ProgressBarGlow.transform.DOScale(Vector3.zero, 0.1f);

            for (int i = 0; i < m_UpgrageFullImg.Length; i++) {
                m_UpgrageFullImg[i].transform.DOScale(Vector3.zero, 0.1f);
            }
        }

        for (int i = 0; i < m_UpgradeScreenChefUI.Length; i++) {

            if (upgradelevel == 1) {
                if (i + 1 != evolveLevel) {
                    float tempScale     = 0.36f + (0.04f * i);

                    tempScale           = mChefDescriptionScreen.GetAdjustScaleValue(tempScale, GetMyCurrentChefId());

                    m_UpgradeScreenChefUI[i].transform.DOScale(new Vector3(tempScale, tempScale, tempScale), 0.7f).SetDelay(0.5f).SetEase(Ease.OutBack);
                }
            }
            else {
                if (i + 1 != evolveLevel) {
                    m_UpgradeScreenChefUI[i].transform.DOScale(Vector3.zero, 0.7f).SetDelay(0.5f).SetEase(Ease.OutBack);
                }
            }
        }


        float scale           = 0.7f;
        scale                 = mChefDescriptionScreen.GetAdjustScaleValue(scale, GetMyCurrentChefId());
        m_UpgradeScreenChefUI[(evolveLevel-1)].transform.DOScale(new Vector3(scale, scale, scale), 0.7f).SetDelay(0.5f).SetEase(Ease.OutBack).OnComplete(FinishChefScaleAfterUpgrade);
    }

    /// <summary>
    /// Plays the booster animation once, returns to idle, and runs FinishBoosterAnimation from the
    /// completion callback.
    /// </summary>
    void FinishChefScaleAfterUpgrade()
    {

        m_UpgradeScreenChefUI[(evolveLevel-1)].PlayChefAnimation(ChefAnimationStatus.eBoosterAnim, false, 1, (resp) => {
            
            m_UpgradeScreenChefUI[(evolveLevel-1)].PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true);
            
            FinishBoosterAnimation();
                
        },true);

    }

    /// <summary>
    /// New evolve stage: the chef grows to scale 1 and moves to infoScreenTransform to dance, then
    /// at 3s returns to its slot at 0.7 and idles; at 4s the bars, markers and other chefs come
    /// back, and the card panel or full-upgrade text ends the sequence. Within a stage, only the
    /// texts fade and the panel returns after 0.5s.
    /// </summary>
    void FinishBoosterAnimation()
    {
        if (upgradelevel != 1) {

            m_UpgradeScreenChefUI[(evolveLevel - 1)].transform.DOScale(new Vector3(1f, 1f, 1f), 1f).SetEase(Ease.OutBack);
            m_UpgradeScreenChefUI[(evolveLevel - 1)].transform.DOMove(infoScreenTransform.transform.position, 1f).SetEase(Ease.OutBack).OnComplete(startDance);

            m_CongratulationText.DOFade(0f, 0.3f).SetDelay(3f);
            m_ChefUpgradedText.DOFade(0f, 0.3f).SetDelay(3f);

            m_UpgradeScreenChefUI[(evolveLevel - 1)].transform.DOScale(new Vector3(0.7f, 0.7f, 0.7f), 1f).SetDelay(3f).SetEase(Ease.InBack);
            m_UpgradeScreenChefUI[(evolveLevel - 1)].transform.DOMove(m_ChefsPossition[(evolveLevel - 1)], 1f).SetDelay(3f).SetEase(Ease.InBack).OnComplete(stopDance);

            // All restore tweens share the 4s delay, one second after the chef starts back at 3s.
            m_GlowImg.transform.DOScale(Vector3.one, 0.1f).SetDelay(4f).SetEase(Ease.OutBack);
            m_BaseLineImg.transform.DOScale(Vector3.one, 0.1f).SetDelay(4f).SetEase(Ease.OutBack);

            m_ProgressBarDull.transform.DOScale(Vector3.one, 0.1f).SetDelay(4f).SetEase(Ease.OutBack);
            m_ProgressBarGlow.transform.DOScale(Vector3.one, 0.1f).SetDelay(4f).SetEase(Ease.OutBack);

            for (int i = 0; i < m_UpgrageFullImg.Length; i++) {
                int index = ((evolveLevel - 1) * 2 + upgradelevel);
                if (i == index && i % 2 == 0) {
                    m_UpgrageFullImg[i].transform.DOScale(new Vector3(1.4f, 1.4f, 1.4f), 0.1f).SetDelay(4f).SetEase(Ease.OutBack);
                } else {
                    m_UpgrageFullImg[i].transform.DOScale(Vector3.one, 0.1f).SetDelay(4f).SetEase(Ease.OutBack);
                }
            }

            for (int i = 0; i < m_UpgradeScreenChefUI.Length; i++) {
                if (i + 1 != evolveLevel) {
                    float scale     = 0.36f + 0.04f * i;

                    scale           = mChefDescriptionScreen.GetAdjustScaleValue(scale, GetMyCurrentChefId());

                    m_UpgradeScreenChefUI[i].transform.DOScale(new Vector3(scale, scale, scale), 0.5f).SetDelay(4f).SetEase(Ease.OutBack);
                }
            }

            if (isFullUpgraded) {
                m_FullUpgradeText.transform.DOScale(Vector3.one, 0.3f).SetDelay(4f).SetEase(Ease.OutBack).OnComplete(FinishPromoteAnimation);
            }
            else {
                m_CardBase.transform.DOScale(Vector3.one, 0.3f).SetDelay(4f).SetEase(Ease.OutBack).OnComplete(FinishPromoteAnimation);
            }
        }
        else {

            m_CongratulationText.DOFade(0f, 0.3f);
            m_ChefUpgradedText.DOFade(0f, 0.3f);

            if (isFullUpgraded) {
                m_FullUpgradeText.transform.DOScale(Vector3.one, 0.3f).SetDelay(0.5f).SetEase(Ease.OutBack).OnComplete(FinishPromoteAnimation);
            }
            else {
                m_CardBase.transform.DOScale(Vector3.one, 0.3f).SetDelay(0.5f).SetEase(Ease.OutBack).OnComplete(FinishPromoteAnimation);
            }            
        }
    }

	/// <summary>
	/// Ends a promotion: clears isAnimating so taps are accepted again, records analytics, and lets
	/// the description screen run its paygate and tutorial follow-ups.
	/// </summary>
	public void FinishPromoteAnimation()
	{
		isAnimating = false;

		SendDataToAnalytics();

		mChefDescriptionScreen.CheckForPaygateAutoClose();
		mChefDescriptionScreen.TutorialAfterPromoteAnimation();
	}


    void SendDataToAnalytics()
    {
        RYUserConfigManager.SharedInstance().AddGamePlayThrough("39");

        // The chef's eChefID entry is sent as its name, together with the new levels.
        string chefName                 = RYChefDetailManager.SharedInstance().GetChefDataFromParam(System.Convert.ToInt32(GetMyCurrentChefId()), ChefParam.eChefID).ToString();
        RYAnalyticsEventManager.SharedInstance().ChefUpgraded(chefName, evolveLevel, upgradelevel);
    }

	/// <summary>
	/// Marker rule for index (evolveLevel-1)*2 + upgradelevel: markers after it use the grayscale
	/// material, even markers before it show their tick and hide their level number, and the
	/// current marker shows the level number. Example, index 3: markers 0 to 3 are coloured, marker
	/// 2's tick gives way to level number 1 because odd marker 3 is current, and markers 4 and up
	/// are gray.
	/// </summary>
	void updateGlowDullBarLevel(Material m_grayScaleMat)
	{
		for(int i = 0; i < m_UpgrageFullImg.Length; i++) {

			int index						= ((evolveLevel-1) * 2 + upgradelevel);

			if (i > index) {
				m_UpgradeFullCompleateObj[i].SetActive(false);
				m_UpgrageFullImg[i].material		= m_grayScaleMat;
				if(i%2 == 0) m_UpgradeFullLevelNo[(i/2)].gameObject.SetActive(true);
			}
			else {
				m_UpgrageFullImg[i].material		= null;
				if(i%2 == 0) {
					if (i == index) {
						m_UpgradeFullLevelNo[i/2].gameObject.SetActive(true);
						m_UpgradeFullCompleateObj[i].SetActive(false);
					}
					else {
						m_UpgradeFullLevelNo[(i/2)].gameObject.SetActive(false);
						m_UpgradeFullCompleateObj[i].SetActive(true);
					}
				}
				else {
					m_UpgradeFullCompleateObj[i].SetActive(true);

					if (i == index) {
						m_UpgradeFullCompleateObj[i-1].SetActive(false);
						m_UpgradeFullLevelNo[((i-1)/2)].gameObject.SetActive(true);
					}
				}
			}
		}
	}

	/// <summary>
	/// Tints the panels, texts and rays of both views with the palette that RYColorDataManager
	/// returns for the ingredient type.
	/// </summary>
	void updateScreenColor(IngredientsType currentIngredientsType)
	{
		m_ScorePanel.GetComponent<Image>().color			= RYColorDataManager.SharedInstance().GetScoreChefLineBaseAndTintColor(currentIngredientsType);

		m_BaseLineImg.color 								= RYColorDataManager.SharedInstance().GetScoreChefLineBaseAndTintColor(currentIngredientsType);
		m_GlowImg.color 									= RYColorDataManager.SharedInstance().GetChafGlowLineColor(currentIngredientsType);
		m_CardBase.GetComponent<Image>().color				= RYColorDataManager.SharedInstance().GetCardBasePanelColor(currentIngredientsType);
		infoTextPanel.GetComponent<Image>().color			= RYColorDataManager.SharedInstance().GetInfoBasePanelColor(currentIngredientsType);

		m_NewCookingSpeedPanel.GetComponent<Image>().color = RYColorDataManager.SharedInstance().GetScoreChefLineBaseAndTintColor(currentIngredientsType);

		m_CongratulationText.color 							= RYColorDataManager.SharedInstance().GetSkillCardNameColor(currentIngredientsType);
		m_FullUpgradeText.color 							= RYColorDataManager.SharedInstance().GetSkillCardNameColor(currentIngredientsType);

		// The loop runs over Skill_BaseImg's length, so skillNameHolderImg and m_SkillCardName
		// need at least as many entries.
		for (int i = 0; i < Skill_BaseImg.Length; i++) {
			skillNameHolderImg[i].color							= RYColorDataManager.SharedInstance().GetSkillCardNameHolderColor(currentIngredientsType);
			m_SkillCardName[i].color							= RYColorDataManager.SharedInstance().GetSkillCardNameColor(currentIngredientsType);		
		}


		mInfoBoosterBorderSpeedImg.color					= RYColorDataManager.SharedInstance().GetInfoBoosterBorderColor(currentIngredientsType);
		mInfoBoosterBorderPowerImg.color					= RYColorDataManager.SharedInstance().GetInfoBoosterBorderColor(currentIngredientsType);
		mInfoBoosterTextBaseSpeedImg.color  				= RYColorDataManager.SharedInstance().GetInfoBoosterTitleBaseColor(currentIngredientsType);
		mInfoBoosterTextBasePowerImg.color  				= RYColorDataManager.SharedInstance().GetInfoBoosterTitleBaseColor(currentIngredientsType);

		m_InfoCookingValue.color							= RYColorDataManager.SharedInstance().GetInfoBoosterNameColor(currentIngredientsType);
		m_BoosterTitleText.color							= RYColorDataManager.SharedInstance().GetInfoBoosterNameColor(currentIngredientsType);
		m_BoosterLevelText.color 							= RYColorDataManager.SharedInstance().GetInfoBoosterLevelColor(currentIngredientsType);
		m_BoosterDescriptionText.color 						= RYColorDataManager.SharedInstance().GetInfoBoosterDescriptionColor(currentIngredientsType);

		for (int i = 0; i < m_BackRayGlowObj.Length; i++) {
			m_BackRayGlowObj[i].color						= RYColorDataManager.SharedInstance().GetInfoScreenRayColor(currentIngredientsType);
		}
	}

	/// <summary>
	/// Slots after the current stage get the lock colour, the current slot the default colour, and
	/// earlier slots the dull unlocked colour; with evolveLevel 3, slots 0 and 1 are dull, slot 2
	/// is default, and slots 3 and up are locked.
	/// </summary>
	void updateChefTintColor(IngredientsType currentIngredientsType)
	{
		for (int i = 0 ; i < m_UpgradeScreenChefUI.Length; i++) {
			if (i + 1 > evolveLevel) {
				m_UpgradeScreenChefUI[i].gameObject.GetComponent<Spine.Unity.SkeletonGraphic>().color = RYColorDataManager.SharedInstance().GetLockChefColor(currentIngredientsType);
			}
			else if (i + 1 == evolveLevel){
				m_UpgradeScreenChefUI[i].gameObject.GetComponent<Spine.Unity.SkeletonGraphic>().color = RYColorDataManager.SharedInstance().GetDefalultColor();
			}
			else {
				m_UpgradeScreenChefUI[i].gameObject.GetComponent<Spine.Unity.SkeletonGraphic>().color = RYColorDataManager.SharedInstance().GetChefUnlockDullColor();
			}
		}
	}

	/// <summary>
	/// The card list is cleared every time; for full-upgraded chefs nothing else runs, so the card
	/// UI and promote button keep their previous state.
	/// </summary>
	public void updateNewCardSetToShow(int ChefId)
	{
		clearCardDetailList();

        if (!isFullUpgraded) {

            DisplayNextUpgradeCards();

            ArrangeCardPosstion();

            SetUpgradButtonState(isActiveUpgradeButton);
        }
    }

    /// <summary>
    /// Rebuilds the card set for the cached chef when a popup closes.
    /// </summary>
    public void OnPopUpClosed()
    {
        updateNewCardSetToShow(GetMyCurrentChefId());
    }

	/// <summary>
	/// Caches the context that the rest of the class reads through the small getters below.
	/// </summary>
	private void SetMyCurrentChefIdAndSpineObj(int ChefId, GameObject m_ChefSpineObj, Material m_grayScaleMat, IngredientsType currentIngredientsType, RYChefDescriptionScreen sceen,  bool isSpecial, bool isPurchesed)
	{
		myCurrentChefId					= ChefId;
		myChefSpineOjb					= m_ChefSpineObj;
		myGrayScaleMat					= m_grayScaleMat;
		myCurrentIngredientsType		= currentIngredientsType;
		mChefDescriptionScreen			= sceen;
		isSpecialChef					= isSpecial;
		isPurchesedChef					= isPurchesed;
	}

	private int GetMyCurrentChefId()
	{
		return myCurrentChefId;
	}

	private GameObject GetPrevScreenChefSpine()
	{
		return myChefSpineOjb;
	}

	private Material GetgrayScaleMat()
	{
		return myGrayScaleMat;
	}

	public IngredientsType GetCurrentIngredientsType()
	{
		return myCurrentIngredientsType;
	}

	/// <summary>
	/// Name and description are stored as localization keys in the chef data. The price text is
	/// written only for special chefs not yet bought, the same case in which
	/// ChefReachedOnInfoScreen shows the get-now button.
	/// </summary>
	void updateInfoScreenText(int ChefId, TextMeshProUGUI m_ChefNameValue)
	{
		string ChefName		=  RYChefDetailManager.SharedInstance().GetChefDataFromParam(System.Convert.ToInt32((ChefType)ChefId), ChefParam.eChefName).ToString();
		m_ChefNameValue.text = RYLocalizationManager.SharedInstance().getLocalizedString(ChefName);

		string ChefDescription	=  RYChefDetailManager.SharedInstance().GetChefDataFromParam(System.Convert.ToInt32((ChefType)ChefId), ChefParam.eChefDesc).ToString();
		m_ChefDescriptionText.text = RYLocalizationManager.SharedInstance().getLocalizedString(ChefDescription);	


		if (isSpecialChef && !isPurchesedChef) {
			int chefCost = System.Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(ChefId, ChefParam.ePurchaseCost));
            m_ChefCostText.text 		= chefCost.ToString();
		}
	}

	/// <summary>
	/// Order matters: the context is cached first because later steps read it through the getters,
	/// the levels load before any evolveLevel-1 lookup, and the chef UIs are configured before the
	/// booster step reads them. For full-upgraded chefs SetUpgradButtonState is skipped, so the
	/// promote button disabled here stays non-interactable.
	/// </summary>
	public void UpdateChefUpgradeScreen(int ChefId, Material m_grayScaleMat, IngredientsType currentIngredientsType, GameObject m_ChefSpineObj, TextMeshProUGUI m_ChefNameValue, RYChefDescriptionScreen screen, bool isSpecial, bool isPurchesed)
    {
        m_PromoteButton.interactable        = false;

		SetMyCurrentChefIdAndSpineObj(ChefId, m_ChefSpineObj, m_grayScaleMat, currentIngredientsType, screen, isSpecial, isPurchesed);

		updateInfoScreenText(ChefId, m_ChefNameValue);

		updateChefLevel(ChefId);

		AssignChefPropertiesToAllChef(ChefId);

		updateBoosterAndCookingSpeed();

		updateNewCardSetToShow(ChefId);

        updateProgressBar(true);

		updateGlowDullBarLevel(m_grayScaleMat);

		updateScreenColor(currentIngredientsType);

		updateChefTintColor(currentIngredientsType);

		updateChefBaseImg(currentIngredientsType);

    }

	void updateChefBaseImg(IngredientsType currentIngredientsType)
	{
		mChefBaseImg.sprite									= RYCellDisplayManager.SharedInstance().GetBaseForIngredient(currentIngredientsType);
	}

    /// <summary>
    /// isActiveUpgradeButton starts true and, once false, stops taking card values, so any
    /// incomplete card leaves it false; with no cards it stays true.
    /// </summary>
    void DisplayNextUpgradeCards()
    {
        isActiveUpgradeButton = true;

        for (int i= 0 ; i < CardDetailList.Count; i++) {

			Skill_BaseImg[i].transform.parent.gameObject.SetActive(true);

            Sprite cardBaseSprite           = mSkillCardData.GetSkillCardBaseSprite(CardDetailList[i].GetCardType());

            Sprite cardSprite               = mSkillCardData.GetSkillCardSprite(CardDetailList[i].GetCardType(), CardDetailList[i].GetCardNameIndex());


            Skill_BaseImg[i].sprite         = cardBaseSprite;

            Skill_CardImg[i].sprite         = cardSprite;

            m_SkillCardName[i].text         = CardDetailList[i].GetSkillName();	

            int currentValue        = CardDetailList[i].GetCurrentValue();
            string cardCurrentValue = currentValue.ToString();

            int outOfValue          = CardDetailList[i].GetOutOfValue(); 
            string cardOutOfValue   = outOfValue.ToString();

            m_CardCurrentSkillValue[i].text         = cardCurrentValue;
            // Current and required values are separate texts, so the current value can be coloured
            // on its own, for example "3" next to "/5".
            m_CardOutOfSkillValue[i].text           = "/" + cardOutOfValue;

            // A second, rotated card base appears behind the card when its current value is above
            // 1.
            if (currentValue > 1) {
                SkillExtraRotateImg[i].gameObject.SetActive(true);
                SkillExtraRotateImg[i].sprite       = cardBaseSprite;
            }
            else {
                SkillExtraRotateImg[i].gameObject.SetActive(false);
            }

            if (CardDetailList[i].GetCompleateStatus()) {
                // Green for a complete requirement, red otherwise; the tick overlay below follows
                // the same flag.
                m_CardCurrentSkillValue[i].color        = new Color(0f, 1f, 0f, 1f);
            }
            else {
                m_CardCurrentSkillValue[i].color        = new Color(1f, 0f, 0f, 1f);
            }                      

			Skill_CompleateImg[i].transform.gameObject.SetActive(CardDetailList[i].GetCompleateStatus());

            if (isActiveUpgradeButton) {
                isActiveUpgradeButton                   = CardDetailList[i].GetCompleateStatus();
            }
        }       
    }

    /// <summary>
    /// Places or hides card slots by count; a count above three matches no branch and leaves the
    /// slots as they are.
    /// </summary>
    private void ArrangeCardPosstion()
    {
        int count = CardDetailList.Count;

        if (count == 1) {
            Skill_BaseImg[0].transform.parent.localPosition		= Skill_BaseFixPosstion[1].localPosition;
            Skill_BaseImg[1].transform.parent.gameObject.SetActive(false);
            Skill_CompleateImg[1].transform.gameObject.SetActive(false);
            Skill_BaseImg[2].transform.parent.gameObject.SetActive(false);
            Skill_CompleateImg[2].transform.gameObject.SetActive(false);
        }
        else if(count == 2) {
            Skill_BaseImg[0].transform.parent.localPosition		= Skill_BaseFixPosstion[3].localPosition;
            Skill_BaseImg[1].transform.parent.localPosition		= Skill_BaseFixPosstion[4].localPosition;
            Skill_BaseImg[2].transform.parent.gameObject.SetActive(false);
            Skill_CompleateImg[2].transform.gameObject.SetActive(false);
        }
        else if(count == 3) {
            Skill_BaseImg[0].transform.parent.localPosition		= Skill_BaseFixPosstion[0].localPosition;
            Skill_BaseImg[1].transform.parent.localPosition		= Skill_BaseFixPosstion[1].localPosition;
            Skill_BaseImg[2].transform.parent.localPosition		= Skill_BaseFixPosstion[2].localPosition;
        }
        else if (count == 0) {
            Skill_BaseImg[0].transform.parent.gameObject.SetActive(false);
            Skill_CompleateImg[0].transform.gameObject.SetActive(false);
            Skill_BaseImg[1].transform.parent.gameObject.SetActive(false);
            Skill_CompleateImg[1].transform.gameObject.SetActive(false);
            Skill_BaseImg[2].transform.parent.gameObject.SetActive(false);
            Skill_CompleateImg[2].transform.gameObject.SetActive(false);
        }
    }


	/// <summary>
	/// The active state uses the default text colour and a plain button; the inactive state dims
	/// the text to alpha 130/255 and applies the grayscale material. In both cases the button
	/// becomes interactable only after DelayedEnablePromote's five-second wait, and each call
	/// starts its own coroutine.
	/// </summary>
	void SetUpgradButtonState(bool isActive)
	{
		if (isActive) {
			m_PromoteText.color									= RYColorDataManager.SharedInstance().GetDefalultColor();
			m_PromoteButton.GetComponent<Image>().material 		= null;
		}
		else {
			m_PromoteText.color									= new Color(1f, 1f, 1f, 130/255f);
			m_PromoteButton.GetComponent<Image>().material 		= GetgrayScaleMat();
		}

		StartCoroutine(DelayedEnablePromote());


        // Tweens the scale to its current value over four seconds, so the visible size stays the
        // same; CommonUiAdjustment's DOKill stops this tween.
        m_PromoteButton.transform.DOScale(m_PromoteButton.transform.localScale, 4f);
	}


	IEnumerator DelayedEnablePromote()
	{
		yield return new WaitForSeconds(5f);

		m_PromoteButton.interactable						    = true;
	}

    /// <summary>
    /// Eight steps fill the bar: evolveLevel 3 with upgradelevel 1 gives (2*2+1)/8 = 0.625, and
    /// evolveLevel 5 with upgradelevel 0 gives 1.
    /// </summary>
    float GetProgressBarValue()
    {
        float value             = ((evolveLevel - 1) * 2 + upgradelevel) / 8f;

        return value;
    }


	/// <summary>
	/// World position of the current stage's chef; requires the levels to be loaded.
	/// </summary>
	public Vector3 GetChefPossition()
	{
		return m_UpgradeScreenChefUI[(evolveLevel-1)].transform.position;
	}

	/// <summary>
	/// The index is not checked; an index outside the array throws IndexOutOfRangeException.
	/// </summary>
	public RYChefUI GetChef(int index)
	{
		return m_UpgradeScreenChefUI[index];
	}


	

	public void OnClickChefBoxButton()
    {

    }

    /// <summary>
    /// The parameters shadow the fields of the same name; callers pass the pre-promotion levels.
    /// </summary>
    private void StartUpgradingAnimation(int upgradelevel, int evolveLevel)
    {
        mUpgradeAnimation.InitiateAnimation(myCurrentChefId,upgradelevel,evolveLevel);
    }

	/// <summary>
	/// True only while this class's flag and the upgrade animation's UI_ANIMATING are both set.
	/// </summary>
	public bool IsAnimationGoingOn()
	{
        return (isAnimating && mUpgradeAnimation.UI_ANIMATING);
	}

    /// <summary>
    /// Gates in order: the tap is ignored while the upgrade animation runs; while the chef box is
    /// not yet available it proceeds only during the OPEN_CHEFBOX or CLOSE_CHEF_UI_INTRO tutorial;
    /// OnPromoteClicked is then called even if cards are incomplete; the upgrade itself needs every
    /// card complete and no running sequence.
    /// </summary>
    public void OnClickPromoteChefButton()
    {
        if (mUpgradeAnimation.UI_ANIMATING)
        {
            return;
        }

		if (!RYUserConfigManager.SharedInstance().CanShowChefBox())
        {
			if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null) {
				if(RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID!=(int)Almevia.TutorialType.OPEN_CHEFBOX && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID != (int)Almevia.TutorialType.CLOSE_CHEF_UI_INTRO)
					return;
            } else {
				return;
            }
        }

        mChefDescriptionScreen.OnPromoteClicked();

        if (isActiveUpgradeButton && !isAnimating)
        {
            isAnimating = true;

			RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
        
            
            // Slot 0's chef UI receives the next levels before the upgrade animation starts.
            RYChefUI tempUI = m_UpgradeScreenChefUI[0];


            int evolveTempLevel     = 0;
            int upgradeTempLevel    = 0;

			// Next level: upgradelevel 0 becomes 1 within the same stage, and any other value
			// moves to the next stage at 0, so 2/1 becomes 3/0. At evolveLevel 5 the slot is not
			// updated, but the animation still starts.
			if (evolveLevel < 5) {
				if (upgradelevel == 0) {
					upgradeTempLevel 	= 1;
					evolveTempLevel 	= evolveLevel;
				}
				else {
					upgradeTempLevel 	= 0;
					evolveTempLevel 	= evolveLevel + 1;
				}
				
				tempUI.UpdateChefLevel(evolveTempLevel, upgradeTempLevel);
			}
			StartUpgradingAnimation(upgradelevel,evolveLevel);
            

            RYAnalyticsEventManager.SharedInstance().ButtonTaps("ChefUgrade Button");
        }
	}

	/// <summary>
	/// Buys a special chef early with gold bars at the price shown in m_ChefCostText; the text is
	/// parsed with Convert.ToInt16, which throws on text that is not a number or on a price above
	/// 32767.
	/// </summary>
	public void onClickGetNowChefButton()
	{
        if (mUpgradeAnimation.UI_ANIMATING)
        {
            return;
        }

        long beforeBal 		                        	= RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars);
		float chefCostValue 				            = System.Convert.ToInt16(m_ChefCostText.text);

		// A balance equal to the price is enough. The purchase is saved with the level number one
		// past LevelProgress.Count, then the description screen closes and the new-chef screen
		// opens.
		if (beforeBal >= chefCostValue) {

			beforeBal 									= beforeBal - (long)chefCostValue;
            RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars, beforeBal, true);
            

            // The gold spent is reported under a label that ends with the chef id.
            RYAnalyticsEventManager.SharedInstance().GoldSinkByLevel((int)chefCostValue ,"Early_Chef_Purchase_" + GetMyCurrentChefId());

			RYUserConfigManager.SharedInstance().SaveChefForLaunchDisplay(GetMyCurrentChefId(), true);
            RYUserConfigManager.SharedInstance().SaveChefPurchasedLevel(GetMyCurrentChefId(), RYUserConfigManager.SharedInstance().LevelProgress.Count + 1, "chefdescription_upgrade", SpecialChefPurchaseLocation.eEarlyUnlock,true);
            mChefDescriptionScreen.OnPressedCloseButton(true);

            RYChunkManager.SharedInstance().ResetValues(false);

			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(Almevia.UserInterface.UserInterfaceStates.NewChefOpenScreen, GetMyCurrentChefId());
		}
		else {
			// A short balance opens the gold bar shop, passing communication data that names the
			// ChefDescriptionScreen state.
			Almevia.UserInterface.RYUserInterface.UserInterfaceCommunicationData temp = new Almevia.UserInterface.RYUserInterface.UserInterfaceCommunicationData(Almevia.UserInterface.UserInterfaceStates.ChefDescriptionScreen, Almevia.UserInterface.AlertStatus.eNuetral, null);								
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(Almevia.UserInterface.UserInterfaceStates.ShopGoldbarUIScreen, temp);
		}
	}

	/// <summary>
	/// Hides the upgrade view over 0.3s, snaps the booster to zero and moves it to its info
	/// position once the score panel is gone, and flies the current chef to NewInfoScreenTransform
	/// at 0.9 scale between 0.3s and 1.3s. The info panels are activated here but stay at the zero
	/// scale set by the reset or by the reverse transition until ChefReachedOnInfoScreen grows
	/// them.
	/// </summary>
	void StartUpgradeToInfoScreenAnimation()
	{
        if (isFullUpgraded) {
            m_FullUpgradeText.transform.DOScale(Vector3.zero, 0.3f);
        }
        else {
            m_CardBase.transform.DOScale(Vector3.zero, 0.3f);
        }

		// The chef box panel collapses on Y only, matching its reset state.
		m_ChefBoxPanel.transform.DOScale(new Vector3(1f, 0f, 1f), 0.3f);

		m_GlowImg.transform.DOScale(Vector3.zero, 0.3f);
		m_BaseLineImg.transform.DOScale(Vector3.zero, 0.3f);

		m_ProgressBarDull.transform.DOScale(Vector3.zero, 0.3f);
		m_ProgressBarGlow.transform.DOScale(Vector3.zero, 0.3f);

		for (int i = 0; i < m_UpgrageFullImg.Length; i++) {
			m_UpgrageFullImg[i].transform.DOScale(Vector3.zero, 0.3f);
		}

		for (int i = 0; i < m_UpgradeScreenChefUI.Length; i++) {
			if(i != evolveLevel-1)	
            	m_UpgradeScreenChefUI[i].transform.DOScale(Vector3.zero, 0.3f);
		}

		ryBoooster.transform.localScale 					= Vector3.zero;

		

		m_ScorePanel.transform.DOScale(Vector3.zero, 0.3f).OnComplete(MoveBoosterToInfoscreen);

		infoTextPanel.SetActive(true);
		infoCookingSpeedPanel.SetActive(true);
		infoPowerPanel.SetActive(true);

		Vector3 transPos				= NewInfoScreenTransform.transform.position;

		m_UpgradeScreenChefUI[(evolveLevel-1)].transform.DOScale(new Vector3(0.9f, 0.9f, 0.9f), 1f).SetDelay(0.3f);
		m_UpgradeScreenChefUI[(evolveLevel-1)].transform.DOMove(new Vector3(transPos.x, transPos.y, transPos.z), 1f).SetDelay(0.3f).OnComplete(ChefReachedOnInfoScreen);

		// The chef cooks once on the way and then returns to idle.
		m_UpgradeScreenChefUI[evolveLevel-1].PlayChefAnimation(ChefAnimationStatus.eCookingAnim, false, 1, (resp) => {
			
			m_UpgradeScreenChefUI[evolveLevel-1].PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true);
					
		},true);
	}


	void MoveBoosterToInfoscreen()
	{	
		ryBoooster.gameObject.transform.position 	 	= mBoosterPosInfoScreen.transform.position;
	}

	void MoveBoosterToUpgradecreen()
	{	
		ryBoooster.gameObject.transform.position 	 	=  mBoosterPosUpgradeScreen.transform.position;
	}


	/// <summary>
	/// Grows the info panels and the booster; special chefs also get the ray glow at 1.2, plus the
	/// get-now button if not yet purchased. The info text panel's tween ends the transition.
	/// </summary>
	void ChefReachedOnInfoScreen()
	{
		infoCookingSpeedPanel.transform.DOScale(Vector3.one, 0.3f);
		infoPowerPanel.transform.DOScale(Vector3.one, 0.3f);

		ryBoooster.transform.DOScale(new Vector3(0.7f, 0.7f, 0.7f), 0.3f);

		mChefBaseImg.transform.DOScale(Vector3.one, 0.3f);

		if (isSpecialChef) {
			m_BackRayGlowObj[0].transform.parent.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.3f);
			if (!isPurchesedChef)
				mGetNowButtonObj.transform.DOScale(Vector3.one, 0.3f);
		}
		
		infoTextPanel.transform.DOScale(Vector3.one, 0.3f).OnComplete(FinishUpgradeToInfoScreenAnimation);



	}

	/// <summary>
	/// Re-enables the layout group that OnPressedInfoButton turned off for the move, enables chef
	/// taps, and arms the five-second idle loop.
	/// </summary>
	void FinishUpgradeToInfoScreenAnimation()
	{
        m_VerticalLayoutGroup.enabled               = true;

		m_ChefDescriptionText.transform.localScale  = Vector3.one;

		isAnimating 								= false;

		m_ChefButton.gameObject.SetActive(true);
		m_ChefButton.interactable 					= true;		

        CheckForLoopAnimation();
	}

	/// <summary>
	/// Reverse transition: the info elements shrink in 0.3s, the booster is moved back after the
	/// power panel has shrunk, and the chef returns to its slot in 0.5s; from 0.5s the upgrade
	/// elements regrow, and the glow bar's tween ends the sequence.
	/// </summary>
	void StartInfoToUpgradeScreenAnimation()
	{
		infoCookingSpeedPanel.transform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.OutBack);
		

		// The booster is shrunk here and regrown to 0.7 by a tween delayed 0.5s further down.
		ryBoooster.transform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.OutBack);

		infoPowerPanel.transform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.OutBack).OnComplete(MoveBoosterToUpgradecreen);

		infoTextPanel.transform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.OutBack);
		m_BackRayGlowObj[0].transform.parent.transform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.OutBack);

		mChefBaseImg.transform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.OutBack);

		float scale						= 0.7f;
        scale                           = mChefDescriptionScreen.GetAdjustScaleValue(scale, GetMyCurrentChefId());
		m_UpgradeScreenChefUI[(evolveLevel-1)].transform.DOScale(new Vector3(scale, scale, scale), 1f).SetEase(Ease.OutBack);
		m_UpgradeScreenChefUI[(evolveLevel-1)].transform.DOMove(m_ChefsPossition[(evolveLevel-1)], 0.5f).SetEase(Ease.OutBack);

        if (isFullUpgraded) {
            m_FullUpgradeText.transform.DOScale(Vector3.one, 0.3f).SetDelay(0.5f).SetEase(Ease.OutBack);
        }
        else {
            m_CardBase.transform.DOScale(Vector3.one, 0.3f).SetDelay(0.5f).SetEase(Ease.OutBack);
        }

        m_ChefBoxPanel.transform.DOScale(Vector3.one, 0.3f).SetDelay(0.5f).SetEase(Ease.OutBack);

		m_GlowImg.transform.DOScale(Vector3.one, 0.3f).SetDelay(0.5f).SetEase(Ease.OutBack);
		m_BaseLineImg.transform.DOScale(Vector3.one, 0.3f).SetDelay(0.5f).SetEase(Ease.OutBack);

		m_ProgressBarDull.transform.DOScale(Vector3.one, 0.3f).SetDelay(0.5f).SetEase(Ease.OutBack);
		ryBoooster.transform.DOScale(new Vector3(0.7f, 0.7f, 0.7f), 0.3f).SetDelay(0.5f).SetEase(Ease.OutBack);

		m_ScorePanel.transform.DOScale(Vector3.one, 0.3f).SetDelay(0.5f).SetEase(Ease.OutBack);

		for (int i = 0; i < m_UpgrageFullImg.Length; i++) {
			int index = ((evolveLevel - 1) * 2 + upgradelevel);
			if(i == index && i%2 == 0)
				m_UpgrageFullImg[i].transform.DOScale(new Vector3(1.4f, 1.4f, 1.4f), 0.5f).SetEase(Ease.OutBack);
			else
				m_UpgrageFullImg[i].transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
		}

		for (int i = 0; i < m_UpgradeScreenChefUI.Length; i++) {
			if (i != evolveLevel-1) {
                
				scale     = 0.36f + 0.04f * i;

                scale	        = mChefDescriptionScreen.GetAdjustScaleValue(scale, GetMyCurrentChefId());

				m_UpgradeScreenChefUI[i].transform.DOScale(new Vector3(scale, scale, scale), 0.3f).SetDelay(0.5f).SetEase(Ease.OutBack);
			}
		}

		m_ProgressBarGlow.transform.DOScale(Vector3.one, 0.3f).SetDelay(0.5f).SetEase(Ease.OutBack).OnComplete(FinishInfoToUpgradeScreenAnimation);
	}

	/// <summary>
	/// Hiding the chef button also stops the idle loop, because startLoopAnimation requires the
	/// button to be active.
	/// </summary>
	void FinishInfoToUpgradeScreenAnimation()
	{  
		isAnimating 								= false;

		m_ChefButton.gameObject.SetActive(false);
		m_ChefButton.interactable 					= false;	
	}

	/// <summary>
	/// Blocked only when the card tutorial and the upgrade animation are both running; otherwise a
	/// tap is accepted only when no sequence is playing, and it flips between the two views.
	/// </summary>
	public void OnPressedInfoButton()
	{
        if (mChefDescriptionScreen.CARD_TUTORIAL_EXECUTING && mUpgradeAnimation.UI_ANIMATING) {
            return;
        }
        if (!isAnimating)
        {
			RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_dialog_close_01);
            isAnimating = true;

            if (!isInfoScreen)
            {
                m_InfoButton.image.sprite       = m_InfoToBackButtonSprite;
                isInfoScreen                    = true;

                // The layout group is off during the move and is re-enabled in
                // FinishUpgradeToInfoScreenAnimation.
                m_VerticalLayoutGroup.enabled   = false;
                StartUpgradeToInfoScreenAnimation();

                RYAnalyticsEventManager.SharedInstance().ChefInfoClicked((ChefType)GetMyCurrentChefId());
            }
            else
            {
                m_InfoButton.image.sprite       = m_InfoButtonSprite;
                isInfoScreen                    = false;
                StartInfoToUpgradeScreenAnimation();
            }
        }
	}

	/// <summary>
	/// Applies the same per-chef scale adjustment used in this class; the description screen must
	/// already be cached.
	/// </summary>
	public float GetAdjustScaleValue(float scale)
	{
		return mChefDescriptionScreen.GetAdjustScaleValue(scale, GetMyCurrentChefId());
	}

	/// <summary>
	/// Replays the booster animation for the chef's ingredient and booster types from the data
	/// table, passing 0f as the third argument. Any exception from the lookups, conversions or
	/// playback is caught and ignored.
	/// </summary>
	public void PauseBoosterSpineAnimation()
	{
		try {
			IngredientsType ingredientType			= (IngredientsType)(System.Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(myCurrentChefId, ChefParam.eIngredientType)));
            IngredientBoosters ingredientBooster    = (IngredientBoosters)(System.Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(myCurrentChefId, ChefParam.eBoosterType)));

			string m_BoosterAnim            = RYCellDisplayManager.SharedInstance().getIngredientBoosterAnimationNames(myCurrentChefId, ingredientType, ingredientBooster, -1);

            ryBoooster.PlayIngredientAnimation(m_BoosterAnim, true, 0f);

		}
		catch (System.Exception) {
			
		}
	}

	/// <summary>
	/// A tap picks one of three animations with Random.Range(0, 3), whose upper bound is exclusive:
	/// cooking, booster or dance. The looping dance is ended by a 3.5s tween used as a timer.
	/// </summary>
	public void OnPressedChef()
	{

        if (!isAnimating && !isChefAnimating) {

            isChefAnimating = true;

            ChefAnimationStatus anim = ChefAnimationStatus.eCookingAnim;
            int animSelector = UnityEngine.Random.Range(0, 3);
            bool isLoop = false;

            switch (animSelector) {
                case 0: { anim = ChefAnimationStatus.eCookingAnim; } break;
                case 1: { anim = ChefAnimationStatus.eBoosterAnim; } break;
                case 2: { anim = ChefAnimationStatus.eDanceAnim; isLoop = true; } break;
            }

            if (isLoop) {
                m_UpgradeScreenChefUI[(evolveLevel - 1)].PlayChefAnimation(anim, true);
                // The tween changes no value; only its OnComplete matters.
                DOTween.To((res) => { }, 0f, 1f, 3.5f).OnComplete(FinishDanceAnim);
            }
            else {
                m_UpgradeScreenChefUI[(evolveLevel - 1)].PlayChefAnimation(anim, isLoop, 1, (resp) => {
            
			    m_UpgradeScreenChefUI[(evolveLevel - 1)].PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true);
				isChefAnimating = false;
				CheckForLoopAnimation();
					
		        },true);
            }
        }       
	}

    /// <summary>
    /// Returns to idle, frees the chef for taps, and re-arms the idle timer.
    /// </summary>
    void FinishDanceAnim()
    {
		m_UpgradeScreenChefUI[(evolveLevel - 1)].PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true);
        isChefAnimating = false;
		CheckForLoopAnimation();
    }

	/// <summary>
	/// A scale tween on the chef button serves as a five-second timer; DOKill first cancels any
	/// pending timer, so only one is queued at a time.
	/// </summary>
	void CheckForLoopAnimation()
	{
		m_ChefButton.transform.DOKill();
		m_ChefButton.transform.DOScale(Vector3.one, 5f).OnComplete(startLoopAnimation);
	}

	/// <summary>
	/// Plays the cooking animation only when nothing else is running and the chef button is active.
	/// Its completion calls FinishDanceAnim, which re-arms the timer, so on the idle info view the
	/// chef cooks every five seconds plus the animation length.
	/// </summary>
	void startLoopAnimation()
	{
		if (!isAnimating &&  !isChefAnimating && m_ChefButton.gameObject.activeSelf) {
			isChefAnimating = true;
			
			m_UpgradeScreenChefUI[(evolveLevel - 1)].PlayChefAnimation(ChefAnimationStatus.eCookingAnim, false, 1, (resp) => {
            FinishDanceAnim();
				
	        },true);
		}
	}

	/// <summary>
	/// Callback for the chef's arrival at infoScreenTransform during a new-stage promotion.
	/// </summary>
	void startDance()
	{
		m_UpgradeScreenChefUI[(evolveLevel-1)].PlayChefAnimation(ChefAnimationStatus.eDanceAnim,true);
	}

	/// <summary>
	/// Callback for the chef's return to its slot; switches the dance back to idle.
	/// </summary>
	void stopDance()
	{
		m_UpgradeScreenChefUI[(evolveLevel-1)].PlayChefAnimation(ChefAnimationStatus.eIdleAnim,true);
	}

	#endregion

}
