using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using MiniJSON;

public class WatchSDK
{
#if UNITY_IOS

#pragma warning disable CS0162
    [DllImport("__Internal", EntryPoint = "_SendMessage")]
    private static extern void _SendMessage(string content);
#pragma warning restore CS0162

#endif

	public static void SendMessage(Dictionary<string, object> content) 
    {
        string dataToPass = Json.Serialize(content);
    }
}
