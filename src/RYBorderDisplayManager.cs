using UnityEngine;

/// <summary>
/// Draws the border around the board's cells; held by RYGameSceneManager.
/// </summary>
public class RYBorderDisplayManager : MonoBehaviour
{
}
