/*
 * Reads the tutorial section of the shared config and answers lookups about it. The data is a
 * dictionary keyed by the integer value of a UserInterfaceStates as text; each value holds
 * tutorial entries keyed by tutorial id as text, and each entry holds named parameters.
 * GetTutorialForUserInterface fetches one state's table, and GetTutorialParamValue goes one level
 * further using the key names from GetKetFromParam. The public methods build on those two to find
 * ids, level numbers and availability, and to build RYTutorialDetail objects. One lazily created
 * instance holds the config reference, which UpdateTutorialConfig refreshes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Almevia;
using Almevia.UserInterface;

public class RYTutorialDetailsManager {

	private static RYTutorialDetailsManager mGlobalRef;
	
	#region DATA	
	/// <summary>
	/// Reference taken from RYConfigManager; it may be null, which GetTutorialForUserInterface
	/// treats as having no tutorials.
	/// </summary>
	private Dictionary<string, object> mTutorialDetails;
	#endregion

	#region INIT
	/// <summary>
	/// Not public, so instances come only from SharedInstance; the config is read here once.
	/// </summary>
	RYTutorialDetailsManager(){
		mTutorialDetails = RYConfigManager.SharedInstance().TutorialDetails;
	}

	/// <summary>
	/// Creates the instance on the first call and returns that same one afterwards, so later config
	/// changes are seen only after UpdateTutorialConfig.
	/// </summary>
	public static RYTutorialDetailsManager SharedInstance () {

		if (mGlobalRef == null){
			mGlobalRef = new RYTutorialDetailsManager();
		}
		return mGlobalRef;
	}
	#endregion
	
	/// <summary>
	/// Gets the tutorial for user interface.
	/// </summary>
	/// <returns>The tutorial for user interface.</returns>
	/// <param name="inState">In state.</param>
	Dictionary<string, object> GetTutorialForUserInterface(UserInterfaceStates inState){
		// The state's integer value becomes the key, e.g. a state whose value is 4 is looked up as
		// "4".
		int lValue = (int)inState;
		Dictionary<string, object> lDictTemp = null;
		// Yields null when the config is null, the key is absent, or the value is not a
		// dictionary.
		lDictTemp = ((mTutorialDetails == null)|| !mTutorialDetails.ContainsKey(lValue.ToString()))?null:(mTutorialDetails[lValue.ToString()] as Dictionary<string, object>);
		return lDictTemp;
	}

	/// <summary>
	/// Gets the last tutorial identifier for level.
	/// </summary>
	/// <returns>The last tutorial identifier for level.</returns>
	/// <param name="inLevel">In level.</param>
	public int GetLastTutorialIdForLevel(int inLevel, UserInterfaceStates inUI)
	{
		// Stays -1 when no tutorial of this state has the given level.
		int lTempInt = -1;
		UserInterfaceStates lTempState = inUI;
		Dictionary<string, object> lTutDict =  GetTutorialForUserInterface(lTempState);
		// NoState returns -1 even if the config has a table for it.
		if (lTempState != UserInterfaceStates.NoState && lTutDict != null){
			foreach(KeyValuePair<string, object> keyPair in lTutDict){
				object lTempNullObj = GetTutorialParamValue(lTempState, TutorialParam.etutLevelNo, Convert.ToInt32(keyPair.Key));
				// A missing lvl_no counts as level 0, so asking for level 0 also matches such
				// entries.
				int lTempInt2 = lTempNullObj == null ? 0 : Convert.ToInt32(lTempNullObj);
				if(inLevel == lTempInt2){
					int lTempInt3 = Convert.ToInt32(keyPair.Key);
					// Keeps the largest matching id, e.g. ids "5" and "9" both with lvl_no 3 and
					// inLevel 3 give 9, whatever the enumeration order.
					if(lTempInt < lTempInt3){
						lTempInt = lTempInt3;
					}
				}
			}
		}
		
		return lTempInt;
	}

	/// <summary>
	/// Gets the tutorial parameter value.
	/// </summary>
	/// <returns>The tutorial parameter value.</returns>
	/// <param name="inState">In state.</param>
	/// <param name="inParam">In parameter.</param>
	/// <param name="inTutID">In tut Id.</param>
	object GetTutorialParamValue(UserInterfaceStates inState, TutorialParam inParam, int inTutID){
		object lObjTemp = null;
		Dictionary<string, object> lDictTemp = GetTutorialForUserInterface(inState);
		// Second-level lookup from tutorial id to its parameter dictionary; null when the id is
		// absent or its value is not a dictionary.
		Dictionary<string, object> lDictlTemp2 = !lDictTemp.ContainsKey(inTutID.ToString())?null
			: lDictTemp[inTutID.ToString()] as Dictionary<string, object>;
		
		// A parameter with no mapped key gives a null key, and the method then returns null.
		string lTempString = GetKetFromParam(inParam);
		if(lDictlTemp2 != null && lTempString != null && lDictlTemp2.ContainsKey(lTempString)){
			lObjTemp = (lDictlTemp2 == null || !lDictlTemp2.ContainsKey(lTempString))?null:lDictlTemp2[lTempString];
		}
		return lObjTemp;
	}

	/// <summary>
	/// Gets the level number for tutorial.
	/// </summary>
	/// <returns>The level number for tutorial.</returns>
	/// <param name="inUIState">In user interface state.</param>
	/// <param name="inTutId">In tutorial identifier.</param>
	public int GetLevelNumberForTutorial(UserInterfaceStates inUIState, int inTutId){
		// Returns -1 when the state has no table, the id is absent, or the entry has no lvl_no.
		int lIntTemp = -1;
		Dictionary<string, object> lDictTemp = GetTutorialForUserInterface(inUIState);
		if(lDictTemp != null && lDictTemp.ContainsKey(inTutId.ToString()))
		{
			object lObjTemp = GetTutorialParamValue(inUIState, TutorialParam.etutLevelNo, inTutId);
			lIntTemp = lObjTemp == null ? -1 : Convert.ToInt32(lObjTemp);
		}
		return lIntTemp;
	}

	/// <summary>
	/// Gets the ket from parameter.
	/// </summary>
	/// <returns>The ket from parameter.</returns>
	/// <param name="inParam">In parameter.</param>
	string GetKetFromParam(TutorialParam inParam){
		// Maps each parameter to its key in a tutorial entry; any value not listed leaves the key
		// null.
		string key = null;
		switch(inParam){
		case TutorialParam.eTutNexIdParam: key = "next_id"; 
			break;
		case TutorialParam.eTutDescription: key = "tut_desc"; 
			break;
		case TutorialParam.eTutChefAlignment: key = "chef_alignment"; 
			break;
		case TutorialParam.eTutTextAlignment: key = "text_alignment"; 
			break;
		case TutorialParam.eTutForceType: key = "force_type"; 
			break;
		case TutorialParam.eTutImage: key = "tut_image"; 
			break;
		case TutorialParam.etutLevelNo: key = "lvl_no"; 
			break;
		case TutorialParam.eTutMatchCells: key = "match_cells"; 
			break;
		case TutorialParam.eTutMatchOnMove: key = "on_move"; 
			break;
		case TutorialParam.eTutRequireGesture: key = "require_gesture"; 
			break;
		case TutorialParam.eTutTitle: key = "tut_title"; 
			break;
		case TutorialParam.eTutType: key = "tut_type"; 
			break;
		case TutorialParam.eRequireChef: key = "require_chef"; 
			break;
		case TutorialParam.eChefId: key = "chef_id"; 
			break;
		case TutorialParam.mReverseMatch: key = "enable_reverse_match"; 
			break;
		}
		return key;
	}

	/// <summary>
	/// Checks if tutorial available.
	/// </summary>
	/// <returns>The if tutorial available.</returns>
	/// <param name="inState">In state.</param>
	/// <param name="inLevel">In level.</param>
	/// <param name="inOnMove">In on move.</param>
	public int CheckIfTutorialAvailbale(UserInterfaceStates inState, int inLevel, int inOnMove = 0) {
		int tut_key = -1;
		// For gameplay states completion is not checked per tutorial id; the grid config decides
		// below whether completed levels block tutorials.
		bool completeOncePertutorial = true;
		switch(inState) {
		case UserInterfaceStates.GameScene:
		case UserInterfaceStates.TeamSelectionWithGoal:
		case UserInterfaceStates.TeamSelectionInGameplay: 
			completeOncePertutorial = false;
			break;	
		}
		Dictionary<string, object> tutDict = GetTutorialForUserInterface(inState);
		if (tutDict != null) {
			foreach (KeyValuePair<string, object> keyPair in tutDict) {
				Dictionary<string, object> profileDict = keyPair.Value as Dictionary<string, object>;
				bool tutRepetitve = true;
				switch(inState) {
				case UserInterfaceStates.GameScene:
				case UserInterfaceStates.TeamSelectionWithGoal:
				case UserInterfaceStates.TeamSelectionInGameplay: 
					// If the grid config call throws, tutorials are treated as non-repetitive, so
					// a completed current level skips them.
					try
					{
						tutRepetitve = RYGridConfigManger.Instance().IsTutorialRepetitive();
					}
					catch
					{
						tutRepetitve = false;
					}
					break;	
				}
				// Keys pass through Convert.ToInt16, so each must parse as a value within short
				// range or the call throws; the first check skips completed ids, the second skips
				// every entry once the current level's tutorial is done.
				if (completeOncePertutorial && RYUserConfigManager.SharedInstance().HasCompletedTutorial(Convert.ToInt16(keyPair.Key)))
				{
					continue;
				}
				else if (!tutRepetitve && RYUserConfigManager.SharedInstance().IsTutorialCompletedForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL))
				{
					continue;
				}
				object lObjTemp = GetTutorialParamValue(inState, TutorialParam.etutLevelNo, Convert.ToInt16(keyPair.Key));
				object lObjTemp2 = GetTutorialParamValue(inState, TutorialParam.eTutMatchOnMove, Convert.ToInt16(keyPair.Key));
				// Missing lvl_no and on_move both default to 0, e.g. inLevel 5 with the default
				// inOnMove 0 matches an entry with lvl_no 5 and no on_move.
				int lIntLevelNo = lObjTemp == null ? 0 : Convert.ToInt32(lObjTemp);
				int lIntOnMove = lObjTemp2 == null ? 0 : Convert.ToInt32(lObjTemp2);
				if (inLevel == lIntLevelNo && inOnMove == lIntOnMove) {
					// Returns the first match in dictionary enumeration order and stops looking.
					tut_key = Convert.ToInt16(keyPair.Key);
					break;
				}
			}
		}	
		return tut_key;
	}
	public int CheckForBoosterTutorials(UserInterfaceStates inState, IngredientBoosters inBooster){
		int key = -1;
		// The id is the state value followed by the booster value as digits, e.g. state 3 and
		// booster 12 give "312", then 312.
		string index = ((int)inState).ToString ()+ ((int)inBooster).ToString();
		int tut_key = Convert.ToInt32(index);
		Dictionary<string, object> tutDict = GetTutorialForUserInterface(inState);
		// Only the id's presence is checked; unlike blockers, the level is not compared.
		if (tutDict != null && tutDict.ContainsKey(index)) {
			key = tut_key;
			}
		return key;
	}
	public int CheckForBlockerTutorials(UserInterfaceStates inState, IngredientBlockers inBlocker){
		int key = -1;
		// Same digit concatenation as for boosters, using the blocker value.
		string index = ((int)inState).ToString ()+ ((int)inBlocker).ToString();
		int tut_key = Convert.ToInt32(index);
		Dictionary<string, object> tutDict = GetTutorialForUserInterface(inState);
		if (tutDict != null && tutDict.ContainsKey(index)) {
			object lobjTemp = GetTutorialParamValue(inState, TutorialParam.etutLevelNo, tut_key);
			// A missing lvl_no gives -1, which matches only if the current level is -1.
			int level = lobjTemp == null ? -1 : Convert.ToInt32(lobjTemp);
			if(level == RYGamePlayer.SharedInstance().CURRENT_LEVEL){
				key = tut_key;
			}
		}
		return key;
	}
	public UserInterfaceStates GetUserInterfaceForTutorial(int tutId){
		UserInterfaceStates uiSta = UserInterfaceStates.NoState;
		// Returns the first state, in Enum.GetValues order, whose table contains the id; NoState
		// if none does.
		foreach(UserInterfaceStates temp in Enum.GetValues(typeof(UserInterfaceStates))){
			Dictionary<string, object> tutDict = GetTutorialForUserInterface(temp);
			if (tutDict != null && tutDict.ContainsKey(tutId.ToString())) {
				uiSta = temp;
				break;
			}
		}
		return uiSta;
	}
	public RYTutorialDetail GetTutorialDetails(UserInterfaceStates inState, int tutID){
		RYTutorialDetail tut = null;
		Dictionary<string, object> tutDict = GetTutorialForUserInterface(inState);
		if (tutDict != null && tutDict.ContainsKey(tutID.ToString())) {
			object tempobj = GetTutorialParamValue(inState, TutorialParam.eTutNexIdParam, tutID);
			// Each absent parameter falls back to its own default: 0 for next id, type and force
			// type, -1 for level, image and text alignment.
			int next_id = tempobj == null ? 0 : Convert.ToInt32(tempobj);
			tempobj = GetTutorialParamValue(inState, TutorialParam.etutLevelNo, tutID);
			int level_no = tempobj == null ? -1 : Convert.ToInt32(tempobj);
			tempobj = GetTutorialParamValue(inState, TutorialParam.eTutType, tutID);
			TutorialType tut_type = (TutorialType)(tempobj == null ? 0 : Convert.ToInt32(tempobj));
			tempobj = GetTutorialParamValue(inState, TutorialParam.eTutForceType, tutID);
			MandatoryLevel mandatoryLevel = (MandatoryLevel)(tempobj == null ? 0 : Convert.ToInt32(tempobj));
			tempobj = GetTutorialParamValue(inState, TutorialParam.eTutRequireGesture, tutID);
			// Absent means true, and any nonzero number means true; the same rule is used for
			// requireChef and enableRevMatch.
			bool requireGesture = Convert.ToBoolean(tempobj == null ? 1: Convert.ToInt32(tempobj));
			tempobj = GetTutorialParamValue(inState, TutorialParam.eTutTitle, tutID);
			string title = tempobj == null ? string.Empty : tempobj.ToString();
			tempobj = GetTutorialParamValue(inState, TutorialParam.eTutDescription, tutID);
			string description = tempobj == null ? string.Empty : tempobj.ToString();
			// For this one id the description is used as a localization key and format string,
			// with the localized "android" string inserted as its first argument.
			if(tutID == 121)
			{
				description = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString(description), RYLocalizationManager.SharedInstance().getLocalizedString("android"));
			}
			tempobj = GetTutorialParamValue(inState, TutorialParam.eTutImage, tutID);
			int imageId = tempobj == null ? -1 : Convert.ToInt32(tempobj);
			tempobj = GetTutorialParamValue(inState, TutorialParam.eRequireChef, tutID);
			bool requireChef = Convert.ToBoolean(tempobj == null ? 1 : Convert.ToInt32(tempobj));
			tempobj = GetTutorialParamValue(inState, TutorialParam.eTutChefAlignment, tutID);
			TutorialPositions chefAlignment = (TutorialPositions)(tempobj == null ? 0 : Convert.ToInt32(tempobj));
			tempobj = GetTutorialParamValue(inState, TutorialParam.eTutTextAlignment, tutID);
			Positions textAlignment = (Positions)(tempobj == null ? -1 : Convert.ToInt32(tempobj));
			tempobj = GetTutorialParamValue(inState, TutorialParam.eTutMatchCells, tutID);
			// Null when absent or when the stored value is not a List<object>.
			List<object> matchCells = tempobj == null ? null : tempobj as List<object>;
			tempobj = GetTutorialParamValue(inState, TutorialParam.eChefId, tutID);
			int chef_id = tempobj == null ? 201 : Convert.ToInt32(tempobj);
			tempobj = GetTutorialParamValue(inState, TutorialParam.mReverseMatch, tutID);
			bool enableRevMatch = Convert.ToBoolean(tempobj == null ? 1 : Convert.ToInt32(tempobj));
			tut = new RYTutorialDetail(tutID, matchCells, next_id, level_no, tut_type, mandatoryLevel, requireGesture, title, description, imageId, chefAlignment, textAlignment, requireChef, chef_id, enableRevMatch);
		}
		return tut;
	}
	public void UpdateTutorialConfig() {
		// Re-reads the config reference, since the instance otherwise keeps the one taken in the
		// constructor.
		mTutorialDetails = RYConfigManager.SharedInstance ().TutorialDetails;
	}
}
