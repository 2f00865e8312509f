/*
 * Flies a cut ingredient piece from its cell to the recipe area along a three-point Catmull-Rom
 * path. Meanwhile it plays the flying Spine animation and pulses the scale up and then down.
 * startAnimation loads the ingredient's flying skeleton, builds m_path and calls startMoving. When
 * the 0.5 s path ends, pieceAnimComp frees the piece, raises the fall-completed event and, for the
 * last piece, sets the current recipe idle.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using DG.Tweening;

public class RYIngredientCutPieces : RYSpineAnimationModel
{
    [SerializeField]
    Renderer mRenderer;

    [SerializeField]
    SkeletonDataAsset mCutPieceAsset;

    protected bool isInUse;
    /// <summary>
    /// The length of the whole flight. The scale pulse is split from it as 10% growing and 90%
    /// shrinking.
    /// </summary>
    float m_totalTime = 0.5f;

    /// <summary>
    /// Set only by the IngredientsType overload. It makes pieceAnimComp play the recipe idle once,
    /// then it is reset.
    /// </summary>
    protected bool isLastCell = false;

    Vector3[] m_path;

    public cellSpinAnimationModel m_cellSpinModel;

    void OnEnable()
    {
        try
        {
            AnimationModel = m_cellSpinModel.getSkeletonAsset();
        }
        catch
        {

        }
    }

    void pieceAnimComp() 
    {
        isInUse = false;
        GameEventManager.Instance.onEventPieceFallCompleted();
        this.gameObject.SetActive(false);
        // Restores the default sorting order so the next use starts from the same value.
        mRenderer.sortingOrder = 22;

        if (isLastCell)
        {
            if (RYGameSceneManager.SharedInstance().mRecipeController != null)
            {
                RYGameSceneManager.SharedInstance().mRecipeController.PlayIdleOnCurrentRecipe();
            }

            isLastCell = false;
        }
    }

    void startMoving()
    {
        transform.DOPath(m_path, m_totalTime, PathType.CatmullRom, PathMode.Full3D, 10).OnComplete(pieceAnimComp);
    }

    void movePiece(float percentage)
    {
        gameObject.transform.position = iTween.PointOnPath(m_path, percentage);
    }

    public virtual void startAnimation(Vector3 srcPos, Almevia.IngredientsType inCellIndex, Vector3 dest, bool isLast=false)
    {

        // Star ingredients do not fly: the piece is released straight away and its completion work
        // runs.
        if (inCellIndex == Almevia.IngredientsType.eStar)
        {
            pieceAnimComp();
        }
        else
        {
            m_path = new Vector3[3];

            SkeletonDataAsset asset = RYCellDisplayManager.SharedInstance().getSkeletonDataForFlying(inCellIndex, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
            isLastCell = isLast;
            if (m_cellSpinModel.getSkeletonAsset() != asset)
            {
                m_cellSpinModel.setSkeletonAsset(asset);
            }

            transform.gameObject.SetActive(true);
            isInUse = true;

            gameObject.transform.position = srcPos;

            Vector3 rp = RYGameSceneManager.SharedInstance().mRecipeController.GetPositionOfCurrentRecipe();
            Vector3 destPos = dest;

            // A destination equal to the current recipe's position is moved to x = 0 and raised
            // 0.8. Any other target is raised 2.
            if (rp == dest)
            {
                destPos.x = 0;
                destPos.y = destPos.y + 0.8f;
            }
            else
            {
                destPos.y = destPos.y + 2;
            }

            m_path[0] = srcPos;
            // The middle control point sits halfway between the source x and 0, at the destination
            // height. For example, src (3,-2,0) and dest (-1,4,0), not the recipe, give destPos
            // (-1,6,0) and mid (1.5,6,0).
            Vector3 mid = new Vector3(m_path[0].x / 2, destPos.y, m_path[0].z);
            m_path[1] = mid;
            m_path[2] = destPos;


            string animationName = RYCellDisplayManager.SharedInstance().getIngridientFlyingAnimationName(inCellIndex);
            PlayAnimation(animationName,null,true,0.5f);
            
            // 0.1 × 0.5 = 0.05 s to grow from 0.2 to 0.6, then 0.45 s to shrink back to 0.2. The
            // second tween is delayed so the two run one after the other.
            float time1 = 0.1f * m_totalTime;
            float time2 = m_totalTime - time1;

            iTween.Stop(this.gameObject);
            transform.localScale = new Vector3(0.2f, 0.2f, 1.0f);

            transform.DOScale(new Vector3(0.6f, 0.6f, 0.8f), time1);
            transform.DOScale(new Vector3(0.2f, 0.2f, 0.2f), time2).SetDelay(time1);

            startMoving();
        }
    }

    public virtual void startAnimation(Vector3 srcPos, RYCell inCell,Vector3 dest, bool isGroceryBagCollection=false)
    {

        if (inCell.CELL_INDEX == Almevia.IngredientsType.eStar)
        {
            pieceAnimComp();
        }
        else if (inCell.CELL_INDEX == Almevia.IngredientsType.eNone || inCell.CELL_TYPE == Almevia.CellTypes.eNone)
        {

        }
        else
        {
            m_path = new Vector3[3];

            SkeletonDataAsset asset = RYCellDisplayManager.SharedInstance().getSkeletonDataForFlying(inCell.CELL_INDEX, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
            if (m_cellSpinModel.getSkeletonAsset() != asset)
            {
                m_cellSpinModel.setSkeletonAsset(asset);
            }

            transform.gameObject.SetActive(true);
            isInUse = true;

            gameObject.transform.position = srcPos;

            Vector3 rp = RYGameSceneManager.SharedInstance().mRecipeController.GetPositionOfCurrentRecipe();
            Vector3 destPos = dest;

            // Unlike the other overload, the recipe target is not raised here. The arc height
            // comes only from mid.y = destPos.y + 1.
            if (rp == dest)
                destPos.x = 0;

            // Flattening z keeps the Full3D path on one plane.
            srcPos.z = 0;
            destPos.z = 0;
            m_path[0] = srcPos;
            Vector3 mid = new Vector3(m_path[0].x / 2, destPos.y +1, m_path[0].z);
            m_path[2] = destPos;

            // For grocery bags the apex is placed over the true midpoint, 1 unit above the higher
            // end. For example, src (2,0) and dest (-2,3) give mid (0,4).
            if(isGroceryBagCollection)
            {
                mid.x = (m_path[0].x + destPos.x) / 2;
                mid.y = m_path[0].y > destPos.y ? m_path[0].y : destPos.y;
                mid.y = mid.y + 1.0f;
            }

            m_path[1] = mid;


            string animationName = RYCellDisplayManager.SharedInstance().getIngridientFlyingAnimationName(inCell);
            PlayAnimation(animationName, null, true, 0.5f);

            float time1 = 0.1f * m_totalTime;
            float time2 = m_totalTime - time1;
            iTween.Stop(this.gameObject);
            transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
            transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), time1);
            transform.DOScale(new Vector3(0.2f, 0.2f, 0.2f), time2).SetDelay(time1);

            startMoving();
        }

    }

    public void changeSkin(RYCell cell)
    {
        ChangeSkin(RYCellDisplayManager.SharedInstance().getSkinName(cell));
    }

    public bool isAvailable()
    {
        return !isInUse;
    }


}
