/*
 * Main menu button handlers close this screen with OnBackButtonClick, then display another
 * interface state. Play and chef upgrade both lead to LevelComplete, and view-all leads to
 * NoState. ClearAllLevelProgress wipes saved data.
 */
using Almevia.UserInterface;
using UnityEngine;
using UnityEngine.UI;

public class RYMainMenuScreen : RYUserInterface
{
    public GameObject myPanel;
    public Button ButtonPlay;
    public InputField ingredient_1;
    public InputField ingredient_2;
    public InputField ingredient_3;
    public InputField ingredient_4;
    public InputField ingredient_5;
    public GameObject[] mProgressBarCollections;
    public InputField noOfMoves;
    public InputField noOfRecipies;

    public RYMainMenuScreen() { }

    public void OnChefUpgradeScreenClick()
    {
        // Closing first keeps this menu from staying open under the next screen.
        OnBackButtonClick();
        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.LevelComplete);
    }

    public void OnViewAllChefClick()
    {
        OnBackButtonClick();
        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.NoState);
    }

    #region => Button Actions
    public void OnPlayClicked()
    {
        OnBackButtonClick();
        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.LevelComplete);
    }

    /// <summary>
    /// Removes the persistent data path and every PlayerPrefs key, including flags used by other
    /// screens such as the special-event ones.
    /// </summary>
    public void ClearAllLevelProgress()
    {
        RYUtilities.DeletePersistentPath();
        PlayerPrefs.DeleteAll();
    }
    #endregion
}
