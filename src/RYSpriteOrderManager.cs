/*
 * Once at start, sets each direct child's SpriteRenderer sorting order to its world z times -10,
 * truncated, so lower z draws in front; children without a renderer are skipped.
 */
using UnityEngine;

public class RYSpriteOrderManager : MonoBehaviour {

    // Use this for initialization
    void Start ()
    {
        int caCount = transform.childCount;
        for (int i = 0; i < caCount; i++)
        {
            Transform transChild = transform.GetChild(i);
            SpriteRenderer spriteRenderer = transChild.GetComponent<SpriteRenderer>();
            if(spriteRenderer != null)
            {
                float temp = transChild.position.z * (-10);
                spriteRenderer.sortingOrder = (int)temp;
            }
        }
    }
}
