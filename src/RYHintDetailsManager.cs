/*
 * Loads the hint details file once, when SharedInstance is first called, into a dictionary keyed
 * by hint id, and answers single-field lookups by turning a HintsParam into its JSON key.
 */
using System;
using System.Collections.Generic;
using Almevia;
using MiniJSON;
using UnityEngine;

/// <summary>
/// Reads hint_details, keyed by hint id.
/// </summary>
public class RYHintDetailsManager
{
	private static RYHintDetailsManager mGlobalRef;
	private Dictionary<string, object> mHintDetails;

	private RYHintDetailsManager()
	{
		// The as cast leaves mHintDetails null when the text is not a JSON object; lookups then
		// return null.
		mHintDetails = Json.Deserialize(RYUtilities.LoadFromFile(RYConstants.kRYHintDetails)) as Dictionary<string, object>;
	}

	public static RYHintDetailsManager SharedInstance()
	{
		if (mGlobalRef == null)
		{
			mGlobalRef = new RYHintDetailsManager();
		}
		return mGlobalRef;
	}

	string GetKeyFromParam(HintsParam inParam)
	{
		// Any HintsParam not listed keeps null, so its lookup returns null.
		string strKey = null;
		switch (inParam)
		{
		case HintsParam.eStartLevel:
			strKey = "start_level";
			break;
		case HintsParam.eDescription:
			strKey = "desc";
			break;
		case HintsParam.eHintType:
			strKey = "hint_type";
			break;
		case HintsParam.eChefId:
			strKey = "chef_id";
			break;
		}
		return strKey;
	}

	/// <summary>
	/// Returns null when the hint or the key is absent.
	/// </summary>
	public object GetHintsDataFromParam(int inHintId, HintsParam inParam)
	{
		// Hints are keyed by their id as a string; for example, hint 7 is found under "7".
		string lId = inHintId.ToString();
		string lKey = GetKeyFromParam(inParam);
		Dictionary<string, object> lHint = (mHintDetails != null && mHintDetails.ContainsKey(lId)) ? mHintDetails[lId] as Dictionary<string, object> : null;
		return (lHint != null && lKey != null && lHint.ContainsKey(lKey)) ? lHint[lKey] : null;
	}
}
