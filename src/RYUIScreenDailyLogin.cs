/*
 * Runs the daily login reward screen: it builds one cell per configured day, plays the opening and
 * claim animations, and writes claim progress back to the user config. UpdateDetails reads the
 * current day, a date and a missed flag, then picks one of three openings: a missed-day reset
 * panel, a first-time intro panel, or straight to the cell reveal. Each opening ends in
 * CellEffect, which reveals the cells and arms the tap-anywhere panel. OnClickAnyWhere then stores
 * the claim, moves the cycle on, animates the reward images and closes the screen. The fields
 * mCurDayIndex, mCellList, mGiantCell and mClaimCountTillCurDay are set in CreateCells and read by
 * every later step, so CreateCells must run first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;
using System;
using Spine.Unity;
using Almevia.UserInterface;
using Almevia;
using DG.Tweening;

public class RYUIScreenDailyLogin : RYUserInterface
{
	[SerializeField]
	private GameObject mCellPrefab;

	[SerializeField]
	private GameObject mGiantCellPrefab;

	[SerializeField]
	private GridLayoutGroup mCommonCellGrid;

	[SerializeField]
	private Transform mGiantCellHolder;

	[SerializeField]
	private TextMeshProUGUI mTitleText;

	[SerializeField]
	private TextMeshProUGUI mHeaderText;

	/// <summary>
	/// Index of today's cell in mCellList. It is set from the incoming data and forced to 0 on a
	/// missed day. It must lie in [0, number of days) because it indexes mCellList throughout.
	/// </summary>
	int mCurDayIndex;

	/// <summary>
	/// Date from the incoming data. It is persisted as the saved login date after a missed-day
	/// reset, and again when a cycle completes.
	/// </summary>
	DateTime mNewCurrentDate;

	[SerializeField]
	private GameObject mOnClickAnywherePanel;

	[SerializeField]
	private GameObject mOnClickContinuePanel;

	[SerializeField]
	private GameObject mOnClikIntroContinuePanel;

	[SerializeField]
	private Material mGreyScaleMaterial;

	/// <summary>
	/// Replaced by a new list in CreateCells, so list position i is always day i.
	/// </summary>
	[SerializeField]
	private List<RYDailyLoginCell> mCellList;

	[SerializeField]
	private RYSpineAnimationUIModel mCatSpine;

	[SerializeField]
	private RYChefUI mWitchSpine;

	/// <summary>
	/// Taken from the giant cell in CreateCells. Its animation name encodes how many days have been
	/// claimed.
	/// </summary>
	RYSpineAnimationUIModel mCauldronSpine;

	/// <summary>
	/// Element 0 is the template for the flying reward images. The giant claim clones it, so the
	/// list grows on each giant claim.
	/// </summary>
	[SerializeField]
	private List<RYDailyRewardAnimator> mImageToAnimate;

	/// <summary>
	/// A reward type's integer value is used directly as an index into mRewardSpritesIndividual, so
	/// the sprite order must match the enum order.
	/// </summary>
	[HeaderAttribute("Don't Change Order")]
	[SerializeField]
	private List<Sprite> mRewardSpritesBasket;

	[SerializeField]
	private List<Sprite> mRewardSpritesIndividual;

	/// <summary>
	/// Number of days before today that were not missed. It is reset in UpdateDetails, counted in
	/// CreateCells, and used to build names such as "03_day_static".
	/// </summary>
	int mClaimCountTillCurDay;

	/// <summary>
	/// First cell whose category is eGiant. It receives collected rewards and holds the cauldron.
	/// </summary>
	RYDailyLoginCell mGiantCell;

	[HeaderAttribute("Top Reward Panel")]
	[SerializeField]
	private GameObject mTopRewardBar;

	[SerializeField]
	private Image mTopRewardBarImage;

	[SerializeField]
	private TextMeshProUGUI mTopRewardBarCount;

	[SerializeField]
	private ParticleSystem mTopRewardBarEffect;

	[SerializeField]
	private ParticleSystem mConfettiOnFocusCurrent;

	[SerializeField]
	private ParticleSystem mConfettiOnTickCurrent;

	[SerializeField]
	private ParticleSystem mConfettiCommon;

	[SerializeField]
	private RectTransform mMainPanel;

	[HeaderAttribute("Wood Board")]
	[SerializeField]
	private Transform mLeftLeaf;

	[SerializeField]
	private Transform mRightLeaf1;

	[SerializeField]
	[HeaderAttribute("Missed Panel")]
    private CanvasGroup mMissedPanel;

	[SerializeField]
	private TextMeshProUGUI mMissedTitle;

	[SerializeField]
	private TextMeshProUGUI mMissedDesc1;

	[SerializeField]
	private TextMeshProUGUI mMissedDesc2;

	[SerializeField]
	private TextMeshProUGUI mMissedContinue;

	[SerializeField]
	private TextMeshProUGUI mMissedDesc;

	[SerializeField]
	private CanvasGroup mMissedContinueCanvasGroup;

	[SerializeField]
	[HeaderAttribute("Intro Panel")]
    private CanvasGroup mIntroPanel;

	[SerializeField]
	private TextMeshProUGUI mIntroDesc;

	[SerializeField]
	private TextMeshProUGUI mIntroBannerText;

	[SerializeField]
	private TextMeshProUGUI mIntroContinue;

	[SerializeField]
	private CanvasGroup mIntroContinueCanvasGroup;

    [SerializeField]
	private RectTransform mIntroMask;

    /// <summary>
    /// Chooses the missed-day path in UpdateDetails. Also stops the celebratory sound in
    /// OnDialogueEntryAnimationCompleted.
    /// </summary>
    bool mHasMissed;

    /// <summary>
    /// AsReadOnly wraps the list rather than copying it, so later edits to the serialized list show
    /// through.
    /// </summary>
    public System.Collections.ObjectModel.ReadOnlyCollection<Sprite> REWARD_SPRITES_BASKET
    {
        get
        {
            return mRewardSpritesBasket.AsReadOnly();
        }
    }

    public System.Collections.ObjectModel.ReadOnlyCollection<Sprite> REWARD_SPRITES_INDIVIDUAL
    {
        get
        {
            return mRewardSpritesIndividual.AsReadOnly();
        }
    }

    /// <summary>
    /// The reveal in CellEffect scales each cell back to one from this zero scale.
    /// </summary>
    void ScaleCellsToZero()
	{
		for(int i = 0;i < mCellList.Count;i++)
		{
			mCellList[i].transform.localScale = Vector3.zero;
		}
	}

	/// <summary>
	/// Maps 0 to 9 onto chain sounds 01 to 10, and any other value falls back to 01. CellEffect
	/// pre-increments its counter, so the first cell plays chain 02 and an eleventh cell gets chain
	/// 01.
	/// </summary>
	void playSoundForCellEffect(int i, float volume = 0.5f)
    {
        switch (i)
		{
			case 0:
				RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ingredient_match_chain_01, false, 0f, volume, 1F);
			break;
			case 1:
				RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ingredient_match_chain_02, false, 0f, volume, 1F);
			break;
            case 2:
				RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ingredient_match_chain_03, false, 0f, volume, 1F);
			break;
			case 3:
				RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ingredient_match_chain_04, false, 0f, volume, 1F);
			break;
			case 4:
				RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ingredient_match_chain_05, false, 0f, volume, 1F);
			break;
            case 5:
				RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ingredient_match_chain_06, false, 0f, volume, 1F);
			break;
			case 6:
				RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ingredient_match_chain_07, false, 0f, volume, 1F);
			break;
			case 7:
				RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ingredient_match_chain_08, false, 0f, volume, 1F);
			break;
			case 8:
				RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ingredient_match_chain_09, false, 0f, volume, 1F);
			break;
            case 9:
				RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ingredient_match_chain_10, false, 0f, volume, 1F);
			break;
			default:
				RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ingredient_match_chain_01, false, 0f, volume, 1F);
			break;
        }
    }

	/// <summary>
	/// Pops each cell in with a 0.2 s stagger; for example, cell 3 starts at 0.6 s and finishes at
	/// 1.26 s.
	/// </summary>
	void CellEffect()
	{
        int count = 0;

		int soundCount = 0;

		for(int i = 0;i < mCellList.Count;i++)
		{
			mCellList[i].transform.DOScale(Vector3.one, 0.66f).SetDelay(i * 0.2f).OnStart(() =>
			{
				// soundCount is shared by all the closures, so sounds rise in pitch in start
				// order.
				playSoundForCellEffect(++soundCount);
			}).OnComplete(() =>
			{
                count++;

                // count is also shared. The focus step runs once, on the completion that brings
                // the counter to one less than the number of cells.
                if(count == mCellList.Count - 1)
				{
					mCellList[mCurDayIndex].SetClaimBGActiveWithDelay(0.5f);

					RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_boxopening_01, false, 0f, 1F, 1F);

					mCellList[mCurDayIndex].transform.DOPunchScale(Vector3.one * 0.3f, 0.66f, 4, 1).SetDelay(0.5f).OnComplete(() =>
					{
						mOnClickAnywherePanel.SetActive(true);
					});

					// A giant cell aims the confetti at its day panel instead of its centre.
					mConfettiOnFocusCurrent.transform.position = (mCellList[mCurDayIndex] != mGiantCell) ? mCellList[mCurDayIndex].transform.position : mCellList[mCurDayIndex].GetDayPanelPosition();
					
					mConfettiOnFocusCurrent.Play();

					// Starts the timeout that claims the reward if the player never taps.
					StartCoroutine(autoTap(RYConfigManager.SharedInstance().GetDailyLoginAutoCollectTime()));
				}
			});
		}
    }

	/// <summary>
	/// Builds the cells from the login config, then marks past days as claimed or missed and sets
	/// up the cauldron and the top bar. It needs at least one eGiant day, because the giant cell's
	/// cauldron is read unconditionally.
	/// </summary>
	void CreateCells()
	{
		int numDays = RYDailyLoginConfig.SharedInstance().GetMaxNumberOfDays();

		// Uses two columns for up to five days and three otherwise; for example, 7 days gives rows
		// of 3.
		mCommonCellGrid.constraintCount = (numDays <= 5) ? 2 : 3;
        
		mCellList = new List<RYDailyLoginCell>();

		// The prefabs are activated so their clones start active, and they are deactivated again
		// at the end.
		mCellPrefab.SetActive(true);

        mGiantCellPrefab.SetActive(true);

		for(int i = 0; i < numDays;i++)
		{
			RYDailyLoginCell cell = null;

			DailyLoginRewardCategory curCellRewardCategory = RYDailyLoginConfig.SharedInstance().GetRewardBoxTypeForDay(i);

			// Giant cells go to their own holder and common cells go to the grid.
			if(curCellRewardCategory == DailyLoginRewardCategory.eGiant)
			{
				cell = Instantiate(mGiantCellPrefab).GetComponent<RYDailyLoginCell>();
				cell.transform.SetParent(mGiantCellHolder, false);
				cell.AdjustRectTransformForGiantCell();
			}
			else
			{
				cell = Instantiate(mCellPrefab).GetComponent<RYDailyLoginCell>();
				cell.transform.SetParent(mCommonCellGrid.transform, false);
			}

			cell.Init(i, REWARD_SPRITES_BASKET, REWARD_SPRITES_INDIVIDUAL);

			cell.SetDayNumberText(RYLocalizationManager.SharedInstance().getLocalizedString("journal_day") + " " + (i + 1));

			bool isCurDay = i == mCurDayIndex;

			cell.SetInteractable(isCurDay);

			cell.SetClaimBGVisibility(false);

			if(isCurDay)
			{
				cell.AnimateRays();

				cell.AnimateStarParticles();

				if (curCellRewardCategory != DailyLoginRewardCategory.eGiant)
				{
					// Only a common cell is enlarged for today; the giant cell keeps its prefab
					// scale.
					cell.transform.localScale = new Vector3(1.1f, 1.15f, 1);
				}
			}
			else
			{
				cell.transform.localScale = Vector3.one;
			}

			mCellList.Add(cell);
		}

		// Only days before today are marked. A missed day is greyed out without a tick, and any
		// other status counts towards mClaimCountTillCurDay.
		for(int i = 0;i < mCurDayIndex;i++)
		{
			RewardClaimStatus claimStatus = RYUserConfigManager.SharedInstance().GetLoginRewardClaimStatusForDay(i);

			if (claimStatus == RewardClaimStatus.eMissed)
			{
				mCellList[i].SetMaterialForCell(mGreyScaleMaterial);
				mCellList[i].ShowCheckMark(false);
			}
			else
			{
				mClaimCountTillCurDay++;
				mCellList[i].ShowCheckMark(true);
			}

			mCellList[i].SetClaimText(claimStatus.ToString());
		}

		// This is the first eGiant day in day order.
		mGiantCell = GetFirstDailyCellOfCategoty(DailyLoginRewardCategory.eGiant);

		mCauldronSpine = mGiantCell.GetCauldronSpine();

		// For example, 2 claimed days gives "02_day_static". A count of 10 or more would give a
		// three-digit name.
		string animation = "0" + mClaimCountTillCurDay + "_day_static";

		//--Change the cauldron background if the main reward has already been awarded
		if (mCurDayIndex == 0 && RYDailyLoginConfig.SharedInstance().GetBonusRewardCountForDay(numDays - 1, DailyLoginRewardType.eGold) == 0)
		{
            animation +=  "_02";
		}   

		// On day 0 with no gold on the last day, the "_02" variant above is used.
		mCauldronSpine.PlayAnimation(animation, null, true, 1f, true);

		// If today is the giant day, the gold bar balance is shown because the claim flies rewards
		// into that bar. Otherwise today's reward image is animated.
		if(mCellList[mCurDayIndex] == mGiantCell)
		{
			mTopRewardBar.SetActive(true);

			long currencyCount = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars);

			mTopRewardBarCount.text = currencyCount.ToString("n0");
		}
		else
		{
			mCellList[mCurDayIndex].AnimateRewardImage(-1);
		}

		//--On the event of the main reward getting cleared, intiate the event with the current row
		if(mCurDayIndex != 0 &&
		   RYDailyLoginConfig.SharedInstance().GetBonusRewardCountForDay(numDays - 1, DailyLoginRewardType.eGold) == 0)
		{
			mGiantCell.CreateReward(numDays - 1, false, DailyLoginRewardType.eGold, REWARD_SPRITES_INDIVIDUAL[0], true, null, 1, "WTF", true);
		}

		// Hides the prefab templates again, as their clones are already parented.
		mCellPrefab.SetActive(false);

		mGiantCellPrefab.SetActive(false);
    }

	/// <summary>
	/// Reads curDayIndex, dateTime and hasMissed from the dictionary, then runs one of three
	/// opening sequences. mClaimCountTillCurDay is cleared first because CreateCells adds to it.
	/// </summary>
	public override void UpdateDetails(object data)
	{
		mClaimCountTillCurDay = 0;

		Dictionary<string, object> inData = (Dictionary<string,object>) data;

		//---This has to be first since we are using the updated index in the next variable
		mCurDayIndex = Convert.ToInt32(inData["curDayIndex"]);

		mNewCurrentDate = Convert.ToDateTime(inData["dateTime"]);

		mHasMissed = Convert.ToBoolean(inData["hasMissed"]);
        
		// A missed day restarts the cycle at 1 and day 0. The panel then waits for OnClickContinue
		// before any cell is revealed.
		if(mHasMissed)
		{
			InitWitchWithAnimName("daily_bonus_sad", true);
			InitCat("sad", true);

			mHeaderText.gameObject.SetActive(false);

			RYUserConfigManager.SharedInstance().SetDailyLoginCycle(1);

			mCurDayIndex = 0;

			//--Set the current day as 0.
			//--Scale the cells to zero
			//--Set the claim status for all cells as CannotClaimYet
			CreateCells();

			ScaleCellsToZero();

			// Clears every day's status, since the run starts over.
			for(int i = 0; i < mCellList.Count; i++)
			{
				RYUserConfigManager.SharedInstance().SetLoginRewardClaimStatusForDay(i, RewardClaimStatus.eCannotClaimYet);
			}

			ScrollEffectUIOpen(() =>
			{
				RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_failed_01, false, 0f, 1F, 1F);

				ShowMissedPanel();

				mOnClickContinuePanel.SetActive(true);
			});
		}
		else
		{
			// After the intro is done, the cells are revealed as soon as the scroll opens. Before
			// that, the intro panel is shown first and waits for OnClickIntroContinue.
			if(RYUserConfigManager.SharedInstance().IsDailyLoginIntroDone())
			{
				InitCat("idle", true);

				InitWitch(1f, 1.5f);
		
				CreateCells();

				ScaleCellsToZero();
			
				ScrollEffectUIOpen(() =>
				{
					mHeaderText.DOFade(1f, 5f);

					CellEffect();
				});
			}
			else
			{
				InitCat("idle", true);

				InitWitch(1f, 1.5f);

				mHeaderText.gameObject.SetActive(false);

				CreateCells();

				ScaleCellsToZero();

				ScrollEffectUIOpen(() =>
				{
					mConfettiCommon.Play();
					RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_chef_upgrade, false, 0f, 1f, 1f);
					RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_combo_multiplier, false, 0f, 1f, 0.7f);

					ShowIntroPanel(() =>
					{
						mOnClikIntroContinuePanel.SetActive(true);
					});
				});
			}
		}

		base.UpdateDetails(data);
	}

	/// <summary>
	/// The continue prompt fades on an endless yoyo loop, which HideMissedPanel kills.
	/// </summary>
	void ShowMissedPanel()
	{
		mMissedPanel.gameObject.SetActive(true);

		// From() makes the tween start at alpha 1 and go to the current alpha, and the yoyo then
		// pulses it back and forth.
		mMissedContinueCanvasGroup.DOFade(1f, 1f).From().SetLoops(-1, LoopType.Yoyo);
		
		mMissedPanel.transform.DOScale(Vector3.one, 0.66f).SetEase(Ease.OutBack);
	}

    /// <summary>
    /// Scales the intro panel in, then slides the mask over 3 s, then invokes the callback.
    /// </summary>
    void ShowIntroPanel(System.Action callback = null)
	{
		mIntroPanel.gameObject.SetActive(true);

		mIntroContinueCanvasGroup.DOFade(1f, 1f).From().SetLoops(-1, LoopType.Yoyo);
		
		mIntroPanel.transform.DOScale(Vector3.one, 0.66f).SetEase(Ease.OutBack).OnComplete(() =>
		{
			// The mask height is read after the scale-in. The top edge is then lowered by exactly
			// that height.
			float initHeight = mIntroMask.rect.height;

			DOVirtual.Float(0f, initHeight, 3f, (float value) =>
			{
				mIntroMask.offsetMax = new Vector2(mIntroMask.offsetMax.x, -1f * value);
			}).OnComplete(() => 
			{
				if(callback != null)
				{
					callback();
				}
			});
		});
	}

	/// <summary>
	/// DOKill stops the endless prompt pulse before the fade, so the pulse does not keep a tween
	/// running after the panel is disabled.
	/// </summary>
	void HideMissedPanel(System.Action callback = null)
	{
		mMissedContinueCanvasGroup.DOKill();

		mMissedPanel.DOFade(0f, 1f).OnStart(() => 
		{
			RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_cardcollection_01, false, 0f, 1F, 1F);
		}).OnComplete(() =>
		{
			mMissedPanel.gameObject.SetActive(false);

			if(callback != null)
			{
				callback();
			}
		});
	}

	void HideIntroPanel(System.Action callback = null)
	{
		mIntroContinueCanvasGroup.DOKill();

		mIntroPanel.DOFade(0f, 1f).OnStart(() => 
		{
			RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_cardcollection_01, false, 0f, 1F, 1F);
		}).OnComplete(() =>
		{
			mIntroPanel.gameObject.SetActive(false);

			if(callback != null)
			{
				callback();
			}
		});
	}

	/// <summary>
	/// Handles the tap after a missed day. It persists index 0 and the new date, then reveals the
	/// cells once the panel has faded out.
	/// </summary>
	public void OnClickContinue()
	{
		mOnClickContinuePanel.SetActive(false);

		// The continue panel is disabled first, so a second tap or back press cannot run this
		// twice.
		RYUserConfigManager.SharedInstance().SetCurrentDailyLoginIndex(0);

		RYUserConfigManager.SharedInstance().SetDailyLoginSavedDate(mNewCurrentDate.ToString()); 

		HideMissedPanel(() =>
		{
			InitWitch(1f, 1.5f);

			InitCat("idle", true);

			CellEffect();

			mHeaderText.gameObject.SetActive(true);

			mHeaderText.alpha = 0f;

			mHeaderText.DOFade(1f, 5f);
		});
	}

	/// <summary>
	/// Marks the intro as done before hiding it, so the intro is shown only until the first
	/// continue.
	/// </summary>
	public void OnClickIntroContinue()
	{
		mOnClikIntroContinuePanel.SetActive(false);

		RYUserConfigManager.SharedInstance().SetDailyLoginIntroDone(true);

		HideIntroPanel(() =>
		{
			CellEffect();

			mHeaderText.gameObject.SetActive(true);

			mHeaderText.alpha = 0f;

			mHeaderText.DOFade(1f, 5f);
		});
	}

    /// <summary>
    /// Plays the one-shot start animation, then loops idle. A negative witchAudioDelay skips the
    /// sound. The leaves punch at 2.25 s and 2.45 s.
    /// </summary>
    void InitWitch(float playSpeed = 1f, float witchAudioDelay = 1.5f)
    {
		mWitchSpine.AssignChefProperties(222);

		mWitchSpine.PlayIngredientAnimation("daily_bonus_start", false, playSpeed, (_) =>
		{
			mWitchSpine.PlayIngredientAnimation("daily_bonus_idle", true, 1f, null, true);
		}, true, true);

		if(witchAudioDelay >= 0)
		{
			RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_witch_booster, false, witchAudioDelay, 1F, 1F);
		}

		mLeftLeaf.DOPunchScale(Vector3.one * 0.3f, 0.66f, 10, 1).SetDelay(2.25f);

		mRightLeaf1.DOPunchScale(Vector3.one * 0.3f, 0.66f, 10, 1).SetDelay(2.45f);
	}

	/// <summary>
	/// The sound and the leaf punches happen only when playSound is true; their delays are shorter
	/// than InitWitch's.
	/// </summary>
	void InitWitchWithAnimName(string animName, bool isLoop, bool playSound = false, bool isSetupPose = false, float playSpeed = 1f)
    {
		mWitchSpine.AssignChefProperties(222);

		mWitchSpine.PlayIngredientAnimation(animName, isLoop, playSpeed, (_) =>
		{
		}, true, isSetupPose);

		if(playSound)
		{
			RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_witch_booster, false, 0f, 1F, 1F);
		
			mLeftLeaf.DOPunchScale(Vector3.one * 0.3f, 0.66f, 10, 1).SetDelay(1.85f);

			mRightLeaf1.DOPunchScale(Vector3.one * 0.3f, 0.66f, 10, 1).SetDelay(2.05f);
    	}
	}

	/// <summary>
	/// If the spine model has no data asset yet, it takes the one from its SkeletonGraphic before
	/// playing.
	/// </summary>
	void InitCat(string animName, bool isLoop)
	{
		if(mCatSpine.AnimationModel == null)
		{
			mCatSpine.AnimationModel = mCatSpine.GetComponent<SkeletonGraphic>().SkeletonDataAsset;
		}

		mCatSpine.PlayAnimation(animName, null, isLoop, 1.0f, true);
	}

	/// <summary>
	/// Collapses the main panel to a 46-unit strip by raising its bottom edge, then unrolls it over
	/// 1.5 s. For example, a 600-unit panel starts at an offset of 554.
	/// </summary>
	void ScrollEffectUIOpen(System.Action inCallback)
	{
		// The height is read before the offset changes, so it is the full open height.
		float yOffset = mMainPanel.rect.height - 46f;
		mMainPanel.offsetMin = new Vector2(mMainPanel.offsetMin.x, yOffset);

		DOVirtual.Float(yOffset, 0f, 1.5f, (float heightVal) =>
		{
			mMainPanel.offsetMin = new Vector2(mMainPanel.offsetMin.x, heightVal);

		}).SetEase(Ease.InOutSine).OnComplete(() =>
		{
			if(inCallback != null)
			{
				inCallback();
			}
		});
	}

	/// <summary>
	/// Mirrors the opening: after startDelay it rolls the panel up to the strip over 1 s and
	/// shrinks the cat, then calls back.
	/// </summary>
	void ScrollEffectUIClose(System.Action closeCallback, float startDelay = 0f)
	{
		float yOffset = mMainPanel.rect.height - 46f;

		DOVirtual.Float(0f, yOffset, 1f, (float heightVal) =>
		{
			mMainPanel.offsetMin = new Vector2(mMainPanel.offsetMin.x, heightVal);

		}).SetDelay(startDelay).OnStart(() => {

			RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_blocker_removal_01, false, 0f, 1F, 1F);

			mCatSpine.transform.DOScale(Vector3.zero, 0.66f);

		}).OnComplete(() =>
		{
			if(closeCallback != null)
			{
				closeCallback();
			}
		});
	}

	/// <summary>
	/// Localized texts are filled here, before UpdateDetails' tweens fade or show them.
	/// </summary>
	public override void OnDialogueEntryAnimationStarted() 
	{
		base.OnDialogueEntryAnimationStarted();

		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_dialog_open_01, false, 0f, 1F, 1F);	
		
		mTitleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("dly_log_ttle");

		mHeaderText.text = RYLocalizationManager.SharedInstance().getLocalizedString("dly_log_notifier");

		mMissedDesc.text = RYLocalizationManager.SharedInstance().getLocalizedString("dly_log_start_over_msg");

		mMissedContinue.text = RYLocalizationManager.SharedInstance().getLocalizedString("dly_log_tap_to_continue");

		// The intro prompt reuses the same tap-to-continue string.
		mIntroContinue.text = mMissedContinue.text;

		mIntroDesc.text = RYLocalizationManager.SharedInstance().getLocalizedString("weekly_bonus_intro_message");

		mIntroBannerText.text = RYLocalizationManager.SharedInstance().getLocalizedString("weekly_bonus_intro_header");
	}

	/// <summary>
	/// The celebratory sound is skipped when the player has missed a day, because the failure sound
	/// plays instead.
	/// </summary>
	public override void OnDialogueEntryAnimationCompleted()
	{
		if(!mHasMissed)
		{
			RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_logo_animation, false, 0f, 1F, 1F);	
		}

		base.OnDialogueEntryAnimationCompleted();
	}

	public override void OnDialogueExitAnimationStarted()
	{
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_dialog_close_01, false, 0f, 1F, 1F);	

		base.OnDialogueExitAnimationStarted();
	}

	/// <summary>
	/// Back presses are routed to whichever prompt is waiting. Each handler disables its own panel
	/// first. When no prompt is active, the back press does nothing.
	/// </summary>
	public override void OnBackButtonClick()
	{
		if(mOnClickAnywherePanel.activeSelf)
		{
			OnClickAnyWhere();
		}

		if(mOnClickContinuePanel.activeSelf)
		{
			OnClickContinue();
		}

		if(mOnClikIntroContinuePanel.activeSelf)
		{
			OnClickIntroContinue();
		}
	}

	/// <summary>
	/// The counter starts at 0, so the loop plays "00_day_static" once, waits 1 s, drops to -1 and
	/// exits. This leaves mClaimCountTillCurDay at -1.
	/// </summary>
	IEnumerator ResetCauldron(System.Action inCallback)
	{
		mClaimCountTillCurDay = 0;

		while(mClaimCountTillCurDay >= 0)
		{
			mCauldronSpine.PlayAnimation("0" + mClaimCountTillCurDay + "_day_static", null, true, 1f, true);

			yield return new WaitForSeconds(1f);

			mClaimCountTillCurDay--;
		}

		if(inCallback != null)
		{
			inCallback();
		}

		yield return null;
	}

	/// <summary>
	/// Grows the cauldron over 3 s, then plays the loop animation once and calls back.
	/// </summary>
	void OnClickGiantCell(System.Action inCallback)
	{ 
		mCauldronSpine.transform.DOScale(Vector3.one * 1.4f, 3f).OnComplete(() =>
		{
			mCauldronSpine.PlayAnimation("00_day_loop", null, false, 1f, true);

			if(inCallback != null)
			{
				inCallback();
			}
		});
    }

	/// <summary>
	/// Runs when the screen closes: it notifies the level map, if one is found, then applies the
	/// base back handling.
	/// </summary>
	void OnBackButtonActions()
	{
		RYLevelMapScreen _sLevelMapScreen = null;
		// Any exception from the lookup, such as a missing level map screen, is swallowed, and the
		// null check below skips the call.
		try
		{
			_sLevelMapScreen = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.LevelMap).gameObject.GetComponent<RYLevelMapScreen>();
		}
		catch
		{
		}
		if(_sLevelMapScreen != null)
		{
			_sLevelMapScreen.PrePointerChecks();
		}

		base.OnBackButtonClick();
	}

	/// <summary>
	/// Claims the reward by itself only if the tap panel is still active. A manual tap disables the
	/// panel, which prevents a second claim.
	/// </summary>
	IEnumerator autoTap(float delay)
	{
		yield return new WaitForSeconds(delay);

		if(mOnClickAnywherePanel.activeSelf)
		{
			OnClickAnyWhere();
		}
	}

	/// <summary>
	/// Claims today's reward. It writes the claim status, advances or ends the cycle, and then runs
	/// either the giant or the common reward animation, each of which closes the screen at the end.
	/// </summary>
	public void OnClickAnyWhere()
	{
		var inCell = mCellList[mCurDayIndex];

		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01, false, 0f, 1F, 1F);

		inCell.SetInteractable(false);
		mOnClickAnywherePanel.SetActive(false);

		for(int i = 0;i < mCellList.Count;i++)
		{
			if(i != mCurDayIndex)
			{
				mCellList[i].SetCellAlpha(0.5f);
			}
		}

		// The claim is persisted before any animation, so closing mid-animation keeps the claim.
		RYUserConfigManager.SharedInstance().SetDailyLoginClaimedForToday(true);
		RYUserConfigManager.SharedInstance().SetLoginRewardClaimStatusForDay(mCurDayIndex, RewardClaimStatus.eClaimed);

		//--Analytics event to mark sign in reward claim for current day
		int numDays = RYDailyLoginConfig.SharedInstance().GetMaxNumberOfDays();

		// The cycle is read before it may be incremented below, so analytics receives the cycle in
		// which this day was completed.
		int cycle = RYUserConfigManager.SharedInstance().GetDailyLoginCycle();

		int rewardCount = RYDailyLoginConfig.SharedInstance().GetBonusRewardCountForDay (mCurDayIndex, DailyLoginRewardType.eGold);

		// The day is sent 1-based, so index 0 is reported as day 1.
		RYAnalyticsEventManager.SharedInstance().DailyLoginDayCompleted(mCurDayIndex + 1, rewardCount, cycle);

		//--Checking if cycle is complete or if they are yet to complete it
		if(RYUserConfigManager.SharedInstance().GetCurrentDailyLoginIndex() == numDays - 1)
		{
			//--Reset Cycle on Clicking the Giant Reward Box
			RYUserConfigManager.SharedInstance().SetDailyLoginCycle(cycle + 1);
			// The cycle-end test uses the stored index, not mCurDayIndex. At cycle end, -1 is
			// stored and every day's status is reset.
			RYUserConfigManager.SharedInstance().SetCurrentDailyLoginIndex(-1);

			for(int i = 0;i < numDays;i++)
			{
				RYUserConfigManager.SharedInstance().SetLoginRewardClaimStatusForDay(i, RewardClaimStatus.eCannotClaimYet);
			}
			RYUserConfigManager.SharedInstance().SetDailyLoginSavedDate(mNewCurrentDate.ToString()); 
		}
		else
		{
			RYUserConfigManager.SharedInstance().SetCurrentDailyLoginIndex(mCurDayIndex);
		}

		DailyLoginRewardCategory rewardBoxtype = RYDailyLoginConfig.SharedInstance().GetRewardBoxTypeForDay(mCurDayIndex);

		string catAnimName = (rewardBoxtype == DailyLoginRewardCategory.eGiant) ? "idle6" : "idle6";
		
		// The cat plays its animation once, then returns to a looping idle.
		mCatSpine.PlayAnimation(catAnimName, (_) =>
		{
			mCatSpine.PlayAnimation("idle", null, true, 1f, true);
		}, false, 1f, true);

		// Final step of the claim. The giant branch attaches it to the last flying image; the
		// common branch calls it right away.
		System.Action callback = () =>
		{
			// This branch runs when the category equals the enum's default (zero) value. It fills
			// the cauldron one stage further, then ticks the cell and closes the screen.
			if(rewardBoxtype == default(DailyLoginRewardCategory))
			{
				inCell.OnClickClaim (mGiantCell, REWARD_SPRITES_INDIVIDUAL);

				//--Show the new cauldron
				string animationName = "0" + (mClaimCountTillCurDay+1) + "_day";

				// For example, 2 earlier claims plays "03_day" at speed 1.5.
				mCauldronSpine.PlayAnimation(animationName, (_) => 
				{
					mCellList[mCurDayIndex].ShowCheckMark(true);

					mCellList[mCurDayIndex].AnimateCheckMark(() =>
					{
						mCellList[mCurDayIndex].transform.DOPunchScale(Vector3.one * 0.3f, 0.66f, 4, 1);

						mConfettiOnTickCurrent.transform.position = mCellList[mCurDayIndex].transform.position;

						mConfettiOnTickCurrent.Play();

						// The screen closes 2.25 s after the tick animation.
						ScrollEffectUIClose(() =>
						{
							OnBackButtonActions();
						}, 2.25f);
					});

				}, false, 1.5f, true);

			}
			else
			{
				// Otherwise the top bar is celebrated, the screen closes after 3 s, and the giant
				// cell fades out over 2 s.
				if(mTopRewardBarEffect != null)
				{
					mTopRewardBarEffect.Play();
				}

				RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_stars_01, false, 0f, 1F, 1F);

				if(mTopRewardBarImage != null)
				{
					mTopRewardBarImage.transform.DOPunchScale(Vector3.one * 0.3f, 1f, 10, 1).OnComplete(() =>
					{
						InitWitchWithAnimName("daily_bonus_happy_loop", true, true);

						mConfettiCommon.Play();

						RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_chef_upgrade, false, 0f, 1F, 1F);
						
						RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_dancing, false, 0f, 1F, 1F);

						ScrollEffectUIClose(() =>
						{
							OnBackButtonActions();
						}, 3f);

						DOVirtual.Float(1f, 0f, 2f, (float updateVal) =>
						{
							mGiantCell.SetCellAlpha(updateVal);
						});

						mCauldronSpine.transform.DOScale(Vector3.one * 0.7f, 0.25f).OnComplete(() =>
						{
						});
					});						
				}
			}
		};

		// A giant claim empties the cauldron and flies one image per earlier claim, plus the
		// template, into the gold bar. A common claim flies its images into the giant cell.
		if(rewardBoxtype == DailyLoginRewardCategory.eGiant)
		{
			inCell.StopRayAnimation(true);

			InitWitchWithAnimName("dance", true);
			RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_chocolate_collection_01, false, 0f, 7f, 0.75f);

			mCauldronSpine.transform.DOScale(Vector3.one * 0.95f, 1f).OnComplete(() =>
			{
				mCauldronSpine.PlayAnimation("06_day_static_02", (_) => 
				{
					mCauldronSpine.PlayAnimation("00_day_static_02", null, true, 1f, false);

				}, false, 1.5f, true);

			// For example, 3 earlier claims adds 3 clones to the template, which gives 4 images.
			int moveComponentsCount = mClaimCountTillCurDay;

                //---------- Starting IMAGES MOVE Animation ---------------//
                for (int i = 0; i < moveComponentsCount; i++)
				{
					// Each clone is placed under the template's parent, so it shares the
					// template's layout space.
					mImageToAnimate.Add(Instantiate(mImageToAnimate[0].gameObject, mImageToAnimate[0].transform.parent).GetComponent<RYDailyRewardAnimator>());
				}

				//--Assgin sprites here as the required prefabs will always be avalible after this(unless we change the number of prefabs)
				DistributeAndSetAnimSprites();

				// All images start on today's cell with no scatter.
				SetAnimatingImagesPosition(mCellList[mCurDayIndex].transform.position, false, 2f);

				RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ingredients_popup_levelstart_01, false, 0f, 1F, 1F);

				float animSpeed = 1f;
				
				int movesCounter = 0;

				// Attached to the first image only. It claims the reward and counts the displayed
				// balance up from the old balance to the new one over 1.5 s.
				System.Action inCallback = () =>
				{
					long prevValue = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars);

					inCell.OnClickClaim (mGiantCell, REWARD_SPRITES_BASKET);

					long newValue = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars);

					DOVirtual.Float(prevValue, newValue, 1.5f, (float count) =>
					{
						mTopRewardBarCount.text = ((int)count).ToString("n0");
					});
				};

				// Image i leaves after (i+1)×0.05 s. The last image carries the final callback and
				// the first image the balance update; with a single image, the last-image test
				// wins. Every other image replays the stars sound and the bar effect.
				for(int i = 0;i < mImageToAnimate.Count;i++)
				{ 
					//--Add to Top Curency Bar
					mImageToAnimate[i].MoveComponent(mImageToAnimate[i].transform.position, mTopRewardBarImage.transform.position, (movesCounter + 1) * animSpeed* 0.05f, 
					i == mImageToAnimate.Count - 1 ? callback:(i == 0 ? inCallback : () =>
					{
                        if(!RYSoundManager.SharedInstance().IsSFXPlaying(AudioClips.sx_level_complete_stars_01))
						{
							RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_stars_01, false, 0f, 1F, 1F);
						}

						if(mTopRewardBarEffect != null)
						{
							mTopRewardBarEffect.Play();
						}
					}), 1f, true, PathType.CatmullRom, true);
					
					movesCounter++;
				}

			// This runs inside the cauldron scale callback, after the images have been launched.
			mGiantCell.AnimateAndResetCumilitiveRewards();
			});
		}
		else
		{
			// Common claim: every image lands just above the giant cell, and each landing triggers
			// the giant cell's collection effect.
			InitWitchWithAnimName("daily_bonus_happy_loop", true, true);
			
			inCell.OnClickAnimation();

			SetAnimatingImagesPosition(mCellList[mCurDayIndex].transform.position, false, 2f);

			RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_stars_01, false, 0f, 1F, 1F);

			for(int i = 0;i < mImageToAnimate.Count;i++)
			{
				mImageToAnimate[i].MoveComponent(mImageToAnimate[i].transform.position, mGiantCell.transform.position + new Vector3(0f, 0.3f, 0f), i * 0.05f, () =>
				{
					mGiantCell.AnimateCollectionEffect();
				}, 0.5f);

				// callback runs on the last loop pass, without waiting for the images to land.
				if(i == mImageToAnimate.Count - 1)
				{
					callback();
				}
			}
		}
	}

	/// <summary>
	/// Relies on list position matching the day index. Returns null if no day has that category.
	/// </summary>
	RYDailyLoginCell GetFirstDailyCellOfCategoty(DailyLoginRewardCategory inCategory)
	{
		for(int i = 0;i < mCellList.Count;i++)
		{
			if(RYDailyLoginConfig.SharedInstance().GetRewardBoxTypeForDay(i) == inCategory)
			{
				return mCellList[i];
			}
		}

		return null;
	}

	/// <summary>
	/// With distort, each image's position moves a random 0 to distortionFactor step up or down on
	/// each axis from the previous image's position, because initPos itself is changed. Without
	/// distort, all images share initPos.
	/// </summary>
	void SetAnimatingImagesPosition(Vector3 initPos, bool distort = false, float distortionFactor = 2f)
	{
		for(int i = 0;i < mImageToAnimate.Count;i++)
		{
			if(distort)
			{
				// Range(0, 2) with ints returns 0 or 1, which chooses the sign.
				int randomPlusMinus = UnityEngine.Random.Range(0, 2);

				if(randomPlusMinus == 0)
				{
					initPos.x += UnityEngine.Random.Range(0f, distortionFactor);
				}
				else
				{
					initPos.x -= UnityEngine.Random.Range(0f, distortionFactor);
				}

				randomPlusMinus = UnityEngine.Random.Range(0, 2);

				if(randomPlusMinus == 0)
				{
					initPos.y += UnityEngine.Random.Range(0f, distortionFactor);
				}
				else
				{
					initPos.y -= UnityEngine.Random.Range(0f, distortionFactor);
				}
			}
			mImageToAnimate[i].transform.position = initPos;
		}
	}

	/// <summary>
	/// Splits the images into equal contiguous blocks, one per reward type of the giant cell.
	/// Leftover images cycle through the individual sprites by index.
	/// </summary>
	void DistributeAndSetAnimSprites()
	{
		List<DailyLoginRewardType> bonusRewardsForGiantCell = mGiantCell.GetTypesOfCumilitiveRewards();

		int animatorsCount = mImageToAnimate.Count;
		int rewardCount = bonusRewardsForGiantCell.Count;

		// Nothing is assigned when there are no reward types or no images.
		if(rewardCount > 0  && animatorsCount > 0)
		{
			int j = 0,k = 0;
			for(j = 0;j < rewardCount;j++)
			{
				Sprite inSprite = mRewardSpritesIndividual[(int)bonusRewardsForGiantCell[j]];

				// The block size uses integer division; for example, 7 images and 3 types give
				// blocks of 2: images 0 and 1, then 2 and 3, then 4 and 5.
				k = j * (animatorsCount / rewardCount);

				for(;k < (j+1) * (animatorsCount / rewardCount); k++)
				{
					mImageToAnimate[k].SetImageSprite(inSprite);
				}
			}

			// k continues from the end of the last block, so in the example only image 6 takes the
			// sprite at index 6 modulo the sprite count. With more types than images the block
			// size is 0, so every image takes its sprite here.
			for(;k < animatorsCount;k++)
			{
				mImageToAnimate[k].SetImageSprite(mRewardSpritesIndividual[k % mRewardSpritesIndividual.Count]);
			}
		}
	}
}
