/*
 * Shuttles a train along local z between -62 and 62 with iTween, taking 3 seconds per trip. It
 * waits 5 seconds before the first trip and 6 seconds before each later one. On each arrival it
 * sets its y rotation to 90 or 270 and starts the next trip.
 */
using UnityEngine;

public class RYTrainMove : MonoBehaviour
{
    Vector3 endPos;
    Vector3 startPos;
    float zRotation;

	// Use this for initialization
	void Start ()
	{
        startPos = new Vector3(transform.localPosition.x, transform.localPosition.y, -62.0f);
        endPos = new Vector3(startPos.x, startPos.y, 62.0f);
        zRotation = 0.0f;

        transform.localPosition = startPos;
        MoveTrain(endPos, 5.0f);
	}
	
	void MoveTrain(Vector3 finalPos, float delayValue)
    {
        iTween.MoveTo(gameObject,
            iTween.Hash(       "position", finalPos, "time", 3.0f, "delay", delayValue, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "TrainReached", "oncompletetarget", gameObject));
    }

    void TrainReached()
    {
        // Arriving with 90 sets 270 and heads for startPos; any other value sets 90 and heads for
        // endPos. The angle is applied about the y axis.
        if (zRotation == 90.0f)
        {
            zRotation = 270.0f;
            transform.localRotation = Quaternion.Euler(new Vector3(0.0f, zRotation, 0.0f));
            MoveTrain(startPos, 6.0f);
        }

        else
        {
            zRotation = 90.0f;
            transform.localRotation = Quaternion.Euler(new Vector3(0.0f, zRotation, 0.0f));
            MoveTrain(endPos, 6.0f);
        }
    }
}
