/*
 * Builds and tracks the ice covers and hidden objects laid over a grid of cells, then reports
 * which hidden objects have been fully uncovered. createHiddenObjectIceCoverLayout runs first. It
 * walks the detail grid row by row and places one ice cover per playable cell. For cells that
 * carry a hidden object, it spawns that object once per COUNT_ID, sizing, turning and offsetting
 * it by type through getLocalScale, getLocalRotation and getFinalPosition. During play,
 * clearedIceAt marks cells as cleared. getHiddenObjectToCollect then compares the ice covers'
 * COUNT_ID values with their COLLECTED flags to find objects whose covering ice is all gone.
 */
using System.Collections.Generic;
using UnityEngine;
using Almevia;
using System.Linq;

public class RYGridHiddenObjectManager : MonoBehaviour 
{
    #region  Fields
    [SerializeField] private GameObject pIcePrefab;
	[SerializeField] private GameObject pHiddenObjectPrefab;

    /// <summary>
    /// Ice covers indexed [row, column]. A slot stays null where the cell is eInvalid or where the
    /// level has no hidden-object goal, and clearedIceAt and getHiddenObjectToCollect skip those
    /// slots.
    /// </summary>
    RYIceCover[,] mIceCoverLayout;

    /// <summary>
    /// Spawned hidden objects, null until the first one is created. createHiddenObject checks their
    /// COUNT_ID values so the same object is not spawned twice.
    /// </summary>
    List<RYHiddenObject> mHiddenObjects;

    /// <summary>
    /// Row and column counts from the last layout call, used to bound the scan in
    /// getHiddenObjectToCollect.
    /// </summary>
    int mTotalRows;
    int mTotalColumns;
    #endregion

    /// <summary>
    /// Spawns the object described by deta unless one with the same COUNT_ID already exists. An
    /// object listed in several cells therefore appears once, at the first of those cells that the
    /// row-by-row layout loop reaches.
    /// </summary>
    void createHiddenObject(RYHiddenObjectDetail deta, Vector3 initialPosition, float baseHeight)
    {
        bool alreadyCreated = false;

        if (mHiddenObjects != null)
        {
            for (int i = 0; i < mHiddenObjects.Count; i++)
            {
                if (mHiddenObjects[i].COUNT_ID == deta.COUNT)
                {
                    alreadyCreated = true;
                    break;
                }
            }
        }

        if (!alreadyCreated)
        {
            HiddenObjectTypes type = deta.ID;

            // The width argument is baseHeight * 1.1098901f and the height is baseHeight. The
            // rotation taken from the ice prefab is replaced a few lines below.
            GameObject hiddenObj = Instantiate(pHiddenObjectPrefab, getFinalPosition(deta.ID, initialPosition, baseHeight*1.1098901f, baseHeight), pIcePrefab.transform.rotation) as GameObject;
            hiddenObj.transform.localScale = getLocalScale(type,baseHeight); 

            // Only the z angle comes from getLocalRotation, so the object turns in the grid plane.
            hiddenObj.transform.localRotation = Quaternion.Euler(getLocalRotation(type));

            hiddenObj.GetComponent<RYHiddenObject>().initialize(deta);

            if (mHiddenObjects == null)
                mHiddenObjects = new List<RYHiddenObject>();

            mHiddenObjects.Add(hiddenObj.GetComponent<RYHiddenObject>());

            // Parented after placement; SetParent with one argument keeps the world position
            // computed above.
            hiddenObj.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
        }
    }

    /// <summary>
    /// Starts from 0.2 of a cell in x and y, reduces y to two thirds of that, then stretches x and
    /// y by type. With baseHeight 1, x = 1.1098901 * 0.2 = 0.22197802, y = 0.22197802 / 1.5 =
    /// 0.14798535 and z = 0.2. eTwoOne then doubles y to 0.2959707, and unlisted types keep the
    /// base values.
    /// </summary>
    Vector3 getLocalScale(HiddenObjectTypes type, float baseHeight)
    {
        Vector3 localScale = Vector3.one;
        localScale = new Vector3(baseHeight * 1.1098901f / 1f, baseHeight * 1.1098901f / 1f, 1);
        localScale =  0.2f*localScale;//change to have item graphics appear smaller
        localScale.y = localScale.y / 1.5f;
        switch(type)
        {
            case HiddenObjectTypes.eOneTwo:
                localScale.y = 1.5f*localScale.y;//change to have tree appear like original trees
                break;
            case HiddenObjectTypes.eTwoOne:
                localScale.y = 2f*localScale.y; //change to have cactui appear like original cactus
                break;
            case HiddenObjectTypes.eTwoThree:
                localScale.y = (2.6f)*localScale.y;//change to have cactui appear like original  mushroom
                localScale.x = 2f*localScale.x;
                break;
            case HiddenObjectTypes.eThreeTwo:
                localScale.y = (2.8f)*localScale.y;//change to have cactui appear like original  mushroom
                localScale.x = 2f*localScale.x;
                break;
            case HiddenObjectTypes.eFourThree:
                localScale.y = 4f*localScale.y;
                localScale.x = 3f*localScale.x;//change to have cactui appear like original horse
                break;
            case HiddenObjectTypes.eThreeFour:
                localScale.y = (3.5f)*localScale.y;
                localScale.x = 3f*localScale.x;//change to have cactui appear like original horse
                break;
            case HiddenObjectTypes.eFiveFour:
                localScale.y =  5f*localScale.y;
                localScale.x = 4f*localScale.x;
                break;
            case HiddenObjectTypes.eFourFive:
                localScale.y = (4.5f)*localScale.y;
                localScale.x = 4f*localScale.x;
                break;
        }
        return localScale;
    }

    /// <summary>
    /// Sets z to 90 for eTwoOne, eThreeTwo, eFourThree and eFiveFour and leaves it at 0 for every
    /// other type, giving those four a quarter turn.
    /// </summary>
    Vector3 getLocalRotation(HiddenObjectTypes type)
    {
        Vector3 localRot = Vector3.zero;
        switch(type)
        {
            case HiddenObjectTypes.eOneTwo://rot tree
                localRot.z = 0;
                break;
            case HiddenObjectTypes.eTwoOne://rot cactus
                localRot.z = 90;
                break;
            case HiddenObjectTypes.eTwoThree://rot mushroom
                localRot.z = 0;
                break;
            case HiddenObjectTypes.eThreeTwo://rot mushroom
                localRot.z = 90;
                break;
            case HiddenObjectTypes.eThreeFour:
                localRot.z = 0;
                break;
            case HiddenObjectTypes.eFourThree:
                localRot.z= 90;//rot horse
                break;
            case HiddenObjectTypes.eFiveFour:
                localRot.z= 90;//rot deer
                break;
            case HiddenObjectTypes.eFourFive:
                localRot.z= 0;//rot deer
                break;
        }
        return localRot;
    }

    // Layout of objects use order from left-to-right and top-to-bottom
    Vector3 getFinalPosition(HiddenObjectTypes type, Vector3 intialPos, float width, float height)
    {
        Vector3 finalPos = intialPos;
        // Shifts the first cell's position by half or whole multiples of the cell size: x grows to
        // the right, and y falls because rows are placed at decreasing y. With width 1.1098901 and
        // height 1 (baseHeight 1), eFourThree moves by (+1.66483515, -1) and eOneTwo by (0, -0.5).
        // Unlisted types stay at the cell position.
        switch(type)
        {
            case HiddenObjectTypes.eOneTwo://1-2
                finalPos.y = finalPos.y - height/2f;
                break;
            case HiddenObjectTypes.eTwoOne://2-1
                finalPos.x = finalPos.x  + width/2f;
                break;
            case HiddenObjectTypes.eTwoThree://2-3
                finalPos.x = finalPos.x + width/2f;
                finalPos.y = finalPos.y -height;
                break;
            case HiddenObjectTypes.eThreeTwo://3-2
                finalPos.x = finalPos.x + width;
                finalPos.y = finalPos.y -height/2f;
                break;
            case HiddenObjectTypes.eFourThree://4-3
                finalPos.x = finalPos.x + 1.5f*width;
                finalPos.y = finalPos.y - height;
                break;
            case HiddenObjectTypes.eThreeFour://3-4
                finalPos.x = finalPos.x + width;
                finalPos.y = finalPos.y -1.5f*height;
                break;
            case HiddenObjectTypes.eFiveFour://5-4
                finalPos.x = finalPos.x + 2.0f*width;
                finalPos.y = finalPos.y -1.5f*height;
                break;
            case HiddenObjectTypes.eFourFive://4-5
                finalPos.x = finalPos.x + 1.5f*width;
                finalPos.y = finalPos.y -2.0f*height;
                break;
        }
        return finalPos;
    }

    /// <summary>
    /// Rebuilds both layouts for a new grid, with startx and starty as the top-left cell position.
    /// Column j sits at startx + baseHeight * 1.11098901 * j and row i at starty - baseHeight * i.
    /// With baseHeight 1, cell (2,3) lands at (startx + 3.33296703, starty - 2). cells and
    /// cellLayout must be at least rowCount by columnCount.
    /// </summary>
    public void createHiddenObjectIceCoverLayout(RYCell[,] cells, RYHiddenObjectDetail[,] cellLayout, int rowCount, int columnCount, float startx, float starty, float baseHeight)
    {
        mTotalRows = rowCount;
        mTotalColumns = columnCount;

        // Clearing the list restarts the COUNT_ID duplicate check for this layout.
        mHiddenObjects = null;

        mIceCoverLayout = new RYIceCover[rowCount, columnCount];

        bool isGoalExist = false;

        // Ice and hidden objects are laid out only when the player's goals include an
        // eHiddenObject goal. Otherwise cellLayout is dropped, and every slot below ends up null.
        for (int i = 0; i < RYGamePlayer.SharedInstance().GOAL_DETAILS.Count; i++)
        {
            GoalDetail det = RYGamePlayer.SharedInstance().GOAL_DETAILS[i];
            if (det.GOAL_TYPE == GoalType.eHiddenObject)
            {
                isGoalExist = true;
                break;
            }
        }

        if (!isGoalExist)
            cellLayout = null;

        for (int i = 0; i < rowCount; i++)
        {
            for (int j = 0; j < columnCount; j++)
            {
                if (cellLayout != null)
                {
                    RYHiddenObjectDetail det = cellLayout[i,j];
                    if (det != null)
                    {
                        if (det.ID != HiddenObjectTypes.eNone)
                        {
                            //Within Bounds
                            Vector3 position = new Vector3(startx + (baseHeight + baseHeight * 0.11098901f) * j, starty - baseHeight * 1 * i);
                            // Every cell that names a hidden object gets a spawn attempt, and only
                            // the first per COUNT_ID creates one. Each such cell still gets its
                            // own ice cover initialized with the detail, which is how the ice is
                            // tied back to the object.
                            createHiddenObject(det, position, baseHeight);

                            GameObject iceCover = Instantiate(pIcePrefab, position, pIcePrefab.transform.rotation) as GameObject;
                            // Ice is scaled to the cell width divided by 1.5: with baseHeight 1,
                            // 1.1098901 / 1.5 = 0.73992673 in x and y.
                            iceCover.transform.localScale = new Vector3((baseHeight * 1.1098901f)/1.5f, (baseHeight * 1.1098901f)/1.5f, 1);

                            HiddenObjectTypes type = det.ID;

                            mIceCoverLayout[i, j] = iceCover.GetComponent<RYIceCover>();
                            mIceCoverLayout[i, j].initialize(det);

                            iceCover.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
                        }
                        else
                        {
                            // An eNone detail is treated like an empty cell, getting ice only if
                            // its type is not eInvalid.
                            bool isValidGrid = (cells[i,j].CELL_TYPE != CellTypes.eInvalid);

                            if (isValidGrid)
                            {
                                Vector3 position = new Vector3(startx + (baseHeight + baseHeight * 0.11098901f) * j, starty - baseHeight * 1 * i);
                                GameObject iceCover = Instantiate(pIcePrefab, position, pIcePrefab.transform.rotation) as GameObject;
                                iceCover.transform.localScale = new Vector3((baseHeight * 1.1098901f)/1.5f, (baseHeight * 1.1098901f)/1.5f, 1);

                                mIceCoverLayout[i, j] = iceCover.GetComponent<RYIceCover>();
                                // Plain ice is given a detail of eNone with count -1.
                                mIceCoverLayout[i, j].initialize(new RYHiddenObjectDetail(HiddenObjectTypes.eNone, -1));

                                iceCover.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
                            }
                            else
                            {
                                mIceCoverLayout[i, j] = null;
                            }
                        }
                    }
                    else
                    {
                        bool isValidGrid = (cells[i,j].CELL_TYPE != CellTypes.eInvalid);

                        if (isValidGrid)
                        {
                            Vector3 position = new Vector3(startx + (baseHeight + baseHeight * 0.11098901f) * j, starty - baseHeight * 1 * i);
                            GameObject iceCover = Instantiate(pIcePrefab, position, pIcePrefab.transform.rotation) as GameObject;
                            iceCover.transform.localScale = new Vector3((baseHeight * 1.1098901f)/1.5f, (baseHeight * 1.1098901f)/1.5f, 1);

                            mIceCoverLayout[i, j] = iceCover.GetComponent<RYIceCover>();
                            mIceCoverLayout[i, j].initialize(new RYHiddenObjectDetail(HiddenObjectTypes.eNone, -1));

                            iceCover.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
                        }
                        else
                        {
                            mIceCoverLayout[i, j] = null;
                        }
                    }
                }
                else
                {
                    // With no detail grid, which includes the no-goal case, the slot stays empty.
                    mIceCoverLayout[i, j] = null;
                }
            }
        }
    }

    /// <summary>
    /// Marks the ice at row i, column j as collected and plays its removal animation on the first
    /// call only. It returns true just then; later calls, empty slots and calls before any layout
    /// return false. i and j must lie within the last layout's bounds.
    /// </summary>
    public bool clearedIceAt(int i, int j)
    {
        bool clearedJustNow = false;
        if (mIceCoverLayout != null)
        {
            if (mIceCoverLayout[i, j] != null)
            {
                clearedJustNow = !mIceCoverLayout[i, j].COLLECTED;

                mIceCoverLayout[i, j].COLLECTED = true;

                if (clearedJustNow)
                    mIceCoverLayout[i, j].iceRemoveAnimation();
            }
        }

        return clearedJustNow;
    }

    /// <summary>
    /// Returns the hidden objects not yet marked COLLECTED whose ice is entirely cleared, or null
    /// rather than an empty list when there are none.
    /// </summary>
    public List<RYHiddenObject> getHiddenObjectToCollect()
    {
        List<RYHiddenObject> objects = null;
        
        List<int> collectedList = new List<int>();

        List<int> notCollectedList = new List<int>();

        // Gathers the COUNT_ID of each cleared and each uncleared ice cover, one entry per cell,
        // so an ID repeats when its object spans several cells.
        if (mIceCoverLayout != null)
        {
            for (int i = 0; i < mTotalRows; i++)
            {
                for (int j = 0; j < mTotalColumns; j++)
                {
                    if (mIceCoverLayout[i,j] != null)
                    {
                        if (mIceCoverLayout[i, j].COLLECTED)
                        {
                            collectedList.Add(mIceCoverLayout[i, j].COUNT_ID);
                        }
                        else
                        {
                            notCollectedList.Add(mIceCoverLayout[i, j].COUNT_ID);
                        }
                    }
                }
            }
        }

        List<int> listForCollection = new List<int>();
        
        // An ID qualifies only if no ice with it remains. Suppose the object with COUNT_ID 3
        // covers cells (0,0) and (0,1). After clearing only (0,0), 3 is in both lists and is
        // skipped. After clearing both, collectedList holds 3 twice, and so does this list.
        for (int i = 0; i < collectedList.Count; i++)
        {
            if (!notCollectedList.Contains(collectedList[i]))
                listForCollection.Add(collectedList[i]);
        }

        for (int i = 0; i < listForCollection.Count; i++)
        {
            for (int j = 0; j < mHiddenObjects.Count; j++)
            {
                if (!mHiddenObjects[j].COLLECTED && (mHiddenObjects[j].COUNT_ID == listForCollection[i]))
                {
                    if (objects == null)
                    {
                        objects = new List<RYHiddenObject>();
                    }

                    // Without this check, repeated IDs would add the same object more than once.
                    if (!objects.Contains(mHiddenObjects[j]))
                    {
                        objects.Add(mHiddenObjects[j]);
                    }
                }
            }
        }

        return objects;
    }
}
