/*
 * Holds Inspector-assigned kitchen set transforms and colors, with no behavior of its own.
 */
using UnityEngine;
public class SetManager : MonoBehaviour
{
    public Transform[] kitchensets;
    public Color[] colorList;
}
