/*
 * Keeps reusable pools of grid effects, pieces and goal-collection objects, one list per component
 * type, each filled from its own prefab. Most getAvailable methods scan their list for the first
 * entry whose isAvailable() is true. When none is free, or the list is null, they instantiate and
 * append a new one, then reparent the result under the current grid of RYGameSceneManager.
 * poolAllPieces pre-creates a fixed set of objects before play, partly chosen from the player's
 * goals. clearPool drops most list references so later requests start fresh lists. The pools never
 * mark an object as taken; availability is whatever each component reports.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Prefab fields below are wired in the Unity inspector, and each getter passes its prefab straight
/// to Instantiate. The cut-ingredient prefab is the only one null-checked anywhere in this class,
/// and only inside poolAllPieces.
/// </summary>
public class RYPiecesMechanism : MonoBehaviour
{
    /// <summary>
    /// Never pooled: getCellBlastEffect instantiates a fresh copy of this prefab on every call, and
    /// nothing here tracks or reuses those copies.
    /// </summary>
    [SerializeField] private RYEachCellblastEffect mEachCellBlastEffect;
    [SerializeField] private RYSpiralEffect m_SpiralEffectPrefab;
    /// <summary>
    /// The only public prefab field. The ingredient-piece getter and the three-piece warm-up loop
    /// in poolAllPieces both clone it.
    /// </summary>
    public RYIngridientPiece m_PiecesPrefab;
    [SerializeField] private RY3MovesPiece m_3MovesPiecesPrefab;
    [SerializeField] private RYConnection m_dotConnectionPrefab;
    [SerializeField] private RYFireBlast mFireBlastPrefab;
    [SerializeField] private RYHudEffect m_hudEffectPrefab;
    [SerializeField] private RYIceCubeEffect m_iceCubeEffectPrefab;
    [SerializeField] private RYCharcoalPiece m_charcoalPrefab;
    [SerializeField] private RYIngredientSeed m_ingredientSeedPrefab;
    /// <summary>
    /// Checked for null before the ten warm-up clones in poolAllPieces. When it is missing at that
    /// point, the cut-piece list is still created but left empty.
    /// </summary>
    [SerializeField] private RYIngredientCutPieces m_cutIngredientPiecePrefab;
    [SerializeField] private RYBoosterParticle m_boosterParticlePrefab;
    [SerializeField] private RYDustEffect m_dustEffectPrefab;
    [SerializeField] private RYBlockerPieces m_blockerPaticlePrefab;
    [SerializeField] private RYSplashesNew m_splashNewPrefab;
    [SerializeField] private RYTextEffect m_EffectTextPrefab;
    [SerializeField] private RYSubBoosterObjects m_subBoosterPrefab;
    [SerializeField] private RYFlashEffectPiece m_FlashEffectPrefab;
    [SerializeField] private RYMultipleIngredientBoosterEffect m_MultipleBoosterConverterEffectPrefab;
    [SerializeField] private RYSpatula p_SpatulaPrefab;
    [SerializeField] private RYMagicWand p_MagicWandPrefab;
    [SerializeField] private RYBroomStick p_BroomStickPrefab;
    [SerializeField] private RYItemCollection p_itemPiecePrefab;
    [SerializeField] private RYPumpkinCollection p_pumpkinPiecePrefab;
    [SerializeField] private RYCupCakeCollection p_itemCupCakePrefab;
    [SerializeField] private RYBasketCollection p_basketPrefab;
    [SerializeField] private RYCandyCollection p_candyPrefab;
    [SerializeField] private RYGenericGoalCollection p_GenericPrefab;
    [SerializeField] private RYChickeEggCollection p_chickenEggPrefab;
    [SerializeField] private RYPopperItemFall p_popperItemFallPrefab;
    /// <summary>
    /// This prefab and p_SwapperPrefab share the RYColorBombLine type but feed separate lists. A
    /// color-bomb line is never handed out by the swapper getter, or the reverse.
    /// </summary>
    [SerializeField] private RYColorBombLine m_ColorBombPrefab;
    [SerializeField] private RYColorBombLine p_SwapperPrefab;
    [SerializeField] private RYStarPiece m_StarPiecesPrefab;
    [SerializeField] private RYStarCollection m_StarCollectionPrefab;
    [SerializeField] private RYPizzaPiece m_PizzaPiecePrefab;
    [SerializeField] private RYRainboCakePiece m_RainbowPiecePrefab;
    [SerializeField] private RYGroceryBagCollection m_GroceryBagPrefab;
    [SerializeField] private RYComboMultiplierPiece m_ComboMultiplierPrefab;
	[SerializeField] private RYScoreAnimation m_ScoreAnimationPrefab;
	/// <summary>
	/// getAvailableRewardPiece clones this prefab on every call without consulting any list.
	/// </summary>
	[SerializeField] private RYLevelCompleteReward m_RewardPiecePrefab;
    [SerializeField] private RYPestBusterParticle m_PestBusterParticlePrefab;
	[SerializeField] private RYPestBusterCenterParticle m_PestBusterCenterParticlePrefab;
    [SerializeField] private RYCandyTrail m_CandyTrailPrefab;
    /// <summary>
    /// Pool lists start here. Each holds every instance created from the matching prefab, in
    /// creation order. Nothing in this class removes a single entry, so a list only grows until
    /// clearPool, where it applies, drops the whole list. Because every scan takes the first
    /// available entry, the oldest free instance is reused first.
    /// </summary>
    [SerializeField] private List<RYTextEffect> m_textEffectList;
    [SerializeField] private List<RYIngredientCutPieces> m_ingredientCutPiecesList;
    [SerializeField] private List<RYIceCubeEffect> m_iceCubeEffectList;
    [SerializeField] private List<RYHudEffect> m_hudEffectList;
    [SerializeField] private List<RYCharcoalPiece> m_charcoalList;
    [SerializeField] private List<RYIngredientSeed> m_ingredientSeedList;
    [SerializeField] private List<RYBoosterParticle> m_boosterParticleList;
    [SerializeField] private List<RYDustEffect> m_DustEffectList;
    [SerializeField] private List<RYConnection> m_dotConnectionList;
    [SerializeField] private List<RYIngridientPiece> m_PiecesList;
    [SerializeField] private List<RYSpiralEffect> m_SpiralEffectList;
    [SerializeField] private List<RY3MovesPiece> m_3MovesPiecesList;
    [SerializeField] private List<RYFireBlast> m_blastPiecesList;
    [SerializeField] private List<RYBlockerPieces> m_blockerPiecesList;
    [SerializeField] private List<RYSplashesNew> m_SplashesNewList;
    [SerializeField] private List<RYSubBoosterObjects> m_subBoosterObjectList;
    [SerializeField] private List<RYFlashEffectPiece> m_FlashPiecesList;
    [SerializeField] private List<RYMultipleIngredientBoosterEffect> m_MultipleIngredientConverterBoosterEffectList;
    [SerializeField] private List<RYBroomStick> m_BroomSticksList;
    [SerializeField] private List<RYSpatula> m_spatulaList;
    [SerializeField] private List<RYMagicWand> m_MagicWandList;
    [SerializeField] private List<RYItemCollection> m_itemPiecesList;
    [SerializeField] private List<RYWobblyJellyCollection> m_wobblyJellyList;
    [SerializeField] private List<RYPumpkinCollection> m_pumpkinPiecesList;
    [SerializeField] private List<RYCupCakeCollection> m_cupCakeList;
    [SerializeField] private List<RYBasketCollection> m_basketList;
    [SerializeField] private List<RYCandyCollection> m_candyList;
    [SerializeField] private List<RYChickeEggCollection> m_chickenEggList;
    [SerializeField] private List<RYGenericGoalCollection> m_genericCollectionList;
    [SerializeField] private List<RYPopperItemFall> m_popperItemList;
    [SerializeField] private List<RYColorBombLine> m_ColorBombLineList;
    [SerializeField] private List<RYCandyTrail> m_CandyTrailList;
    [SerializeField] private List<RYColorBombLine> m_SwapperLineList;
    [SerializeField] private List<RYStarPiece> m_StarPiecesList;
    [SerializeField] private List<RYComboMultiplierPiece> m_ComboMultiplierList;
    [SerializeField] private List<RYPizzaPiece> m_PizzaPiecesList;
    [SerializeField] private List<RYRainboCakePiece> m_RainbowCakePiecesList;
    [SerializeField] private List<RYGroceryBagCollection> m_GroceryBagList;
    [SerializeField] private List<RYPestBusterParticle> m_PestBusterList;
    [SerializeField] private List<RYPestBusterCenterParticle> m_PestBusterCenterList;
    [SerializeField] private List<RYScoreAnimation> m_ScoreAnimationList;
    /// <summary>
    /// Only clearPool touches this list in this class. Reward pieces come from
    /// getAvailableRewardPiece, which never stores them here.
    /// </summary>
    [SerializeField] private List<RYLevelCompleteReward> m_rewardsPiecesList;
    [SerializeField] private List<RYStarCollection> m_StarCollectionList;
	/// <summary>
	/// Prefab for getAvailableWobblyJellyCollection. It is declared after the lists but used like
	/// the prefab fields above.
	/// </summary>
	[SerializeField] private RYWobblyJellyCollection p_WobblyJellyPrefab;
    /// <summary>
    /// Resets pools by assigning null to their lists. The instantiated objects are not destroyed
    /// here, only forgotten, and the next getter call for a nulled list builds a new list around a
    /// freshly cloned object. The ice cube, charcoal, seed, wobbly jelly, pumpkin, basket, candy,
    /// candy trail and both pest buster lists are not reset, so their existing instances keep being
    /// reused after this call.
    /// </summary>
    public void clearPool()
    {
        m_PiecesList = null;
        m_SpiralEffectList = null;
        m_blastPiecesList = null;
        m_3MovesPiecesList = null;
        m_SplashesNewList = null;
        m_textEffectList = null;
        m_FlashPiecesList = null;
        m_BroomSticksList = null;
        m_spatulaList = null;
        m_MagicWandList = null;
        m_itemPiecesList = null;
        m_cupCakeList = null;
        m_chickenEggList = null;
        m_popperItemList = null;
        m_ColorBombLineList = null;
        m_SwapperLineList = null;
        m_StarPiecesList = null;
        m_StarCollectionList = null;
        m_ComboMultiplierList = null;
        m_ScoreAnimationList = null;
        m_rewardsPiecesList = null;
        m_subBoosterObjectList = null;
        m_MultipleIngredientConverterBoosterEffectList = null;

        // This second group also drops the cut-piece list that poolAllPieces pre-fills with up to
        // ten objects. After a reset those warm objects are no longer reachable from here. The
        // getters then rebuild each pool one instance per call unless poolAllPieces runs again.
        m_hudEffectList = null;
        m_boosterParticleList = null;
        m_DustEffectList = null;
        m_blockerPiecesList = null;
        m_dotConnectionList = null;
        m_ingredientCutPiecesList = null;
        m_RainbowCakePiecesList = null;
        m_PizzaPiecesList = null;
        m_GroceryBagList = null;
        m_genericCollectionList = null;
    }
    /// <summary>
    /// Returns an ingredient piece skinned for the given cell. For example, with three pooled
    /// pieces of which only the third is available, the third is returned and the count stays
    /// three. With all three busy, a fourth is cloned, appended and returned.
    /// </summary>
    public RYIngridientPiece getAvailableIngridientPiece(RYCell cell)
    {
        RYIngridientPiece mPiece = null;
        // A non-null list is scanned front to back; the first piece whose isAvailable() is true
        // wins and the loop stops.
        if (m_PiecesList != null)
        {
            for (int i = 0; i < m_PiecesList.Count; i++)
            {
                // The pool never flips availability itself. Two calls in a row therefore return
                // the same piece unless something changes what isAvailable() reports in between.
                if (m_PiecesList[i].isAvailable())
                {
                    mPiece = m_PiecesList[i];
                    break;
                }
            }
        }
        else
        {
            // A null list means the pool was never used or was cleared. The single new instance is
            // returned without calling isAvailable() on it.
            m_PiecesList = new List<RYIngridientPiece>();
            RYIngridientPiece piece = Instantiate(m_PiecesPrefab);
            m_PiecesList.Add(piece);
            mPiece = piece;
        }

        // Reached when the scan found nothing, which also covers a non-null but empty list. Both
        // paths leave mPiece non-null before the skin change.
        if (mPiece == null)
        {
            RYIngridientPiece piece = Instantiate(m_PiecesPrefab);
            m_PiecesList.Add(piece);
            mPiece = piece;
        }

        // Applied on every return, reused pieces included, so a piece last shown for another cell
        // is reskinned before it is placed.
        mPiece.changeSkin(cell);
        // Reparented on each fetch, so an object left under an earlier grid moves to the one now
        // active. Transform.SetParent without a second argument keeps the world position and
        // recomputes the local one. This dereference chain needs a current grid to exist whenever
        // any getter is called.
        mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return mPiece;
    }
    /// <summary>
    /// Spiral effects use the same scan-or-clone pool but with no per-cell skinning. poolAllPieces
    /// does not warm this pool, so the first request instantiates.
    /// </summary>
    public RYSpiralEffect getAvailableSpiralEffect()
    {
        RYSpiralEffect mPiece = null;
        if (m_SpiralEffectList != null)
        {
            for (int i = 0; i < m_SpiralEffectList.Count; i++)
            {
                if (m_SpiralEffectList[i].isAvailable())
                {
                    mPiece = m_SpiralEffectList[i];
                    break;
                }
            }
        }
        else
        {
            m_SpiralEffectList = new List<RYSpiralEffect>();
            RYSpiralEffect piece = Instantiate(m_SpiralEffectPrefab);
            m_SpiralEffectList.Add(piece);
            mPiece = piece;
        }

        if (mPiece == null)
        {
            RYSpiralEffect piece = Instantiate(m_SpiralEffectPrefab);
            m_SpiralEffectList.Add(piece);
            mPiece = piece;
        }
        mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return mPiece;
    }
    /// <summary>
    /// Linear search over the goals for an entry whose GOAL_TYPE and SubType both match, stopping
    /// at the first hit. An empty list gives false, and duplicate goals do not change the result.
    /// poolAllPieces uses it to decide which goal-specific objects to pre-create.
    /// </summary>
    bool IsExistInGoal(List<GoalDetail> goals, Almevia.GoalType type, int subtype)
    {
        bool exist = false;
        for (int j = 0; j < goals.Count; j++)
        {
            if (goals[j].GOAL_TYPE == type && goals[j].SubType == subtype)
            {
                exist = true;
                break;
            }
        }
        return exist;
    }

    /// <summary>
    /// Unlike the pooled getters, this always makes a new object and keeps no reference to it.
    /// Whatever lifetime these effects have is handled outside this class.
    /// </summary>
    public RYEachCellblastEffect getCellBlastEffect()
    {
        RYEachCellblastEffect newEachBlast = GameObject.Instantiate<RYEachCellblastEffect>(mEachCellBlastEffect);
        newEachBlast.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return newEachBlast;
    }
    /// <summary>
    /// Pre-creates objects so early matches find pool entries instead of cloning. It adds directly
    /// to the cut-piece, splash, ingredient-piece, 3-moves and text-effect lists and calls getters
    /// for the others. Calling it again appends another batch rather than topping up, since nothing
    /// checks how many entries already exist. The current grid and the player's goal list must be
    /// ready first.
    /// </summary>
    public void poolAllPieces()
    {
        // Ten cut-piece clones. The list is created on the first pass even when the prefab is
        // missing, in which case it stays empty.
        for (int i = 0; i < 10; i++)
        {
            if (m_ingredientCutPiecesList == null)
            {
                m_ingredientCutPiecesList = new List<RYIngredientCutPieces>();
            }
            if (m_cutIngredientPiecePrefab != null)
            {
                RYIngredientCutPieces cutIngredientPieces = Instantiate(m_cutIngredientPiecePrefab);
                cutIngredientPieces.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
                m_ingredientCutPiecesList.Add(cutIngredientPieces);
            }
        }
        // Requests skeleton data for each of the five ingredient categories against the level's
        // ingredient set. The return values are discarded, so only the calls' effects inside
        // RYCellDisplayManager are wanted here.
        RYCellDisplayManager.SharedInstance().getSkeletonDataForCell(Almevia.IngredientsType.eFruits, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
        RYCellDisplayManager.SharedInstance().getSkeletonDataForCell(Almevia.IngredientsType.eVeggies, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
        RYCellDisplayManager.SharedInstance().getSkeletonDataForCell(Almevia.IngredientsType.eMeat, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
        RYCellDisplayManager.SharedInstance().getSkeletonDataForCell(Almevia.IngredientsType.eMilkProducts, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
        RYCellDisplayManager.SharedInstance().getSkeletonDataForCell(Almevia.IngredientsType.eSpices, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
        // Five splash clones are added unconditionally, giving the splash getter five candidates
        // before its first request.
        for (int i = 0; i < 5; i++)
        {
            if (m_SplashesNewList == null)
            {
                m_SplashesNewList = new List<RYSplashesNew>();
            }
            RYSplashesNew splashNewPieces = Instantiate(m_splashNewPrefab);
            splashNewPieces.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
            m_SplashesNewList.Add(splashNewPieces);
        }
        // Goes through the getter, so a blocker piece is cloned only when no existing entry is
        // available; on a null list one is created.
        getAvailableBlockerPiece();
        // The chicken-egg object is warmed only when a blocker goal with subtype 14 is present.
        // The generic collection is warmed only for blocker subtypes 20 or 43. Other levels leave
        // those pools untouched until first use.
        if(IsExistInGoal(RYGamePlayer.SharedInstance().GOAL_DETAILS, Almevia.GoalType.eBlockers, 14))
            getAvailableChickenEgg();

        if (IsExistInGoal(RYGamePlayer.SharedInstance().GOAL_DETAILS, Almevia.GoalType.eBlockers, 20) || IsExistInGoal(RYGamePlayer.SharedInstance().GOAL_DETAILS, Almevia.GoalType.eBlockers, 43))
            getAvailableGenericCollection();
        // Calls the item getter once if any type in kItemTypesIngredients appears as an ingredient
        // goal. The break keeps it to one call even when several match. For example, with
        // ingredient goals for the second and fourth listed types, the loop stops at the second.
        for (int k = 0; k < RYGamePlayer.SharedInstance().kItemTypesIngredients.Count; k++)
        {
            if (IsExistInGoal(RYGamePlayer.SharedInstance().GOAL_DETAILS, Almevia.GoalType.eIngredient, (int)RYGamePlayer.SharedInstance().kItemTypesIngredients[k]))
            {
                getAvailableItemPiece();
                break;
            }
        }

        // Each of these two getters leaves at least one entry in its pool, reusing an available
        // one when present.
        getAvailableBoosterFallObject();
        getAvailableScoreAnimationPieces();
        // Three unskinned ingredient pieces. getAvailableIngridientPiece skins them with
        // changeSkin when it hands them out.
        for (int i = 0; i < 3; i++)
        {
            if (m_PiecesList == null)
            {
                m_PiecesList = new List<RYIngridientPiece>();
            }
            RYIngridientPiece piece = Instantiate(m_PiecesPrefab);
            piece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
            m_PiecesList.Add(piece);
        }
		// getAvailableRewardPiece always clones, so this creates one reward piece under the grid.
		// The local reference is neither kept nor added to a list.
		RYLevelCompleteReward rewardPiece = getAvailableRewardPiece();
		// Single-pass loop: exactly one 3-moves piece is added.
		for (int i = 0; i < 1; i++)
        {
            if (m_3MovesPiecesList == null)
            {
                m_3MovesPiecesList = new List<RY3MovesPiece>();
            }
            RY3MovesPiece Pieces3Moves = Instantiate(m_3MovesPiecesPrefab);
            Pieces3Moves.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
            m_3MovesPiecesList.Add(Pieces3Moves);
        }

        // One text effect is seeded here. getAvailableTextEffect clones only when its list is
        // null; with an existing list and no free entry it returns null.
        if (m_textEffectList == null)
        {
            m_textEffectList = new List<RYTextEffect>();
        }
        RYTextEffect textEffect = Instantiate(m_EffectTextPrefab);
        textEffect.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        m_textEffectList.Add(textEffect);
    }
	/// <summary>
	/// Pest buster particles pool like the others. This list and the centre list below are not
	/// reset by clearPool and are never warmed. They persist across resets and are created only on
	/// first request.
	/// </summary>
	public RYPestBusterParticle getAvailablePestBusterParticle()
    {
        RYPestBusterParticle mPiece = null;
        if (m_PestBusterList != null)
        {
            for (int i = 0; i < m_PestBusterList.Count; i++)
            {
                if (m_PestBusterList[i].isAvailable())
                {
                    mPiece = m_PestBusterList[i];
                    break;
                }
            }
        }
        else
        {
            m_PestBusterList = new List<RYPestBusterParticle>();
            RYPestBusterParticle piece = Instantiate(m_PestBusterParticlePrefab);
            m_PestBusterList.Add(piece);
            mPiece = piece;
        }

        if (mPiece == null)
        {
            RYPestBusterParticle piece = Instantiate(m_PestBusterParticlePrefab);
            m_PestBusterList.Add(piece);
            mPiece = piece;
        }
        mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return mPiece;
    }
	/// <summary>
	/// A separate pool from the outer pest buster particles, with its own prefab, so fetching one
	/// kind never takes an entry of the other.
	/// </summary>
	public RYPestBusterCenterParticle getAvailablePestBusterCenterParticle()
    {
        RYPestBusterCenterParticle mPiece = null;
        if (m_PestBusterCenterList != null)
        {
            for (int i = 0; i < m_PestBusterCenterList.Count; i++)
            {
                if (m_PestBusterCenterList[i].isAvailable())
                {
                    mPiece = m_PestBusterCenterList[i];
                    break;
                }
            }
        }
        else
        {
            m_PestBusterCenterList = new List<RYPestBusterCenterParticle>();
            RYPestBusterCenterParticle piece = Instantiate(m_PestBusterCenterParticlePrefab);
            m_PestBusterCenterList.Add(piece);
            mPiece = piece;
        }

        if (mPiece == null)
        {
            RYPestBusterCenterParticle piece = Instantiate(m_PestBusterCenterParticlePrefab);
            m_PestBusterCenterList.Add(piece);
            mPiece = piece;
        }
        mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return mPiece;
    }

    /// <summary>
    /// Candy trails are neither warmed nor reset by clearPool. The list keeps every instance
    /// created for the life of this component.
    /// </summary>
    public RYCandyTrail getAvailableCandyTrail()
    {
        RYCandyTrail mPiece = null;
        if (m_CandyTrailList != null)
        {
            for (int i = 0; i < m_CandyTrailList.Count; i++)
            {
                if (m_CandyTrailList[i].isAvailable())
                {
                    mPiece = m_CandyTrailList[i];
                    break;
                }
            }
        }
        else
        {
            m_CandyTrailList = new List<RYCandyTrail>();
            RYCandyTrail piece = Instantiate(m_CandyTrailPrefab);
            m_CandyTrailList.Add(piece);
            mPiece = piece;
        }

        if (mPiece == null)
        {
            RYCandyTrail piece = Instantiate(m_CandyTrailPrefab);
            m_CandyTrailList.Add(piece);
            mPiece = piece;
        }
        mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return mPiece;
    }

    /// <summary>
    /// Pizza pieces are not warmed, so the first call creates the list and one instance. clearPool
    /// resets this pool along with the rainbow cake and grocery bag pools.
    /// </summary>
    public RYPizzaPiece getAvailablePizzaPiece()
    {
        RYPizzaPiece mPiece = null;
        if (m_PizzaPiecesList != null)
        {
            for (int i = 0; i < m_PizzaPiecesList.Count; i++)
            {
                if (m_PizzaPiecesList[i].isAvailable())
                {
                    mPiece = m_PizzaPiecesList[i];
                    break;
                }
            }
        }
        else
        {
            m_PizzaPiecesList = new List<RYPizzaPiece>();
            RYPizzaPiece piece = Instantiate(m_PizzaPiecePrefab);
            m_PizzaPiecesList.Add(piece);
            mPiece = piece;
        }

        if (mPiece == null)
        {
            RYPizzaPiece piece = Instantiate(m_PizzaPiecePrefab);
            m_PizzaPiecesList.Add(piece);
            mPiece = piece;
        }
        mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return mPiece;
    }
    /// <summary>
    /// The scan costs one isAvailable() call per entry ahead of the first free one. A pool of n
    /// busy pieces therefore costs n checks before the clone.
    /// </summary>
    public RYRainboCakePiece getAvailableRainbowCakePiece()
    {
        RYRainboCakePiece mPiece = null;
        if (m_RainbowCakePiecesList != null)
        {
            for (int i = 0; i < m_RainbowCakePiecesList.Count; i++)
            {
                if (m_RainbowCakePiecesList[i].isAvailable())
                {
                    mPiece = m_RainbowCakePiecesList[i];
                    break;
                }
            }
        }
        else
        {
            m_RainbowCakePiecesList = new List<RYRainboCakePiece>();
            RYRainboCakePiece piece = Instantiate(m_RainbowPiecePrefab);
            m_RainbowCakePiecesList.Add(piece);
            mPiece = piece;
        }

        if (mPiece == null)
        {
            RYRainboCakePiece piece = Instantiate(m_RainbowPiecePrefab);
            m_RainbowCakePiecesList.Add(piece);
            mPiece = piece;
        }
        mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return mPiece;
    }
    /// <summary>
    /// Grocery bags are pooled but never pre-created. Each call either reuses the earliest free bag
    /// or grows the list by one.
    /// </summary>
    public RYGroceryBagCollection getAvailableGroceryBag()
    {
        RYGroceryBagCollection mPiece = null;
        if (m_GroceryBagList != null)
        {
            for (int i = 0; i < m_GroceryBagList.Count; i++)
            {
                if (m_GroceryBagList[i].isAvailable())
                {
                    mPiece = m_GroceryBagList[i];
                    break;
                }
            }
        }
        else
        {
            m_GroceryBagList = new List<RYGroceryBagCollection>();
            RYGroceryBagCollection piece = Instantiate(m_GroceryBagPrefab);
            m_GroceryBagList.Add(piece);
            mPiece = piece;
        }

        if (mPiece == null)
        {
            RYGroceryBagCollection piece = Instantiate(m_GroceryBagPrefab);
            m_GroceryBagList.Add(piece);
            mPiece = piece;
        }
        mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return mPiece;
    }
    /// <summary>
    /// Combo multiplier pieces are created lazily, never warmed, and reset by clearPool.
    /// </summary>
    public RYComboMultiplierPiece getAvailableComboMultiplierPiece()
    {
        RYComboMultiplierPiece mPiece = null;
        if (m_ComboMultiplierList != null)
        {
            for (int i = 0; i < m_ComboMultiplierList.Count; i++)
            {
                if (m_ComboMultiplierList[i].isAvailable())
                {
                    mPiece = m_ComboMultiplierList[i];
                    break;
                }
            }
        }
        else
        {
            m_ComboMultiplierList = new List<RYComboMultiplierPiece>();
            RYComboMultiplierPiece piece = Instantiate(m_ComboMultiplierPrefab);
            m_ComboMultiplierList.Add(piece);
            mPiece = piece;
        }

        if (mPiece == null)
        {
            RYComboMultiplierPiece piece = Instantiate(m_ComboMultiplierPrefab);
            m_ComboMultiplierList.Add(piece);
            mPiece = piece;
        }
        mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return mPiece;
    }

    /// <summary>
    /// Warmed with at least one entry by poolAllPieces; otherwise the same first-free-or-clone rule
    /// as the other getters.
    /// </summary>
    public RYScoreAnimation getAvailableScoreAnimationPieces()
    {
        RYScoreAnimation mPiece = null;
        if (m_ScoreAnimationList != null)
        {
            for (int i = 0; i < m_ScoreAnimationList.Count; i++)
            {
                if (m_ScoreAnimationList[i].isAvailable())
                {
                    mPiece = m_ScoreAnimationList[i];
                    break;
                }
            }
        }
        else
        {
			m_ScoreAnimationList = new List<RYScoreAnimation>();
			RYScoreAnimation piece = Instantiate(m_ScoreAnimationPrefab);
			m_ScoreAnimationList.Add(piece);
            mPiece = piece;
        }

        if (mPiece == null)
        {
			RYScoreAnimation piece = Instantiate(m_ScoreAnimationPrefab);
			m_ScoreAnimationList.Add(piece);
            mPiece = piece;
        }
        // Unlike the other getters, this reparents through the RectTransform with
        // worldPositionStays false. The object keeps its local position, rotation and scale
        // relative to the grid instead of its world placement. The prefab root must carry a
        // RectTransform, or GetComponent returns null.
        mPiece.GetComponent<RectTransform>().SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform, false);
        return mPiece;
    }
    /// <summary>
    /// Star pieces and star collections (next getter) are separate pools with separate prefabs.
    /// Both are reset by clearPool and neither is warmed.
    /// </summary>
    public RYStarPiece getAvailableStarPiece()
    {
        RYStarPiece mPiece = null;
        if (m_StarPiecesList != null)
        {
            for (int i = 0; i < m_StarPiecesList.Count; i++)
            {
                if (m_StarPiecesList[i].isAvailable())
                {
                    mPiece = m_StarPiecesList[i];
                    break;
                }
            }
        }
        else
        {
            m_StarPiecesList = new List<RYStarPiece>();
            RYStarPiece piece = Instantiate(m_StarPiecesPrefab);
            m_StarPiecesList.Add(piece);
            mPiece = piece;
        }

        if (mPiece == null)
        {
            RYStarPiece piece = Instantiate(m_StarPiecesPrefab);
            m_StarPiecesList.Add(piece);
            mPiece = piece;
        }
        mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return mPiece;
    }
    /// <summary>
    /// Returns the earliest free star collection, growing the list by one when all are busy; a list
    /// of two busy entries becomes three.
    /// </summary>
    public RYStarCollection getAvailableStarCollection()
    {
        RYStarCollection mPiece = null;
        if (m_StarCollectionList != null)
        {
            for (int i = 0; i < m_StarCollectionList.Count; i++)
            {
                if (m_StarCollectionList[i].isAvailable())
                {
                    mPiece = m_StarCollectionList[i];
                    break;
                }
            }
        }
        else
        {
            m_StarCollectionList = new List<RYStarCollection>();
            RYStarCollection piece = Instantiate(m_StarCollectionPrefab);
            m_StarCollectionList.Add(piece);
            mPiece = piece;
        }

        if (mPiece == null)
        {
            RYStarCollection piece = Instantiate(m_StarCollectionPrefab);
            m_StarCollectionList.Add(piece);
            mPiece = piece;
        }
        mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return mPiece;
    }

    /// <summary>
    /// Clones p_SwapperPrefab into m_SwapperLineList. Although it returns RYColorBombLine, it never
    /// draws from the color-bomb pool.
    /// </summary>
    public RYColorBombLine getAvailableSwapperLine()
    {
        RYColorBombLine mPiece = null;
        if (m_SwapperLineList != null)
        {
            for (int i = 0; i < m_SwapperLineList.Count; i++)
            {
                if (m_SwapperLineList[i].isAvailable())
                {
                    mPiece = m_SwapperLineList[i];
                    break;
                }
            }
        }
        else
        {
            m_SwapperLineList = new List<RYColorBombLine>();
            RYColorBombLine piece = Instantiate(p_SwapperPrefab);
            m_SwapperLineList.Add(piece);
            mPiece = piece;
        }

        if (mPiece == null)
        {
            RYColorBombLine piece = Instantiate(p_SwapperPrefab);
            m_SwapperLineList.Add(piece);
            mPiece = piece;
        }
        mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return mPiece;
    }
    /// <summary>
    /// The color-bomb counterpart of the swapper getter, using m_ColorBombPrefab and its own list.
    /// clearPool resets both.
    /// </summary>
    public RYColorBombLine getAvailableColorBombLine()
    {
        RYColorBombLine mPiece = null;
        if (m_ColorBombLineList != null)
        {
            for (int i = 0; i < m_ColorBombLineList.Count; i++)
            {
                if (m_ColorBombLineList[i].isAvailable())
                {
                    mPiece = m_ColorBombLineList[i];
                    break;
                }
            }
        }
        else
        {
            m_ColorBombLineList = new List<RYColorBombLine>();
            RYColorBombLine piece = Instantiate(m_ColorBombPrefab);
            m_ColorBombLineList.Add(piece);
            mPiece = piece;
        }

        if (mPiece == null)
        {
            RYColorBombLine piece = Instantiate(m_ColorBombPrefab);
            m_ColorBombLineList.Add(piece);
            mPiece = piece;
        }
        mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return mPiece;
    }
    /// <summary>
    /// Popper falls come from this pool on demand. None are pre-created, so the first use after a
    /// reset pays for an Instantiate.
    /// </summary>
    public RYPopperItemFall getAvailablePopperPiece()
    {
        RYPopperItemFall mPiece = null;
        if (m_popperItemList != null)
        {
            for (int i = 0; i < m_popperItemList.Count; i++)
            {
                if (m_popperItemList[i].isAvailable())
                {
                    mPiece = m_popperItemList[i];
                    break;
                }
            }
        }
        else
        {
            m_popperItemList = new List<RYPopperItemFall>();
            RYPopperItemFall piece = Instantiate(p_popperItemFallPrefab);
            m_popperItemList.Add(piece);
            mPiece = piece;
        }

        if (mPiece == null)
        {
            RYPopperItemFall piece = Instantiate(p_popperItemFallPrefab);
            m_popperItemList.Add(piece);
            mPiece = piece;
        }
        mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return mPiece;
    }
    /// <summary>
    /// poolAllPieces calls this ahead of time only for blocker goals with subtype 20 or 43;
    /// otherwise the first object is created here on demand.
    /// </summary>
    public RYGenericGoalCollection getAvailableGenericCollection()
    {
        RYGenericGoalCollection mPiece = null;
        if (m_genericCollectionList != null)
        {
            for (int i = 0; i < m_genericCollectionList.Count; i++)
            {
                if (m_genericCollectionList[i].isAvailable())
                {
                    mPiece = m_genericCollectionList[i];
                    break;
                }
            }
        }
        else
        {
            m_genericCollectionList = new List<RYGenericGoalCollection>();
            RYGenericGoalCollection piece = Instantiate(p_GenericPrefab);
            m_genericCollectionList.Add(piece);
            mPiece = piece;
        }

        if (mPiece == null)
        {
            RYGenericGoalCollection piece = Instantiate(p_GenericPrefab);
            m_genericCollectionList.Add(piece);
            mPiece = piece;
        }
        mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return mPiece;
    }
    /// <summary>
    /// Pre-warmed by poolAllPieces only when a blocker goal with subtype 14 exists, and reset by
    /// clearPool.
    /// </summary>
    public RYChickeEggCollection getAvailableChickenEgg()
    {
        RYChickeEggCollection mPiece = null;
        if (m_chickenEggList != null)
        {
            for (int i = 0; i < m_chickenEggList.Count; i++)
            {
                if (m_chickenEggList[i].isAvailable())
                {
                    mPiece = m_chickenEggList[i];
                    break;
                }
            }
        }
        else
        {
            m_chickenEggList = new List<RYChickeEggCollection>();
            RYChickeEggCollection piece = Instantiate(p_chickenEggPrefab);
            m_chickenEggList.Add(piece);
            mPiece = piece;
        }

        if (mPiece == null)
        {
            RYChickeEggCollection piece = Instantiate(p_chickenEggPrefab);
            m_chickenEggList.Add(piece);
            mPiece = piece;
        }
        mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return mPiece;
    }
    /// <summary>
    /// The candy collection pool survives clearPool. Instances created earlier remain candidates
    /// for reuse as long as they report available.
    /// </summary>
    public RYCandyCollection getAvailableCandyCollection()
    {
        RYCandyCollection mPiece = null;
        if (m_candyList != null)
        {
            for (int i = 0; i < m_candyList.Count; i++)
            {
                if (m_candyList[i].isAvailable())
                {
                    mPiece = m_candyList[i];
                    break;
                }
            }
        }
        else
        {
            m_candyList = new List<RYCandyCollection>();
            RYCandyCollection piece = Instantiate(p_candyPrefab);
            m_candyList.Add(piece);
            mPiece = piece;
        }

        if (mPiece == null)
        {
            RYCandyCollection piece = Instantiate(p_candyPrefab);
            m_candyList.Add(piece);
            mPiece = piece;
        }
        mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return mPiece;
    }
    /// <summary>
    /// Basket collections also survive clearPool. Because reparenting happens on every fetch, a
    /// basket reused after a grid change moves under the new grid.
    /// </summary>
    public RYBasketCollection getAvailableBasket()
    {
        RYBasketCollection mPiece = null;
        if (m_basketList != null)
        {
            for (int i = 0; i < m_basketList.Count; i++)
            {
                if (m_basketList[i].isAvailable())
                {
                    mPiece = m_basketList[i];
                    break;
                }
            }
        }
        else
        {
            m_basketList = new List<RYBasketCollection>();
            RYBasketCollection piece = Instantiate(p_basketPrefab);
            m_basketList.Add(piece);
            mPiece = piece;
        }

        if (mPiece == null)
        {
            RYBasketCollection piece = Instantiate(p_basketPrefab);
            m_basketList.Add(piece);
            mPiece = piece;
        }
        mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return mPiece;
    }
    /// <summary>
    /// Cupcake collections are created lazily and reset by clearPool. After a reset, earlier
    /// cupcakes are no longer found by this scan.
    /// </summary>
    public RYCupCakeCollection getAvailableCupCake()
    {
        RYCupCakeCollection mPiece = null;
        if (m_cupCakeList != null)
        {
            for (int i = 0; i < m_cupCakeList.Count; i++)
            {
                if (m_cupCakeList[i].isAvailable())
                {
                    mPiece = m_cupCakeList[i];
                    break;
                }
            }
        }
        else
        {
            m_cupCakeList = new List<RYCupCakeCollection>();
            RYCupCakeCollection piece = Instantiate(p_itemCupCakePrefab);
            m_cupCakeList.Add(piece);
            mPiece = piece;
        }

        if (mPiece == null)
        {
            RYCupCakeCollection piece = Instantiate(p_itemCupCakePrefab);
            m_cupCakeList.Add(piece);
            mPiece = piece;
        }
        mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return mPiece;
    }
    /// <summary>
    /// poolAllPieces calls this at most once, when any ingredient from kItemTypesIngredients is a
    /// goal. The list is reset by clearPool.
    /// </summary>
    public RYItemCollection getAvailableItemPiece()
    {
        RYItemCollection mPiece = null;
        if (m_itemPiecesList != null)
        {
            for (int i = 0; i < m_itemPiecesList.Count; i++)
            {
                if (m_itemPiecesList[i].isAvailable())
                {
                    mPiece = m_itemPiecesList[i];
                    break;
                }
            }
        }
        else
        {
            m_itemPiecesList = new List<RYItemCollection>();
            RYItemCollection piece = Instantiate(p_itemPiecePrefab);
            m_itemPiecesList.Add(piece);
            mPiece = piece;
        }

        if (mPiece == null)
        {
            RYItemCollection piece = Instantiate(p_itemPiecePrefab);
            m_itemPiecesList.Add(piece);
            mPiece = piece;
        }
        mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return mPiece;
    }

    /// <summary>
    /// Pumpkin collections are kept across clearPool calls and never warmed.
    /// </summary>
    public RYPumpkinCollection getAvailablePumpkin()
    {
        RYPumpkinCollection mPiece = null;
        if (m_pumpkinPiecesList != null)
        {
            for (int i = 0; i < m_pumpkinPiecesList.Count; i++)
            {
                if (m_pumpkinPiecesList[i].isAvailable())
                {
                    mPiece = m_pumpkinPiecesList[i];
                    break;
                }
            }
        }
        else
        {
            m_pumpkinPiecesList = new List<RYPumpkinCollection>();
            RYPumpkinCollection piece = Instantiate(p_pumpkinPiecePrefab);
            m_pumpkinPiecesList.Add(piece);
            mPiece = piece;
        }

        if (mPiece == null)
        {
            RYPumpkinCollection piece = Instantiate(p_pumpkinPiecePrefab);
            m_pumpkinPiecesList.Add(piece);
            mPiece = piece;
        }
        mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return mPiece;
    }

	/// <summary>
	/// Uses p_WobblyJellyPrefab, the field declared last; its list is also left intact by
	/// clearPool.
	/// </summary>
	public RYWobblyJellyCollection getAvailableWobblyJellyCollection()
	{
		RYWobblyJellyCollection mPiece = null;
        if (m_wobblyJellyList != null)
        {
            for (int i = 0; i < m_wobblyJellyList.Count; i++)
            {
                if (m_wobblyJellyList[i].isAvailable())
                {
                    mPiece = m_wobblyJellyList[i];
                    break;
                }
            }
        }
        else
        {
            m_wobblyJellyList = new List<RYWobblyJellyCollection>();
            RYWobblyJellyCollection piece = Instantiate(p_WobblyJellyPrefab);
            m_wobblyJellyList.Add(piece);
            mPiece = piece;
        }

        if (mPiece == null)
        {
            RYWobblyJellyCollection piece = Instantiate(p_WobblyJellyPrefab);
            m_wobblyJellyList.Add(piece);
            mPiece = piece;
        }
        mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return mPiece;

	}
    /// <summary>
    /// Broom sticks are pooled like the spatulas and magic wands further down. All three lists are
    /// reset by clearPool.
    /// </summary>
    public RYBroomStick getAvailableBroomStick()
    {
        RYBroomStick mPiece = null;
        if (m_BroomSticksList != null)
        {
            for (int i = 0; i < m_BroomSticksList.Count; i++)
            {
                if (m_BroomSticksList[i].isAvailable())
                {
                    mPiece = m_BroomSticksList[i];
                    break;
                }
            }
        }
        else
        {
            m_BroomSticksList = new List<RYBroomStick>();
            RYBroomStick piece = Instantiate(p_BroomStickPrefab);
            m_BroomSticksList.Add(piece);
            mPiece = piece;
        }

        if (mPiece == null)
        {
            RYBroomStick piece = Instantiate(p_BroomStickPrefab);
            m_BroomSticksList.Add(piece);
            mPiece = piece;
        }
        mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return mPiece;
    }
    /// <summary>
    /// poolAllPieces calls this once during warm-up. When the list already holds an available
    /// entry, that entry is reused rather than a new one cloned.
    /// </summary>
    public RYSubBoosterObjects getAvailableBoosterFallObject()
    {
        RYSubBoosterObjects mPiece = null;
        if (m_subBoosterObjectList != null)
        {
            for (int i = 0; i < m_subBoosterObjectList.Count; i++)
            {
                if (m_subBoosterObjectList[i].isAvailable())
                {
                    mPiece = m_subBoosterObjectList[i];
                    break;
                }
            }
        }
        else
        {
            m_subBoosterObjectList = new List<RYSubBoosterObjects>();
            RYSubBoosterObjects piece = Instantiate(m_subBoosterPrefab);
            m_subBoosterObjectList.Add(piece);
            mPiece = piece;
        }

        if (mPiece == null)
        {
            RYSubBoosterObjects piece = Instantiate(m_subBoosterPrefab);
            m_subBoosterObjectList.Add(piece);
            mPiece = piece;
        }
        mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return mPiece;
    }
    /// <summary>
    /// poolAllPieces adds five splashes directly, so up to five entries exist before the first
    /// request. Only a request arriving while every entry is unavailable clones another.
    /// </summary>
    public RYSplashesNew getAvailableSplashesNewPiece()
    {
        RYSplashesNew mPiece = null;
        if (m_SplashesNewList != null)
        {
            for (int i = 0; i < m_SplashesNewList.Count; i++)
            {
                if (m_SplashesNewList[i].isAvailable())
                {
                    mPiece = m_SplashesNewList[i];
                    break;
                }
            }
        }
        else
        {
            m_SplashesNewList = new List<RYSplashesNew>();
            RYSplashesNew piece = Instantiate(m_splashNewPrefab);
            m_SplashesNewList.Add(piece);
            mPiece = piece;
        }

        if (mPiece == null)
        {
            RYSplashesNew piece = Instantiate(m_splashNewPrefab);
            m_SplashesNewList.Add(piece);
            mPiece = piece;
        }
        mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return mPiece;
    }
    /// <summary>
    /// Booster particles are not warmed, and clearPool resets the list. The scan order means the
    /// earliest-created free particle is always the one taken.
    /// </summary>
    public RYBoosterParticle getAvailableBoosterParticleEffect()
    {
        RYBoosterParticle mPiece = null;
        if (m_boosterParticleList != null)
        {
            for (int i = 0; i < m_boosterParticleList.Count; i++)
            {
                if (m_boosterParticleList[i].isAvailable())
                {
                    mPiece = m_boosterParticleList[i];
                    break;
                }
            }
        }
        else
        {
            m_boosterParticleList = new List<RYBoosterParticle>();
            RYBoosterParticle piece = Instantiate(m_boosterParticlePrefab);
            m_boosterParticleList.Add(piece);
            mPiece = piece;
        }

        if (mPiece == null)
        {
            RYBoosterParticle piece = Instantiate(m_boosterParticlePrefab);
            m_boosterParticleList.Add(piece);
            mPiece = piece;
        }
        mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return mPiece;
    }
    /// <summary>
    /// Like the ingredient getter, this reskins for the given cell on every return, before
    /// parenting. poolAllPieces pre-fills up to ten entries when the cut prefab is set.
    /// </summary>
    public RYIngredientCutPieces getAvailableIngredientCutPieces(RYCell cell)
    {
        RYIngredientCutPieces mPiece = null;
        if (m_ingredientCutPiecesList != null)
        {
            for (int i = 0; i < m_ingredientCutPiecesList.Count; i++)
            {
                if (m_ingredientCutPiecesList[i].isAvailable())
                {
                    mPiece = m_ingredientCutPiecesList[i];
                    break;
                }
            }
        }
        else
        {
            m_ingredientCutPiecesList = new List<RYIngredientCutPieces>();
            RYIngredientCutPieces ingridientPiece = Instantiate(m_cutIngredientPiecePrefab);
            m_ingredientCutPiecesList.Add(ingridientPiece);
            mPiece = ingridientPiece;
        }

        if (mPiece == null)
        {
            RYIngredientCutPieces piece = Instantiate(m_cutIngredientPiecePrefab);
            m_ingredientCutPiecesList.Add(piece);
            mPiece = piece;
        }
        mPiece.changeSkin(cell);
        mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return mPiece;
    }

    /// <summary>
    /// HUD effects are parented under the grid like every pooled object here, and the list is reset
    /// by clearPool.
    /// </summary>
    public RYHudEffect getAvailableHudEffect()
    {
        RYHudEffect mPiece = null;
        if (m_hudEffectList != null)
        {
            for (int i = 0; i < m_hudEffectList.Count; i++)
            {
                if (m_hudEffectList[i].isAvailable())
                {
                    mPiece = m_hudEffectList[i];
                    break;
                }
            }
        }
        else
        {
            m_hudEffectList = new List<RYHudEffect>();
            RYHudEffect piece = Instantiate(m_hudEffectPrefab);
            m_hudEffectList.Add(piece);
            mPiece = piece;
        }

        if (mPiece == null)
        {
            RYHudEffect piece = Instantiate(m_hudEffectPrefab);
            m_hudEffectList.Add(piece);
            mPiece = piece;
        }
        mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return mPiece;
    }
    /// <summary>
    /// Ice cube effects are one of the pools clearPool leaves alone, so their count never shrinks
    /// for the life of this component.
    /// </summary>
    public RYIceCubeEffect getAvailableIceCubeEffect()
    {
        RYIceCubeEffect mPiece = null;
        if (m_iceCubeEffectList != null)
        {
            for (int i = 0; i < m_iceCubeEffectList.Count; i++)
            {
                if (m_iceCubeEffectList[i].isAvailable())
                {
                    mPiece = m_iceCubeEffectList[i];
                    break;
                }
            }
        }
        else
        {
            m_iceCubeEffectList = new List<RYIceCubeEffect>();
            RYIceCubeEffect piece = Instantiate(m_iceCubeEffectPrefab);
            m_iceCubeEffectList.Add(piece);
            mPiece = piece;
        }

        if (mPiece == null)
        {
            RYIceCubeEffect piece = Instantiate(m_iceCubeEffectPrefab);
            m_iceCubeEffectList.Add(piece);
            mPiece = piece;
        }
        mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return mPiece;
    }
    /// <summary>
    /// Dot connections are created on demand. A request made while all n connections are
    /// unavailable adds connection n+1.
    /// </summary>
    public RYConnection getAvailableDotConnection()
    {
        RYConnection mPiece = null;
        if (m_dotConnectionList != null)
        {
            for (int i = 0; i < m_dotConnectionList.Count; i++)
            {
                if (m_dotConnectionList[i].isAvailable())
                {
                    mPiece = m_dotConnectionList[i];
                    break;
                }
            }
        }
        else
        {
            m_dotConnectionList = new List<RYConnection>();
            RYConnection piece = Instantiate(m_dotConnectionPrefab);
            m_dotConnectionList.Add(piece);
            mPiece = piece;
        }

        if (mPiece == null)
        {
            RYConnection piece = Instantiate(m_dotConnectionPrefab);
            m_dotConnectionList.Add(piece);
            mPiece = piece;
        }
        mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return mPiece;
    }
    /// <summary>
    /// Charcoal pieces, like the ingredient seeds below, survive clearPool and are never
    /// pre-created.
    /// </summary>
    public RYCharcoalPiece getAvailableCharcoalPiece()
    {
        RYCharcoalPiece mPiece = null;
        if (m_charcoalList != null)
        {
            for (int i = 0; i < m_charcoalList.Count; i++)
            {
                if (m_charcoalList[i].isAvailable())
                {
                    mPiece = m_charcoalList[i];
                    break;
                }
            }
        }
        else
        {
            m_charcoalList = new List<RYCharcoalPiece>();
            RYCharcoalPiece piece = Instantiate(m_charcoalPrefab);
            m_charcoalList.Add(piece);
            mPiece = piece;
        }

        if (mPiece == null)
        {
            RYCharcoalPiece piece = Instantiate(m_charcoalPrefab);
            m_charcoalList.Add(piece);
            mPiece = piece;
        }
        mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return mPiece;
    }
    /// <summary>
    /// This getter does no per-cell setup, unlike the ingredient and cut-piece getters; it only
    /// picks or clones and reparents.
    /// </summary>
    public RYIngredientSeed getAvailableIngredientSeed()
    {
        RYIngredientSeed mPiece = null;
        if (m_ingredientSeedList != null)
        {
            for (int i = 0; i < m_ingredientSeedList.Count; i++)
            {
                if (m_ingredientSeedList[i].isAvailable())
                {
                    mPiece = m_ingredientSeedList[i];
                    break;
                }
            }
        }
        else
        {
            m_ingredientSeedList = new List<RYIngredientSeed>();
            RYIngredientSeed piece = Instantiate(m_ingredientSeedPrefab);
            m_ingredientSeedList.Add(piece);
            mPiece = piece;
        }

        if (mPiece == null)
        {
            RYIngredientSeed piece = Instantiate(m_ingredientSeedPrefab);
            m_ingredientSeedList.Add(piece);
            mPiece = piece;
        }
        mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return mPiece;
    }

    /// <summary>
    /// Dust effects are created lazily and reset by clearPool.
    /// </summary>
    public RYDustEffect getAvailableDustEffect()
    {
        RYDustEffect mPiece = null;
        if (m_DustEffectList != null)
        {
            for (int i = 0; i < m_DustEffectList.Count; i++)
            {
                if (m_DustEffectList[i].isAvailable())
                {
                    mPiece = m_DustEffectList[i];
                    break;
                }
            }
        }
        else
        {
            m_DustEffectList = new List<RYDustEffect>();
            RYDustEffect piece = Instantiate(m_dustEffectPrefab);
            m_DustEffectList.Add(piece);
            mPiece = piece;
        }

        if (mPiece == null)
        {
            RYDustEffect piece = Instantiate(m_dustEffectPrefab);
            m_DustEffectList.Add(piece);
            mPiece = piece;
        }
        mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return mPiece;
    }

    /// <summary>
    /// Fire blasts are cloned from mFireBlastPrefab into m_blastPiecesList. The list is reset by
    /// clearPool and not warmed.
    /// </summary>
    public RYFireBlast getAvailableBlastPiece()
    {
        RYFireBlast mPiece = null;
        if (m_blastPiecesList != null)
        {
            for (int i = 0; i < m_blastPiecesList.Count; i++)
            {
                if (m_blastPiecesList[i].isAvailable())
                {
                    mPiece = m_blastPiecesList[i];
                    break;
                }
            }
        }
        else
        {
            m_blastPiecesList = new List<RYFireBlast>();
            RYFireBlast piece = Instantiate(mFireBlastPrefab);
            m_blastPiecesList.Add(piece);
            mPiece = piece;
        }

        if (mPiece == null)
        {
            RYFireBlast piece = Instantiate(mFireBlastPrefab);
            m_blastPiecesList.Add(piece);
            mPiece = piece;
        }
        mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return mPiece;
    }

    /// <summary>
    /// poolAllPieces seeds one entry directly. Further pieces are cloned only when every existing
    /// one reports unavailable.
    /// </summary>
    public RY3MovesPiece getAvailable3MovesBoosterPiece()
    {
        RY3MovesPiece mPiece = null;
        if (m_3MovesPiecesList != null)
        {
            for (int i = 0; i < m_3MovesPiecesList.Count; i++)
            {
                if (m_3MovesPiecesList[i].isAvailable())
                {
                    mPiece = m_3MovesPiecesList[i];
                    break;
                }
            }
        }
        else
        {
            m_3MovesPiecesList = new List<RY3MovesPiece>();
            RY3MovesPiece piece = Instantiate(m_3MovesPiecesPrefab);
            m_3MovesPiecesList.Add(piece);
            mPiece = piece;
        }

        if (mPiece == null)
        {
            RY3MovesPiece piece = Instantiate(m_3MovesPiecesPrefab);
            m_3MovesPiecesList.Add(piece);
            mPiece = piece;
        }
        mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return mPiece;
    }
    /// <summary>
    /// poolAllPieces calls this once, so after warm-up the list holds at least one blocker.
    /// </summary>
    public RYBlockerPieces getAvailableBlockerPiece()
    {
        RYBlockerPieces mPiece = null;
        if (m_blockerPiecesList != null)
        {
            for (int i = 0; i < m_blockerPiecesList.Count; i++)
            {
                if (m_blockerPiecesList[i].isAvailable())
                {
                    mPiece = m_blockerPiecesList[i];
                    break;
                }
            }
        }
        else
        {
            m_blockerPiecesList = new List<RYBlockerPieces>();
            RYBlockerPieces piece = Instantiate(m_blockerPaticlePrefab);
            m_blockerPiecesList.Add(piece);
            mPiece = piece;
        }

        if (mPiece == null)
        {
            RYBlockerPieces piece = Instantiate(m_blockerPaticlePrefab);
            m_blockerPiecesList.Add(piece);
            mPiece = piece;
        }

        mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

        return mPiece;
    }

    /// <summary>
    /// Differs from the other getters: it clones only when the list is null. With a non-null list
    /// and no free entry, including an empty list, it returns null and skips parenting, so callers
    /// must check the result.
    /// </summary>
    public RYTextEffect getAvailableTextEffect()
    {
        RYTextEffect mPiece = null;
        if (m_textEffectList != null)
        {
            for (int i = 0; i < m_textEffectList.Count; i++)
            {
                if (m_textEffectList[i].isAvailable())
                {
                    mPiece = m_textEffectList[i];
                    break;
                }
            }
        }
        else
        {
            m_textEffectList = new List<RYTextEffect>();
            RYTextEffect Phoneme = Instantiate(m_EffectTextPrefab);
            m_textEffectList.Add(Phoneme);
            mPiece = Phoneme;
        }

        if (mPiece != null)
        {
            mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        }
        return mPiece;
    }

    /// <summary>
    /// Flash effects are created lazily and reset by clearPool.
    /// </summary>
    public RYFlashEffectPiece getAvailableFlashEffectPiece()
    {
        RYFlashEffectPiece mPiece = null;
        if (m_FlashPiecesList != null)
        {
            for (int i = 0; i < m_FlashPiecesList.Count; i++)
            {
                if (m_FlashPiecesList[i].isAvailable())
                {
                    mPiece = m_FlashPiecesList[i];
                    break;
                }
            }
        }
        else
        {
            m_FlashPiecesList = new List<RYFlashEffectPiece>();
            RYFlashEffectPiece piece = Instantiate(m_FlashEffectPrefab);
            m_FlashPiecesList.Add(piece);
            mPiece = piece;
        }

        if (mPiece == null)
        {
            RYFlashEffectPiece piece = Instantiate(m_FlashEffectPrefab);
            m_FlashPiecesList.Add(piece);
            mPiece = piece;
        }
        mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return mPiece;
    }
    /// <summary>
    /// Spatulas follow the same first-free-or-clone rule and are reset by clearPool.
    /// </summary>
    public RYSpatula getAvailableSpatula()
    {
        RYSpatula mPiece = null;
        if (m_spatulaList != null)
        {
            for (int i = 0; i < m_spatulaList.Count; i++)
            {
                if (m_spatulaList[i].isAvailable())
                {
                    mPiece = m_spatulaList[i];
                    break;
                }
            }
        }
        else
        {
            m_spatulaList = new List<RYSpatula>();
            RYSpatula piece = Instantiate(p_SpatulaPrefab);
            m_spatulaList.Add(piece);
            mPiece = piece;
        }

        if (mPiece == null)
        {
            RYSpatula piece = Instantiate(p_SpatulaPrefab);
            m_spatulaList.Add(piece);
            mPiece = piece;
        }
        mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return mPiece;
    }
    /// <summary>
    /// Magic wands: same rule and reset behaviour as the broom stick and spatula pools.
    /// </summary>
    public RYMagicWand getAvailableMagicWand()
    {
        RYMagicWand mPiece = null;
        if (m_MagicWandList != null)
        {
            for (int i = 0; i < m_MagicWandList.Count; i++)
            {
                if (m_MagicWandList[i].isAvailable())
                {
                    mPiece = m_MagicWandList[i];
                    break;
                }
            }
        }
        else
        {
            m_MagicWandList = new List<RYMagicWand>();
            RYMagicWand piece = Instantiate(p_MagicWandPrefab);
            m_MagicWandList.Add(piece);
            mPiece = piece;
        }

        if (mPiece == null)
        {
            RYMagicWand piece = Instantiate(p_MagicWandPrefab);
            m_MagicWandList.Add(piece);
            mPiece = piece;
        }
        mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return mPiece;
    }

	/// <summary>
	/// No pooling: every call clones m_RewardPiecePrefab and parents it to the grid. The clone is
	/// not recorded in m_rewardsPiecesList or anywhere else here.
	/// </summary>
	public RYLevelCompleteReward getAvailableRewardPiece()
	{
		RYLevelCompleteReward mPiece = null;
        mPiece = Instantiate(m_RewardPiecePrefab);
        mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return mPiece;
	}

    /// <summary>
    /// Pool for the multiple-ingredient converter effect, cloned from
    /// m_MultipleBoosterConverterEffectPrefab. It is reset by clearPool and not warmed.
    /// </summary>
    public RYMultipleIngredientBoosterEffect getAvailableMultipleIngredientConverterEffectPiece()
    {
        RYMultipleIngredientBoosterEffect mPiece = null;
        if (m_MultipleIngredientConverterBoosterEffectList != null)
        {
            for (int i = 0; i < m_MultipleIngredientConverterBoosterEffectList.Count; i++)
            {
                if (m_MultipleIngredientConverterBoosterEffectList[i].isAvailable())
                {
                    mPiece = m_MultipleIngredientConverterBoosterEffectList[i];
                    break;
                }
            }
        }
        else
        {
            m_MultipleIngredientConverterBoosterEffectList = new List<RYMultipleIngredientBoosterEffect>();
            RYMultipleIngredientBoosterEffect piece = Instantiate(m_MultipleBoosterConverterEffectPrefab);
            m_MultipleIngredientConverterBoosterEffectList.Add(piece);
            mPiece = piece;
        }

        if (mPiece == null)
        {
            RYMultipleIngredientBoosterEffect piece = Instantiate(m_MultipleBoosterConverterEffectPrefab);
            m_MultipleIngredientConverterBoosterEffectList.Add(piece);
            mPiece = piece;
        }
        mPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        return mPiece;
    }


}
