using UnityEngine;

/// <summary>
/// Booster line graphic held by RYRayEffect.
/// </summary>
public class RYBoosterLines : MonoBehaviour
{
}
