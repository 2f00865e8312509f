/// <summary>
/// Pooled by RYPiecesMechanism; nothing in the game plays it yet, so an instance stays free.
/// </summary>
public class RYMagicWand : RYPooledPiece
{
}
