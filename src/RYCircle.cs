/*
 * Pooled indicator: Play shows it, marks it in use and loops its animation at an alpha from the
 * match count, and Stop hides and frees it.
 */
using Almevia;
using UnityEngine;

public class RYCircle : MonoBehaviour
{
	private bool isInUse;

	[SerializeField]
	private cellSpinAnimationModel m_circleSpine;
	
	
	
	public bool isAvailable()
	{
		return isInUse == false;
	}

	void Start()
	{
		m_circleSpine.ChangeOrder(20);
	}

	public void Play(int matchCount)
	{
		gameObject.SetActive(true);
		isInUse = true;
		m_circleSpine.playAnimationNoRandom("indicator",true);
		ReduceAlpha(matchCount);
	}

	public void Stop()
	{
		gameObject.SetActive(false);
		isInUse = false;
	}

	void ReduceAlpha(int inMatchedCount)
	{
		// For example, 1 match gives 0.33, 0 gives the 0.25 floor, and 3 or more give 1.
		float alpha = Mathf.Clamp(inMatchedCount/3.0f, 0.25f, 1);
		m_circleSpine.ChangeAlpha(alpha);
	}
}
