// Stand-in for the SegTar analytics SDK's server link: requests are accepted and written, with their data, to the
// engine's log; each answers that the server could not be reached.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SegTar
{
	public class STEServerInterface : STEAutoSingletonManager<STEServerInterface>
	{
		public string GameLanguage { get; set; }
		public void UseCustomID(string customID) { }
		public void EnableDebugLogs(bool enable) { }
		public void SetServerType(eSTEServerType serverType) { }

		public void PostReqest(eSTEMessageType messageType, Dictionary<string, object> data, Action<STEServerResponse> onResponse, bool isEncrypted, bool isRetry)
		{
			Debug.Log("SegTar request " + messageType + " " + SegTarJSON.Json.Serialize(data));
			if (onResponse != null) onResponse(new STEServerResponse(eSTEResponseStatus.FailedToConnect, null));
		}
	}
}
