/*
 * Shows a stain image on a cell and turns it toward one of eight neighbour directions;
 * setStainSprite picks the picture and animateStain makes it visible and rotates it.
 */
using UnityEngine;
using UnityEngine.UI;
using Almevia;

public class RYCellStain : MonoBehaviour {

    public Image m_stainImage;
    public GameObject m_center;
	
    public void setStainSprite(Sprite inSp)
    {
        m_stainImage.sprite = inSp;
    }

    /// <summary>
    /// Maps a direction to a Z angle. The diagonals sit on multiples of 90 and the four sides sit
    /// between them, 45 degrees off. For example eTop gives 45, between eTopRight at 0 and eTopLeft
    /// at 90. Any other value falls back to 0.
    /// </summary>
    private Quaternion getRotation(Positions p)
    {
        float degree = 0;

        switch (p)
        {
            case Positions.eLeft:
                degree = 135;
                break;

            case Positions.eRight:
                degree = 315;
                break;

            case Positions.eTop:
                degree = 45;
                break;

            case Positions.eBottom:
                degree = 225;
                break;
            case Positions.eTopRight:
                degree = 0;
                break;
            case Positions.eTopLeft:
                degree = 90;
                break;
            case Positions.eBottomLeft:
                degree = 180;
                break;
            case Positions.eBottomRight:
                degree = 270;
                break;
            default:
                degree = 0;
                break;
        }

        return Quaternion.Euler(new Vector3(0,0,degree));
    }

    public void animateStain(Positions p)
    {
        // Sets full opacity with a white tint, so the sprite shows with its own colours.
        m_stainImage.color = new Color(1, 1, 1, 1);
        // Only the centre child turns, not this object.
        m_center.transform.localRotation = getRotation(p);

    }
}
