/*
 * Defines a ScriptableObject asset, created through Unity's Create menu, holding position
 * transforms, sprite arrays and animator controllers that scripts read but never modify here.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ApplianceDetails", menuName = "Apliance Data Detail", order = 3)]
public class RYEnvtScriptableHolder : ScriptableObject
{
    public Transform[] m_ItemPossition;
    public Sprite[] m_Appliances_top_Sprite;
    public Sprite[] m_Appliances_center_Sprite;
    public Sprite[] m_Appliances_base_Sprite;
    public Sprite[] m_Items_Sprite;
    public RuntimeAnimatorController[] m_ItemAnimationController;
}
