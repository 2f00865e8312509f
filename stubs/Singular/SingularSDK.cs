// Stand-in for the Singular attribution SDK: events are accepted and written, with their fields, to the engine's
// log (nothing is sent).
using System.Collections.Generic;
using UnityEngine;

public class SingularSDK : MonoBehaviour
{
	public static void Event(string name) { Event(null, name); }
	public static void Event(Dictionary<string, object> args, string name) { Debug.Log("Singular event " + name + " " + MiniJSON.Json.Serialize(args)); }
}
