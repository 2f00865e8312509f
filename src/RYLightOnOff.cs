/*
 * Animates a fairground scene with iTween loops that restart themselves on completion. The light
 * material's texture offset scrolls from 0 to 1 every 4 seconds, the horse and seat rides make one
 * full turn every 10 seconds, and the big wheel makes one full turn every 20 seconds. While the
 * wheel turns, ResetSit carries each seat around with it and keeps it facing a fixed point.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class RYLightOnOff : MonoBehaviour
{
    public Material LightMat;

    public GameObject HorseRide;
    public GameObject SitRide;
    public GameObject BigRide;
    public GameObject[] sits;
    public GameObject lookAtPoint;

    float bigRideRotateLimit = 24.0f;
    float bigRideLastAngle;

    void Start()
    {
        AnimateLight();
        RotateHourseRide();
        // Seeded before the wheel starts, so the first ResetSit delta measures from the starting
        // angle.
        bigRideLastAngle = BigRide.transform.eulerAngles.z;
        PlayBigRide();
    }

    void AnimateLight()
    {
        float time = 4.0f;
        iTween.ValueTo(gameObject, 
            iTween.Hash("from", 0, "to", 1, "time", time, "onupdate", "UpdateLightOffset", "onupdatetarget", gameObject, "oncomplete", "moveCompleate"));
    }

    void RotateHourseRide()
    {
        // A z amount of -1 is one full turn in the negative direction over the given time.
        iTween.RotateBy(SitRide, 
            iTween.Hash("z", -1f, "time", 10.0f, "easetype", iTween.EaseType.linear));

        iTween.RotateBy(HorseRide, 
            iTween.Hash("z", -1f, "time", 10.0f, "easetype", iTween.EaseType.linear, "oncomplete", "RotateCompleate", "oncompletetarget", gameObject));
    }

    void PlayBigRide()
    {
        iTween.RotateBy(BigRide,
            iTween.Hash("z", -1f, "time", 20.0f, "easetype", iTween.EaseType.linear, "onupdate", "ResetSit", "oncomplete", "BigRideCompleate", "oncompletetarget", gameObject, "onupdatetarget", gameObject));
    }

    void ResetSit()
    {
        float bigRideAngle = BigRide.transform.eulerAngles.z;
        // DeltaAngle gives the shortest signed difference, so a wrap from 359 to 1 degrees counts
        // as 2, not -358.
        float bigRideDelta = Mathf.DeltaAngle(bigRideLastAngle, bigRideAngle);
        bigRideLastAngle = bigRideAngle;
        for (int i = 0; i < sits.Length; i++)
        {
            // Each seat turns around the wheel centre by the wheel's own turn since the last
            // update, then faces lookAtPoint so it stays upright.
            sits[i].transform.RotateAround(BigRide.transform.position, new Vector3(0.0f, 0.0f, -1.0f), -bigRideDelta);
            sits[i].transform.LookAt(lookAtPoint.transform.position);
        }
    }

    void BigRideCompleate()
    {
        bigRideRotateLimit = -bigRideRotateLimit;
        PlayBigRide();
    }

    void UpdateLightOffset(float value)
    {
        // Only the x offset scrolls; y stays at 0.5.
        float valueT = 0.5f;

        LightMat.mainTextureOffset = new Vector2(value, valueT);
    }

    void moveCompleate()
    {
        AnimateLight();
    }

    void RotateCompleate()
    {
        RotateHourseRide();
    }
}
