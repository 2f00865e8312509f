/*
 * Scrolls a water texture's offset by xSpeed and ySpeed on every fixed-timestep call, drawn at
 * sorting order -2.
 */
using UnityEngine;

public class RYMoveWater : MonoBehaviour
{
    public MeshRenderer m_WaterMat;
    public float xSpeed;
    public float ySpeed;
    Material myMat;
    // Use this for initialization
    void Start()
    {
        GetComponent<Renderer>().sortingOrder = -2;
        myMat = m_WaterMat.material;
        InvokeRepeating("MoveOffset", Time.deltaTime, Time.fixedDeltaTime);
    }

    void MoveOffset()
    {
        myMat.mainTextureOffset = new Vector2(myMat.mainTextureOffset.x + xSpeed, myMat.mainTextureOffset.y + ySpeed);
    }
}
