// Stand-in for the Singular attribution SDK: events are accepted and dropped.
using System.Collections.Generic;
using UnityEngine;

public class SingularSDK : MonoBehaviour
{
	public static void Event(string name) { }
	public static void Event(Dictionary<string, object> args, string name) { }
}
