/*
 * Button handler that switches the grid into popper-selection mode.
 */
using Almevia;
using UnityEngine;

public class RYPopperButton : MonoBehaviour
{
  public void onPopperButtonClick()
  {
    RYGameSceneManager.SharedInstance().mGridManager.GRID_PLAY_STATE = GridGamePlayState.ePopperSelected;
  }
}
