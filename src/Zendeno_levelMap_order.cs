/*
 * Places the level map sections along z at start and sets the auto-scroll end point from their
 * count.
 */
using DG.Tweening;
using UnityEngine;

public class Zendeno_levelMap_order : MonoBehaviour
{
    public Transform[] levelmapOrder;
    public Zendeno_AutoScroll scrolPoints;
    public int distance = 68;
    // Start is called before the first frame update
    void Start()
    {
        for(int i = 0; i < levelmapOrder.Length; i++)
        {
            levelmapOrder[i].position = new Vector3(0, 0, distance * i);
        }

       
        // With 5 sections and distance 68 the end point lands at z 252.
        scrolPoints.m_endPoint.position=new Vector3(0, 11,(levelmapOrder.Length-1)*distance-20);
    }
}
