using UnityEngine;

/// <summary>
/// Wave on a floating score text: while enabled and AnimateText is set, the text swells and shrinks
/// a little each frame.
/// </summary>
public class RYScoreWave : MonoBehaviour
{
	public bool AnimateText = false;
	Vector3 m_baseScale = Vector3.one;
	float m_time = 0f;

	void OnEnable()
	{
		m_baseScale = transform.localScale;
		m_time = 0f;
	}

	void OnDisable()
	{
		transform.localScale = m_baseScale;
	}

	void Update()
	{
		if (AnimateText)
		{
			m_time += Time.deltaTime;
			transform.localScale = m_baseScale * (1f + 0.05f * Mathf.Sin(m_time * 10f));
		}
	}
}
