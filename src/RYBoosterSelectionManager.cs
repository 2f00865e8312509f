using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// Booster selection class handles the the  animation for the Booster selection cells
  public class RYBoosterSelectionManager : MonoBehaviour
  {
    [SerializeField]
    private RYCircle mCirclePrefab = null;
    private List<RYCircle> mPooledCircles = null;


    /// <summary>
    /// Clears the circles.
    /// </summary>
    public void clearCircles()
    {
      // This only forgets the pool. The next getAvailableCircle starts a new list and instantiates
      // fresh circles.
      mPooledCircles = null;
    }

    /// <summary>
    /// Gets the available circle.
    /// </summary>
    /// <returns>The available circle.</returns>
    public RYCircle getAvailableCircle()
    {
      RYCircle circle = null;
      if (mPooledCircles == null)
      {
        mPooledCircles = new List<RYCircle>();
      }
      else
      {
        // Returns the first circle reporting isAvailable. The pool only grows when none is free.
        for (int i = 0; i < mPooledCircles.Count; i++)
        {
          if (mPooledCircles[i].isAvailable())
          {
            circle = mPooledCircles[i];
            break;
          }
        }
      }

      if (circle == null)
      {
        RYCircle newCircle = Instantiate<RYCircle>(mCirclePrefab);
        mPooledCircles.Add(newCircle);
        circle = newCircle;
      }

      // Every returned circle, reused or new, is reparented to the current grid.
      circle.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
      return circle;
    }

    /// <summary>
    /// Stops all booster selections.
    /// </summary>
    public void StopAllBoosterSelections()
    {
      // There is nothing to stop before the first getAvailableCircle call or after clearCircles.
      if (mPooledCircles != null)
      {
        for (int i = 0; i < mPooledCircles.Count; i++)
        {
          mPooledCircles[i].Stop();
        }
      }
    }
  }
