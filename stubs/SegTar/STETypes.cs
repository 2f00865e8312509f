// Stand-in for the SegTar analytics SDK: its event, result and message types.
using System.Collections.Generic;

namespace SegTar
{
	public enum STEResult { Success, Failure, InvalidParameters, InvalidEvent, SDKNotInitialized, NoNetwork }

	public enum eSTEServerType { live_server }

	public enum eSTEResponseStatus { Failure, FailedToConnect }

	// Values are the server's message types, which its replies carry back.
	public enum eSTEMessageType
	{
		eReq_InitSDK = 200, eReq_TrackIAPEvent = 201, eReq_TrackEvent = 202, eReq_HasCampain = 203, eReq_Campain_Reached = 204,
		eReq_Campain_Viewed = 205, eReq_Campain_Converted = 206, eReq_Set_UserDetails = 207, eReq_Track_BatchEvent = 210,
		eReq_Console_Log = 211, eReq_Settings = 212, eReq_Track_Batch_IAPEvent = 213, eReq_Game_Launch_Complete = 214,
		eReq_Campain_Push_Recieved = 215, eReq_Reg_PushToken = 239, eReq_Analytics = 240, eReq_Is_Push_Registered = 241,
		eReq_Game_Sync = 242, eReq_ChurnDetails = 243
	}

	public enum eGameActivityType { eAdView, eCoreLoop, ePayer, eTrading }

	public enum eGameCurrencyActivityType { eCurrencySink, eCurrencySource }

	public class STEvent
	{
		public string eventName;
		public int evenType;
		public string textValue;
		public long numericValue;
		public Dictionary<string, object> attributes;
	}

	public class STEInAppEvent
	{
		public string eventName, productID, productName, currencyCode;
		public double productCost;
		public int productQuanity = 1;
	}

	public class STEUserEvent
	{
		public string gcID, fbID, idfa, idfv, mongoID;
		public Dictionary<string, object> details;
	}

	public class STEServerResponse
	{
		public eSTEResponseStatus m_status;
		public object m_data;

		public STEServerResponse(eSTEResponseStatus status, object data) { m_status = status; m_data = data; }
	}
}
