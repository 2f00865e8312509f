using UnityEngine;

/// <summary>
/// Reward piece instantiated under the grid at level end (RYPiecesMechanism.getAvailableRewardPiece).
/// </summary>
public class RYLevelCompleteReward : MonoBehaviour
{
}
