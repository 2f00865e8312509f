/*
 * Holds a cell's last-stain display and forwards a direction to it.
 */
using UnityEngine;
using Almevia;

public class RYGridBase : MonoBehaviour
{
    public RYCellStain m_cellLastStain;

    public void setLastStainSpriteAndAnimate(RYCell cell, Positions p)
    {
        m_cellLastStain.animateStain(p);
    }
}
