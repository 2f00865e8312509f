/*
 * Has no state or behaviour; only an empty constructor.
 */
using UnityEngine;

public class RYChefBoxManager {
	
	public RYChefBoxManager ()
	{
	}
}
