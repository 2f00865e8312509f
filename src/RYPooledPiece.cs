using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the pooled effect pieces: a piece is in use and shown from take() until free() hides it.
/// </summary>
public class RYPooledPiece : MonoBehaviour
{
	protected bool m_isInUse = false;

	public bool isAvailable()
	{
		return !m_isInUse;
	}

	protected void take()
	{
		m_isInUse = true;
		gameObject.SetActive(true);
	}

	protected void free()
	{
		gameObject.SetActive(false);
		m_isInUse = false;
	}

	/// <summary>
	/// Takes the piece, plays ps and frees the piece after time seconds.
	/// </summary>
	protected void playFor(ParticleSystem ps, float time)
	{
		take();
		if (ps != null)
		{
			ps.Play();
		}
		StartCoroutine(freeAfter(time));
	}

	IEnumerator freeAfter(float time)
	{
		yield return new WaitForSeconds(time);
		free();
	}
}
