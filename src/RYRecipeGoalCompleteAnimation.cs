using UnityEngine;

/// <summary>
/// Goal-complete mark shown under the recipe pot when a dish is served (placed by RYRecipePlayController).
/// </summary>
public class RYRecipeGoalCompleteAnimation : MonoBehaviour
{
}
