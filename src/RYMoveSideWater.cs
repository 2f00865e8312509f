/*
 * Animates a water strip, on repeated fixed-timestep calls, in one of two ways chosen by
 * m_canScale. MoveOffset bounces the texture's x offset between MinRange and MaxRange; ScaleOffset
 * pulses the x scale between about 0.98 and 1.1.
 */
using UnityEngine;

public class RYMoveSideWater : MonoBehaviour
{
    public MeshRenderer m_WaterMat;
    public float MaxRange;
    public float MinRange;
    public bool m_canScale;
    Vector2 moveVectorValue;
    Material myMat;

    bool isScalingUp;

    public float speed = 0.0005f;
    float scalX = 1.1f;

    // Use this for initialization
    void Start()
    {
        // Reading material gives this renderer its own instance, so the offset changes do not
        // reach other renderers.
        myMat = m_WaterMat.material;
        moveVectorValue = new Vector2(MinRange, 0);
        if (m_canScale)
        {
            InvokeRepeating("ScaleOffset", Time.deltaTime, Time.fixedDeltaTime);
        }
        else
        {
            InvokeRepeating("MoveOffset", Time.deltaTime, Time.fixedDeltaTime);
        }
    }

    void MoveOffset()
    {
        // Speed flips only after the offset has passed a bound, so it can overshoot by up to one
        // step before turning back.
        if (moveVectorValue.x > MaxRange)
        {
            speed = -speed;
        }

        else if (moveVectorValue.x < MinRange)
        {
            speed = -speed;
        }

        moveVectorValue = new Vector2(moveVectorValue.x + speed, moveVectorValue.y);
        myMat.mainTextureOffset = moveVectorValue;
    }

    void ScaleOffset()
    {
        // Steps of 0.001 per call; the direction flips after scale drops below 0.98 or rises above
        // 1.09.
        if (!isScalingUp && scalX > 0.98f)
        {
            scalX -= 0.001f;
            if (scalX < 0.98f)
                isScalingUp = true;
        }

        else if (isScalingUp && scalX < 1.1f)
        {
            scalX += 0.001f;
            if (scalX > 1.09f)
            {
                isScalingUp = false;
            }
        }

        transform.localScale = new Vector3(scalX, 1.0f, 1.0f);
    }
}
