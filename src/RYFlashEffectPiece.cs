/*
 * Pooled particle flash: StartAnimation places it at a point, plays the particles and frees it
 * after one second.
 */
using UnityEngine;
using System.Collections;

public class RYFlashEffectPiece : MonoBehaviour
{
    bool isInUse;

    public ParticleSystem m_partSystem;

    public bool isAvailable()
    {
        return !isInUse;
    }

    IEnumerator animationDone()
    {
        // The object is hidden and returned to the pool one second after the play starts.
        yield return new WaitForSeconds(1.0f);
        this.gameObject.SetActive(false);
        isInUse = false;
    }

    public void StartAnimation(Vector3 srcPos)
    {
        isInUse = true;
        gameObject.transform.position = srcPos;
        // A fixed small scale, set on every use.
        gameObject.transform.localScale = new Vector3(0.2f,0.2f, 1.0f);
        gameObject.SetActive(true);
        m_partSystem.Play();

        StartCoroutine(animationDone());
    }
}
