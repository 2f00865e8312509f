using UnityEngine;
using TMPro;

/// <summary>
/// Bends the TextMeshPro text on its object along m_curve (scaled by m_curveScale). Call WarpText
/// after the text changes: it lays each character on the curve again.
/// </summary>
public class RYTMPCurvedText : MonoBehaviour
{
    [SerializeField] private AnimationCurve m_curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f));
    [SerializeField] private float m_curveScale = 10f;

    // Height of each character on the curve, from the last WarpText.
    private float[] m_characterOffsets;

    public void WarpText()
    {
        string text = GetComponent<TMP_Text>().text;
        m_characterOffsets = new float[text.Length];
        for (int i = 0; i < text.Length; i++)
        {
            float position = text.Length > 1 ? (float)i / (text.Length - 1) : 0.5f;
            m_characterOffsets[i] = m_curve.Evaluate(position) * m_curveScale;
        }
    }
}
