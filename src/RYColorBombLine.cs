/*
 * Draws a pooled, wobbling line that grows from a start point to a target cell and shrinks back.
 * playAnimation resets state and starts a coroutine that moves m_endPosition every 0.05s and
 * redraws a jittered curve. Update drives the timing: it follows the cell's position, flips
 * direction when TOTAL_TIME elapses, passes the cell's X and Y to the callback once, and stops
 * after the second flip.
 */
using Almevia;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RYColorBombLine : MonoBehaviour
{
	private bool m_isInUse = false;
	public LineRenderer m_lineRender;

	public Vector3 m_starPosition;
	public Vector3 m_endPosition;

	public Vector3 STARTPOS;
	public Vector3 ENDPOS;

	public bool m_reverse = false;
	public float TOTAL_TIME = 1;
	public float m_elpasedTime = 0;

	public bool m_animationStarted = false;

	int count = 0;

	System.Action<int, int> m_callback;

	RYCell m_cellToReach;

	float m_curWaitTime = 0f;
	float m_waitTime = 50;

	bool stopPlaying = false;
	bool m_autoReverse = true;

	public bool isAvailable()
	{
		return m_isInUse == false;
	}
	// Use this for initialization
	void Start()
	{

	}





	/// <summary>
	/// Samples a Bezier curve by repeated linear interpolation at curvedLength + 1 evenly spaced t
	/// values from 0 to 1. For example, 5 points with smoothness 2 give 10 samples.
	/// </summary>
	public Vector3[] makeSmoothCurve(System.Collections.Generic.List<Vector3> arrayToCurve, float smoothness)
	{
		List<Vector3> points;
		List<Vector3> curvedPoints;
		int pointsLength = 0;
		int curvedLength = 0;

		if (smoothness < 1.0f)
			smoothness = 1.0f;

		pointsLength = arrayToCurve.Count;

		curvedLength = (pointsLength * Mathf.RoundToInt(smoothness)) - 1;
		curvedPoints = new List<Vector3>(curvedLength);

		float t = 0.0f;
		for (int pointInTimeOnCurve = 0; pointInTimeOnCurve < curvedLength + 1; pointInTimeOnCurve++)
		{
			t = Mathf.InverseLerp(0, curvedLength, pointInTimeOnCurve);

			// Each sample starts from a fresh copy because the inner loops overwrite points in
			// place.
			points = new List<Vector3>(arrayToCurve);

			for (int j = pointsLength - 1; j > 0; j--)
			{
				for (int i = 0; i < j; i++)
				{
					points[i] = (1 - t) * points[i] + t * points[i + 1];
				}
			}

			curvedPoints.Add(points[0]);
		}

		return (curvedPoints.ToArray());
	}


	Vector3[] getPosition(Vector3 start, Vector3 end)
	{
		List<Vector3> vectorString = new List<Vector3>();

		// Each inner point shifts 0.1 in x and y with random sign, so every redraw wobbles.
		Vector3 mid = (start + end) / 2f;
		mid.y += Random.Range(0, 2) != 0 ? -0.1f : 0.1f;
		mid.x += Random.Range(0, 2) != 0 ? -0.1f : 0.1f;

		Vector3 first = (start + mid) / 2f;
		first.y += Random.Range(0, 2) != 0 ? -0.1f : 0.1f;
		first.x += Random.Range(0, 2) != 0 ? -0.1f : 0.1f;

		Vector3 last = (mid + end) / 2f;
		last.y += Random.Range(0, 2) != 0 ? -0.1f : 0.1f;
		last.x += Random.Range(0, 2) != 0 ? -0.1f : 0.1f;

		vectorString.Add(start);
		vectorString.Add(first);
		vectorString.Add(mid);
		vectorString.Add(last);
		vectorString.Add(end);


		return makeSmoothCurve(vectorString, 2);
	}

	void drawLine()
	{

		Vector3[] posNew = getPosition(m_starPosition, m_endPosition);

		m_lineRender.SetVertexCount(posNew.Length);
		m_lineRender.SetPositions(posNew);
	}



	public void playAnimation(Vector3 startPos, Vector3 endPos, float inTime, RYCell cell, System.Action<int, int> callback, bool autoReverse)
	{
		m_curWaitTime = 0;
		m_autoReverse = autoReverse;
		m_cellToReach = cell;
		m_isInUse = true;
		this.gameObject.SetActive(true);
		m_callback = callback;
		STARTPOS = startPos;
		ENDPOS = endPos;
		TOTAL_TIME = inTime;
		m_elpasedTime = 0;

		m_starPosition = STARTPOS;
		// The moving end starts at the start point, so the line begins at zero length.
		m_endPosition = STARTPOS;
		count = 0;
		m_reverse = false;
		stopPlaying = false;
		m_elpasedTime = 0;
		m_animationStarted = true;
		m_lineRender.sortingOrder = 20;
		StartCoroutine(startAnimation());
	}

	public void stopAnimation()
	{
		m_lineRender.SetVertexCount(0);
		stopPlaying = false;
		this.gameObject.SetActive(false);
		m_animationStarted = false;

		m_isInUse = false;
		m_cellToReach = null;
		STARTPOS = Vector3.zero;
		m_elpasedTime = 0;
		TOTAL_TIME = 1;
		ENDPOS = Vector3.zero;
	}

	void Update()
	{
		if(m_cellToReach != null)
		{
			ENDPOS = m_cellToReach.transform.position; 
		}
		
		if(m_animationStarted)
		{
			m_elpasedTime+= Time.deltaTime;

			// For example, with inTime 0.6 the line goes out for 0.6s and returns in 0.2s, and the
			// second flip sets count to 2 and stops it. Without autoReverse only stopAnimation
			// ends it.
			if(m_elpasedTime > TOTAL_TIME && m_autoReverse == true)
			{
				m_elpasedTime = 0;
				count ++;
				m_reverse = !m_reverse;

				if(m_reverse)
				{
					TOTAL_TIME /= 3f;
				}
			}
			// The callback is cleared so it fires once, and with no cell it never fires.
			if(count == 1 && m_callback != null)
			{				
				if(m_cellToReach != null)
				{
					m_callback(m_cellToReach.X, m_cellToReach.Y);
					m_callback = null;
				}
			}
			if(count >= 2)
			{
				stopPlaying = true;
			}
			if(stopPlaying)
			{
				stopAnimation();
			}
		}
	}


	IEnumerator startAnimation()
	{
		while(true)
		{
			if(m_reverse)
			{
				// Lerp clamps the growing fraction at 1, so the end snaps to its target once
				// TOTAL_TIME passes.
				m_endPosition.x = Mathf.Lerp(m_endPosition.x, STARTPOS.x , m_elpasedTime / TOTAL_TIME);
				m_endPosition.y = Mathf.Lerp(m_endPosition.y, STARTPOS.y ,m_elpasedTime / TOTAL_TIME);
			}
			else
			{
				m_endPosition.x = Mathf.Lerp(m_endPosition.x, ENDPOS.x , m_elpasedTime / TOTAL_TIME);
				m_endPosition.y = Mathf.Lerp(m_endPosition.y, ENDPOS.y, m_elpasedTime / TOTAL_TIME);
			}

			yield return new WaitForSeconds(0.05f);
			
			drawLine();
		}
	}

}
