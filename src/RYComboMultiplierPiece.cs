/*
 * Pooled floating "+Nx" combo text. StartAnimation shows it at a point, drifts it up and fades it
 * out. When the fade ends, onAnimComplete hides the object and isAvailable reports it free again.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

public class RYComboMultiplierPiece : MonoBehaviour {

    /// <summary>
    /// Pool flag: set in StartAnimation and cleared when the fade completes.
    /// </summary>
    bool isInUse;

    [SerializeField]
    TextMeshPro mComboText;

    [SerializeField]
    MeshRenderer mRenderer;

    public bool isAvailable()
    {
        return !isInUse;
    }
    void onAnimComplete()
    {
        animationDone();
    }

    void animationDone()
    {
        this.gameObject.SetActive(false);
        isInUse = false;
    }
    void updateAlpha(float val)
    {
        Color temp = mComboText.color;
        temp.a = val;
        mComboText.color = temp;
    }

    public void StartAnimation(Vector3 srcPos ,  Vector3 destPos , float comboCount, Color inColor)
    {
        mComboText.outlineColor = inColor;
        Color col = mComboText.color;
        col.a = 1;
        mComboText.color = col;
        isInUse = true;
        iTween.Stop(this.gameObject);

        // For example, a comboCount of 2 gives "+2x". float.ToString drops the trailing ".0".
        mComboText.text ="+"+ comboCount.ToString()+"x";
        mRenderer.sortingOrder = 22;
        this.gameObject.transform.position = srcPos;
        this.gameObject.SetActive(true);

        Vector3 movePosition = srcPos;
        // The two offsets add up to a rise of 0.6 units.
        movePosition.y = movePosition.y + 0.4f;

        movePosition.y = movePosition.y + 0.2f;
        transform.DOMove(movePosition, 2f).SetEase(Ease.OutExpo);
        // The fade waits 0.5 s, then takes alpha from 1 to 0 over 2 s, so the piece is released
        // about 2.5 s after it starts.
        DOTween.To(updateAlpha, 1.0f, 0f, 2f).OnComplete(onAnimComplete).SetDelay(0.5f);
    }
}
