using UnityEngine;

/// <summary>
/// Game-side logging helper; writes through the engine log.
/// </summary>
public static class DebugUtility
{
	public static void Log(object inMessage)
	{
		Debug.Log(inMessage);
	}
}
