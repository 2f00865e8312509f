/*
 * Pool member with an in-use flag: isAvailable reports the flag, and animationDone hides the
 * object and clears it.
 */
using UnityEngine;
using TMPro;

public class RYConnection : MonoBehaviour {

    bool isInUse;

    [SerializeField]
    TextMeshPro mComboText;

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

    public void StartAnimation(Vector3 pos1,  Vector3 pos2 , Almevia.Positions p )
    {

    }
}
