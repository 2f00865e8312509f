/*
 * Holds a chef model and the base sprite its RYChefAnimation reads.
 */
using UnityEngine;

public class RYChefHolder : MonoBehaviour 
{
	public RYChefAnimation mChefModel;

	public SpriteRenderer mChefBase;
}
