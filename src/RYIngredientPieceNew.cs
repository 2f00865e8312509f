/*
 * Moves sliced ingredient pieces from a match to the chef. Each matched cell's piece follows a
 * linear path through every later cell in MATCHED_CELLS and then to the chef, shrinking to zero on
 * the way. A shared counter on the player staggers the start delays. OnReachedChef kills the
 * tweens, resets the sorting order and hides the piece for reuse.
 */
using UnityEngine;
using System.Collections.Generic;
using Almevia;
using Spine.Unity;
using Spine;
using DG.Tweening;

public class RYIngredientPieceNew : RYIngridientPiece
{
    [SerializeField]
    Renderer mRenderer;

    void OnEnable()
    {
        try
        {
            SpineAnimationComponent = GetComponent<SkeletonAnimation>();

            transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
        }
        catch
        {

        }
    }

    string getAnimationName(IngredientsType type)
    {
        // The entry is chosen by the ingredient enum's integer value. For example, value 1 gives
        // "red_sliced_loop" and 0 gives "sliced_loop". Any value of 14 or more is outside the
        // array and throws.
        string[] arr =  { "", "red_", "pink_", "green_", "yellow_", "brown_","star_","item_","broom_","item_"
                        ,"item_"
                        ,"item_"
                        ,"item_"
                        ,"item_"
        };
        string returValue = arr[(int)type];
        returValue = returValue + "sliced_loop";
        return returValue;
    }

    /// <summary>
    /// inCell must be in MATCHED_CELLS: the sorting offset and the path start both come from its
    /// index there.
    /// </summary>
    public override void startAnimation(Vector3 srcPos, RYCell inCell)
    {

        //Sorting this pieces on canvas using mecs Renderer
        mRenderer.sortingOrder = mRenderer.sortingOrder + RYGameSceneManager.SharedInstance().mGridManager.MATCHED_CELLS.IndexOf(inCell);

        //Things to take care when all pieces are animating
        if (RYGameSceneManager.SharedInstance().mGridManager.MATCHED_CELLS[0] == inCell)
        {
            // The first matched cell seeds the counter with the match count. Each call below
            // post-decrements it, so with 3 cells the start delays are 0.3, 0.2 and 0.1 s in the
            // order of the calls.
            RYGamePlayer.SharedInstance().ANIM_MATCH_COUNT = RYGameSceneManager.SharedInstance().mGridManager.MATCHED_CELLS.Count;
        }

        isInUse = true;
        SkeletonDataAsset asset = RYCellDisplayManager.SharedInstance().getSkeletonDataForCell(inCell.CELL_INDEX, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
        transform.gameObject.SetActive(true);

        if (SpineAnimationComponent.skeletonDataAsset != asset)
        {
            AnimationModel = asset;
        }

        m_cellSpinModel.setSkeletonAsset(asset);
        string animationName = getAnimationName(inCell.CELL_INDEX);
        PlayAnimation(animationName, null, true, 0f);
        
        gameObject.transform.position = srcPos;

        Transform chefDestination = RYGameSceneManager.SharedInstance().mChefController.GetPositionOfCurrentChef();

        float totalMoveTime = 0.6f;

        List<RYCell> matchedCells = RYGameSceneManager.SharedInstance().mGridManager.MATCHED_CELLS;

        List<Vector3> pathDestination = new List<Vector3>();

        //Creating path for DoPath movement
        for(int i = matchedCells.IndexOf(inCell); i < matchedCells.Count; i++)
        {
            pathDestination.Add(matchedCells[i].gameObject.transform.position);
        }

        pathDestination.Add(chefDestination.position);

        // The delay of the scale-down reads the shared counter when the move starts, not when it
        // is scheduled. The shrink to zero lasts 1.2 s, twice the move, so a piece may not reach
        // zero before OnReachedChef.
        transform.DOPath(pathDestination.ToArray(), totalMoveTime, PathType.Linear, PathMode.Full3D, 10).SetDelay(RYGamePlayer.SharedInstance().ANIM_MATCH_COUNT-- * 0.1f).SetEase(Ease.OutSine).OnStart(() => 
        { transform.DOScale(Vector3.zero, 2*totalMoveTime).SetDelay(RYGamePlayer.SharedInstance().ANIM_MATCH_COUNT * 0.2f).SetEase(Ease.OutSine); }).OnComplete(OnReachedChef);
    }

    public Vector3 CenterOfVectors(Vector3 inPut1, Vector3 inPut2)
    {
        Vector3 sum = Vector3.zero;

        sum = inPut1 + inPut2;

        return sum / 2;
    }

    Vector3 GetBezierPosition(float t, Transform transformBegin, Transform transformEnd)
    {
        Vector3 p0 = transformBegin.position + new Vector3(0, -2, 0);
        // A cubic Bezier: it starts 2 units below the begin transform, bends along its forward,
        // and ends at the end transform. The last control point is offset by this piece's own
        // forward, because subtracting forward × -1 adds it.
        Vector3 p1 = p0 + transformBegin.forward;
        Vector3 p3 = transformEnd.position;
        Vector3 p2 = p3 - transform.forward * -1;
        return Mathf.Pow((1f - t), 3) * p0 + 3 * Mathf.Pow((1 - t), 2) * t * p1 + 3 * (1 - t) * Mathf.Pow(t, 2) * p2 + Mathf.Pow(t, 3) * p3;
    }

    void OnReachedChef()
    {
        isInUse = false;
        // Passing true completes running tweens, including the shrink, before the piece is hidden.
        transform.DOKill(true);
        mRenderer.sortingOrder = 22;
        this.gameObject.SetActive(false);
    }
}
