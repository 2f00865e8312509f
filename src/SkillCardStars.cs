/*
 * Runs a UI sparkle that repeats until stopped. After a random 0.5–4 s delay, the object scales
 * from its current size to 1, rotates to 180° and fades alpha from 1 to 0.3 over 1 s. It then
 * jumps to a random point around the parent origin, resets its scale and rotation, and starts
 * again. StopAnimating halts the iTweens on the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillCardStars : MonoBehaviour
{
    private Image m_objImage;

    [SerializeField]
    private float m_minRadius = 50.0f;

    [SerializeField]
    private float m_maxRadius = 120.0f;

    void Start()
    {
        m_objImage = GetComponent<Image>();
    }

    public void StartAnimating()
    {
        var random = Random.Range(0.5f, 4.0f);

        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1.0f, 1.0f, 1.0f), "time", 1, "delay", random));
        iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0f, 0f, 180.0f), "time", 1, "delay", random));

        iTween.ValueTo(gameObject, iTween.Hash("from", 1,
        "to", 0.3f,
        "time", 1,
        "delay", random,
        "onupdate", "tweenrUpdate",
        "onupdatetarget", this.gameObject,
        "oncomplete", "tweenrComplete",
        "oncompletetarget", this.gameObject));
    }

    void tweenrUpdate(float val)
    {
        // Set alpha = opacity value		
        m_objImage.color = new Color(m_objImage.color.r, m_objImage.color.g, m_objImage.color.b, val);
    }

    /// <summary>
    /// iTween calls this by name when the fade ends, and the call to StartAnimating is what keeps
    /// the loop going.
    /// </summary>
    void tweenrComplete()
    {
        this.gameObject.transform.localPosition = GetRandomPosition();
        this.gameObject.transform.localScale = new Vector3(0, 0, 0);
        this.gameObject.transform.rotation = Quaternion.identity;
        StartAnimating();
    }

    Vector3 GetRandomPosition()
    {
        float radius = UnityEngine.Random.Range(m_minRadius, m_maxRadius);

        float angle = UnityEngine.Random.Range(0, 360);

        float x = radius * Mathf.Cos(angle);
        float y = radius * Mathf.Sin(angle);

        return new Vector3(x, y, 0);
    }

    public void StopAnimating()
    {
        iTween.Stop(this.gameObject);
    }
}
