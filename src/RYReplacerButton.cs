/*
 * Button handler that switches the grid into replacer-selection mode.
 */
using Almevia;
using UnityEngine;

public class RYReplacerButton : MonoBehaviour
{
  public void onReplacerButtonClick()
  {
    RYGameSceneManager.SharedInstance().mGridManager.GRID_PLAY_STATE = GridGamePlayState.eReplacerSelected;
  }
}
