/*
 * Turns an IngredientsType into a display Color for many screen elements. Each public getter picks
 * a hex string for the type in a switch and passes it to HexToColor. HexToColor parses red, green
 * and blue and sets alpha to fully opaque or, on request, fully clear. The single instance is
 * created on the first SharedInstance call and reused afterwards. It holds no other state, so the
 * getters can be called in any order, and each call builds a new Color.
 */
using UnityEngine;
using Almevia;
using System.Globalization;

public class RYColorDataManager{
	
	/// <summary>
	/// Null until the first SharedInstance call, which fills it once.
	/// </summary>
	private static RYColorDataManager m_globalInstance;

	/// <summary>
	/// Later calls return the same cached object without allocating.
	/// </summary>
	public static RYColorDataManager SharedInstance(){
		if (m_globalInstance == null) {
			m_globalInstance = new RYColorDataManager ();
		}
		return m_globalInstance;
	}

	/// <summary>
	/// Reads only characters 0 to 5 as three hex byte pairs, so anything after the sixth, such as a
	/// trailing "FF", is ignored, and alpha comes only from withoutAlpha: 255 when false, 0 when
	/// true. Example: "ecffe3" gives r=236, g=255, b=227, a=255, and converting Color32 to Color
	/// divides each by 255, giving about (0.925, 1, 0.890, 1). A string shorter than six characters
	/// makes Substring throw ArgumentOutOfRangeException, and non-hex digits make byte.Parse throw
	/// FormatException.
	/// </summary>
	Color HexToColor(string hex,bool withoutAlpha = false) 
	{
		byte r = byte.Parse(hex.Substring(0,2), NumberStyles.HexNumber);
		byte g = byte.Parse(hex.Substring(2,2), NumberStyles.HexNumber);
		byte b = byte.Parse(hex.Substring(4,2), NumberStyles.HexNumber);
		Color color;
		// The default false keeps full opacity; true returns the same RGB with alpha 0.
		if (!withoutAlpha) 
		{
			color = new Color32 (r, g, b, 255);
		}
		else 
		{
			color = new Color32 (r, g, b, 0);
		}
		return color;
	}

	public Color GetDefalultColor(){
		// Opaque white, 255 on each channel.
		return HexToColor ("ffffff");
	}

	public Color GetChefUnlockDullColor(){
		// The trailing "FF" is not read; the result is opaque grey at 170, 170, 170.
		return HexToColor ("AAAAAAFF");
	}

	public Color GetChefUpgradePatternBgColor(IngredientsType ingredientsType){
		// Starts empty, so an IngredientsType with no case reaches HexToColor with an empty string
		// and throws; every getter below that starts with string.Empty behaves the same way.
		string hexValue = string.Empty;
		switch (ingredientsType) {
		case IngredientsType.eVeggies:
			hexValue = "ecffe3";
			break;
		case IngredientsType.eMilkProducts:
			hexValue = "fefee2";
			break;
		// eFruits falls through to eSpices, so both types get fff5ed here.
		case IngredientsType.eFruits:
		case IngredientsType.eSpices:
			hexValue = "fff5ed";
			break;
		case IngredientsType.eMeat:
			hexValue = "fff1f5";
			break;
		}
		return HexToColor (hexValue);
	}

	/// <summary>
	/// Example: eMilkProducts gives "ffe060", which parses to r=255, g=224, b=96 with alpha 255.
	/// </summary>
	public Color GetChefScreenDotPatternColor(IngredientsType ingredientsType){
		string hexValue = string.Empty;
		switch (ingredientsType) {
		case IngredientsType.eVeggies:
			hexValue = "98ff9a";
			break;
		case IngredientsType.eMilkProducts:
			hexValue = "ffe060";
			break;
		case IngredientsType.eFruits:
			hexValue = "ff6d6c";
			break;
		case IngredientsType.eSpices:
			hexValue = "f3a071";
			break;
		case IngredientsType.eMeat:
			hexValue = "ffa8cd";
			break;
		}
		return HexToColor (hexValue);
	}

	/// <summary>
	/// Each value has eight digits, but only the first six set the colour; the trailing "FF" is
	/// skipped and alpha stays 255.
	/// </summary>
	public Color GetChefScreenGradientColor(IngredientsType ingredientsType){
		string hexValue = string.Empty;
		switch (ingredientsType) {
		case IngredientsType.eVeggies:
			hexValue = "0E5C42FF";
			break;
		case IngredientsType.eMilkProducts:
			hexValue = "BF7A27FF";
			break;
		case IngredientsType.eFruits:
			hexValue = "5A1547FF";
			break;
		case IngredientsType.eSpices:
			hexValue = "560F0FFF";
			break;
		case IngredientsType.eMeat:
			hexValue = "A53538FF";
			break;
		}
		return HexToColor (hexValue);
	}

	/// <summary>
	/// Example: eSpices gives "E6A67FFF", which is read as E6, A6, 7F, that is r=230, g=166, b=127.
	/// </summary>
	public Color GetChefDescriptionColor(IngredientsType ingredientsType){
		string hexValue = string.Empty;
		switch (ingredientsType) {
		case IngredientsType.eVeggies:
			hexValue = "98FF9AFF";
			break;
		case IngredientsType.eMilkProducts:
			hexValue = "FFFF9FFF";
			break;
		case IngredientsType.eFruits:
			hexValue = "FB8B8BFF";
			break;
		case IngredientsType.eSpices:
			hexValue = "E6A67FFF";
			break;
		case IngredientsType.eMeat:
			hexValue = "F6B5F5FF";
			break;
		}
		return HexToColor (hexValue);
	}

	/// <summary>
	/// The eVeggies, eMilkProducts and eSpices values match GetChefBoosterDescriptionColor; only
	/// eFruits and eMeat differ.
	/// </summary>
	public Color GetChefBoosterNameColor(IngredientsType ingredientsType){
		string hexValue = string.Empty;
		switch (ingredientsType) {
		case IngredientsType.eVeggies:
			hexValue = "B6FFC0FF";
			break;
		case IngredientsType.eMilkProducts:
			hexValue = "F3FF9EFF";
			break;
		case IngredientsType.eFruits:
			hexValue = "FFB2B2FF";
			break;
		case IngredientsType.eSpices:
			hexValue = "FFB88DFF";
			break;
		case IngredientsType.eMeat:
			hexValue = "FF98D6FF";
			break;
		}
		return HexToColor (hexValue);
	}

	/// <summary>
	/// Same pattern: eight-digit strings, six digits parsed, opaque result.
	/// </summary>
	public Color GetChefBgInfoGradient(IngredientsType ingredientsType){
		string hexValue = string.Empty;
		switch (ingredientsType) {
		case IngredientsType.eVeggies:
			hexValue = "D8FF8DFF";
			break;
		case IngredientsType.eMilkProducts:
			hexValue = "FFF2BFFF";
			break;
		case IngredientsType.eFruits:
			hexValue = "FFACACFF";
			break;
		case IngredientsType.eSpices:
			hexValue = "FFC498FF";
			break;
		case IngredientsType.eMeat:
			hexValue = "FFC1E1FF";
			break;
		}
		return HexToColor (hexValue);
	}

	public Color GetChefBoosterDescriptionColor(IngredientsType ingredientsType){
		string hexValue = string.Empty;
		switch (ingredientsType) {
		case IngredientsType.eVeggies:
			hexValue = "B6FFC0FF";
			break;
		case IngredientsType.eMilkProducts:
			hexValue = "F3FF9EFF";
			break;
		case IngredientsType.eFruits:
			hexValue = "FF8383FF";
			break;
		case IngredientsType.eSpices:
			hexValue = "FFB88DFF";
			break;
		case IngredientsType.eMeat:
			hexValue = "FFCEECFF";
			break;
		}
		return HexToColor (hexValue);
	}

	/// <summary>
	/// Mixes six- and eight-digit values; both parse to an opaque colour because only six digits
	/// are read.
	/// </summary>
	public Color GetChefScreenTextColor(IngredientsType ingredientsType){
		string hexValue = string.Empty;
		switch (ingredientsType) {
		case IngredientsType.eVeggies:
			// The same value as eVeggies in GetChefScreenDotPatternColor, so the two match for
			// that type.
			hexValue = "98ff9a";
			break;
		case IngredientsType.eMilkProducts:
			hexValue = "E9FF53FF";
			break;
		case IngredientsType.eFruits:
			hexValue = "FF7070FF";
			break;
		case IngredientsType.eSpices:
			hexValue = "E6A67FFF";
			break;
		case IngredientsType.eMeat:
			hexValue = "FF9CF0FF";
			break;
		}
		return HexToColor (hexValue);
	}

	/// <summary>
	/// Example: eVeggies gives "478A23FF", which parses to r=71, g=138, b=35.
	/// </summary>
	public Color GetChefScreenCardPanelColor(IngredientsType ingredientsType){
		string hexValue = string.Empty;
		switch (ingredientsType) {
		case IngredientsType.eVeggies:
			hexValue = "478A23FF";
			break;
		case IngredientsType.eMilkProducts:
			hexValue = "8F8400FF";
			break;
		case IngredientsType.eFruits:
			hexValue = "944136FF";
			break;
		case IngredientsType.eSpices:
			hexValue = "79522FFF";
			break;
		case IngredientsType.eMeat:
			hexValue = "97475FFF";
			break;
		}
		return HexToColor (hexValue);
	}


	/// <summary>
	/// Example: eFruits gives "e05a59", which parses to r=224, g=90, b=89 at full opacity.
	/// </summary>
	public Color GetCardBasePanelColor(IngredientsType ingredientsType){
		string hexValue = string.Empty;
		switch (ingredientsType) {
		case IngredientsType.eVeggies:
			hexValue = "6d9c54";
			break;
		case IngredientsType.eMilkProducts:
			hexValue = "f6e57e";
			break;
		case IngredientsType.eFruits:
			hexValue = "e05a59";
			break;
		case IngredientsType.eSpices:
			hexValue = "d98758";
			break;
		case IngredientsType.eMeat:
			hexValue = "f986a7";
			break;
		}
		return HexToColor (hexValue);
	}

	public Color GetInfoBasePanelColor(IngredientsType ingredientsType){
		string hexValue = string.Empty;
		switch (ingredientsType) {
		case IngredientsType.eVeggies:
			hexValue = "809c74";
			break;
		case IngredientsType.eMilkProducts:
			hexValue = "a1a075";
			break;
		case IngredientsType.eFruits:
			hexValue = "cf6766";
			break;
		case IngredientsType.eSpices:
			hexValue = "a5826e";
			break;
		case IngredientsType.eMeat:
			hexValue = "ba8191";
			break;
		}
		return HexToColor (hexValue);
	}

	/// <summary>
	/// eMeat here uses 9c5f70, the same value as eMeat in GetScoreChefLineBaseAndTintColor.
	/// </summary>
	public Color GetChafGlowLineColor(IngredientsType ingredientsType){
		string hexValue = string.Empty;
		switch (ingredientsType) {
		case IngredientsType.eVeggies:
			hexValue = "a4ff5c";
			break;
		case IngredientsType.eMilkProducts:
			hexValue = "fffd56";
			break;
		case IngredientsType.eFruits:
			hexValue = "ff3235";
			break;
		case IngredientsType.eSpices:
			hexValue = "ff812f";
			break;
		case IngredientsType.eMeat:
			hexValue = "9c5f70";
			break;
		}
		return HexToColor (hexValue);
	}

	/// <summary>
	/// Lower-case digits parse the same as upper-case, because NumberStyles.HexNumber accepts both.
	/// </summary>
	public Color GetHeaderBaseColor(IngredientsType ingredientsType){
		string hexValue = string.Empty;
		switch (ingredientsType) {
		case IngredientsType.eVeggies:
			hexValue = "c7f5af";
			break;
		case IngredientsType.eMilkProducts:
			// The same value as eMilkProducts in GetInfoBoosterTitleBaseColor and
			// GetInfoBoosterBorderColor.
			hexValue = "fbeda0";
			break;
		case IngredientsType.eFruits:
			hexValue = "ffb5b4";
			break;
		case IngredientsType.eSpices:
			hexValue = "ffcfb4";
			break;
		case IngredientsType.eMeat:
			hexValue = "ffcad9";
			break;
		}
		return HexToColor (hexValue);
	}

	public Color GetHeaderBorderColor(IngredientsType ingredientsType){
		string hexValue = string.Empty;
		switch (ingredientsType) {
		case IngredientsType.eVeggies:
			hexValue = "83cc47";
			break;
		case IngredientsType.eMilkProducts:
			hexValue = "f9da5e";
			break;
		case IngredientsType.eFruits:
			hexValue = "f86565";
			break;
		case IngredientsType.eSpices:
			hexValue = "f69a65";
			break;
		case IngredientsType.eMeat:
			hexValue = "ff92b1";
			break;
		}
		return HexToColor (hexValue);
	}

	/// <summary>
	/// The parameter is not read, so every type gets opaque black.
	/// </summary>
	public Color GetLockChefColor(IngredientsType ingredientsType){
		return HexToColor ("000000");
	}

	/// <summary>
	/// Example: eSpices gives "8f674d", which parses to r=143, g=103, b=77.
	/// </summary>
	public Color GetScoreChefLineBaseAndTintColor(IngredientsType ingredientsType){
		string hexValue = string.Empty;
		switch (ingredientsType) {
		case IngredientsType.eVeggies:
			hexValue = "667f5b";
			break;
		case IngredientsType.eMilkProducts:
			hexValue = "7f7d5b";
			break;
		case IngredientsType.eFruits:
			hexValue = "946666";
			break;
		case IngredientsType.eSpices:
			hexValue = "8f674d";
			break;
		case IngredientsType.eMeat:
			hexValue = "9c5f70";
			break;
		}
		return HexToColor (hexValue);
	}

	public Color GetChefScreenBadgeInfoColor(IngredientsType ingredientsType){
		string hexValue = string.Empty;
		switch (ingredientsType) {
		case IngredientsType.eVeggies:
			hexValue = "64baa7";
			break;
		case IngredientsType.eMilkProducts:
			hexValue = "ffe360";
			break;
		case IngredientsType.eFruits:
			hexValue = "dd6c84";
			break;
		case IngredientsType.eSpices:
			hexValue = "bc886c";
			break;
		case IngredientsType.eMeat:
			hexValue = "fe75bb";
			break;
		}
		return HexToColor (hexValue);
	}

	/// <summary>
	/// Example: eVeggies gives "a4bb81", which parses to r=164, g=187, b=129.
	/// </summary>
	public Color GetInnerRingShadowColor(IngredientsType ingredientsType){
		string hexValue = string.Empty;
		switch (ingredientsType) {
		case IngredientsType.eVeggies:
			hexValue = "a4bb81";
			break;
		case IngredientsType.eMilkProducts:
			hexValue = "bfc081";
			break;
		case IngredientsType.eFruits:
			hexValue = "cd9b9a";
			break;
		case IngredientsType.eSpices:
			hexValue = "bdaa9c";
			break;
		case IngredientsType.eMeat:
			hexValue = "c4a1ab";
			break;
		}
		return HexToColor (hexValue);
	}

	/// <summary>
	/// eSpices has eight digits and the rest have six; each result is opaque.
	/// </summary>
	public Color GetSkillCardNameHolderColor(IngredientsType ingredientsType){
		string hexValue = string.Empty;
		switch (ingredientsType) {
		case IngredientsType.eVeggies:
			hexValue = "4C7D3F";
			break;
		case IngredientsType.eMilkProducts:
			hexValue = "9B874A";
			break;
		case IngredientsType.eFruits:
			hexValue = "98403F";
			break;
		case IngredientsType.eSpices:
			hexValue = "624027FF";
			break;
		case IngredientsType.eMeat:
			hexValue = "A65476";
			break;
		}
		return HexToColor (hexValue);
	}

	/// <summary>
	/// Example: eMeat gives "F5AFC5", which parses to r=245, g=175, b=197.
	/// </summary>
	public Color GetSkillCardNameColor(IngredientsType ingredientsType){
		string hexValue = string.Empty;
		switch (ingredientsType) {
		case IngredientsType.eVeggies:
			hexValue = "B6F5AF";
			break;
		case IngredientsType.eMilkProducts:
			hexValue = "E6F5AF";
			break;
		case IngredientsType.eFruits:
			hexValue = "F5AFB6";
			break;
		case IngredientsType.eSpices:
			hexValue = "F5EDAF";
			break;
		case IngredientsType.eMeat:
			hexValue = "F5AFC5";
			break;
		}
		return HexToColor (hexValue);
	}

	public Color GetInfoBoosterTitleBaseColor(IngredientsType ingredientsType){
		string hexValue = string.Empty;
		switch (ingredientsType) {
		case IngredientsType.eVeggies:
			hexValue = "d3eec9";
			break;
		case IngredientsType.eMilkProducts:
			hexValue = "fbeda0";
			break;
		case IngredientsType.eFruits:
			hexValue = "ff9493";
			break;
		case IngredientsType.eSpices:
			hexValue = "fad0d0";
			break;
		case IngredientsType.eMeat:
			hexValue = "f5a5bc";
			break;
		}
		return HexToColor (hexValue);
	}

	/// <summary>
	/// eSpices and eMeat both use f8d6d6, and eFruits repeats its GetInfoBoosterTitleBaseColor
	/// value.
	/// </summary>
	public Color GetInfoBoosterBorderColor(IngredientsType ingredientsType){
		string hexValue = string.Empty;
		switch (ingredientsType) {
		case IngredientsType.eVeggies:
			hexValue = "e2ffd6";
			break;
		case IngredientsType.eMilkProducts:
			hexValue = "fbeda0";
			break;
		case IngredientsType.eFruits:
			hexValue = "ff9493";
			break;
		case IngredientsType.eSpices:
			hexValue = "f8d6d6";
			break;
		case IngredientsType.eMeat:
			hexValue = "f8d6d6";
			break;
		}
		return HexToColor (hexValue);
	}

	/// <summary>
	/// Example: eFruits gives "d65455", which parses to r=214, g=84, b=85.
	/// </summary>
	public Color GetInfoBoosterNameColor(IngredientsType ingredientsType){
		string hexValue = string.Empty;
		switch (ingredientsType) {
		case IngredientsType.eVeggies:
			hexValue = "618140";
			break;
		case IngredientsType.eMilkProducts:
			hexValue = "b9a450";
			break;
		case IngredientsType.eFruits:
			hexValue = "d65455";
			break;
		case IngredientsType.eSpices:
			hexValue = "a47a7a";
			break;
		case IngredientsType.eMeat:
			hexValue = "b37c8c";
			break;
		}
		return HexToColor (hexValue);
	}

	public Color GetInfoBoosterDescriptionColor(IngredientsType ingredientsType){
		string hexValue = string.Empty;
		switch (ingredientsType) {
		case IngredientsType.eVeggies:
			hexValue = "699c59";
			break;
		case IngredientsType.eMilkProducts:
			hexValue = "b9ad6c";
			break;
		case IngredientsType.eFruits:
			hexValue = "ee7172";
			break;
		case IngredientsType.eSpices:
			hexValue = "c09494";
			break;
		case IngredientsType.eMeat:
			hexValue = "c992a2";
			break;
		}
		return HexToColor (hexValue);
	}

	/// <summary>
	/// Example: eVeggies gives "4cae09", which parses to r=76, g=174, b=9.
	/// </summary>
	public Color GetInfoBoosterLevelColor(IngredientsType ingredientsType){
		string hexValue = string.Empty;
		switch (ingredientsType) {
		case IngredientsType.eVeggies:
			hexValue = "4cae09";
			break;
		case IngredientsType.eMilkProducts:
			hexValue = "d1b412";
			break;
		case IngredientsType.eFruits:
			hexValue = "f44243";
			break;
		case IngredientsType.eSpices:
			hexValue = "c37560";
			break;
		case IngredientsType.eMeat:
			hexValue = "e97597";
			break;
		}
		return HexToColor (hexValue);
	}

	/// <summary>
	/// Example: eMilkProducts gives "e3c104", which parses to r=227, g=193, b=4.
	/// </summary>
	public Color GetInfoScreenRayColor(IngredientsType ingredientsType){
		string hexValue = string.Empty;
		switch (ingredientsType) {
		case IngredientsType.eVeggies:
			hexValue = "6cca45";
			break;
		case IngredientsType.eMilkProducts:
			hexValue = "e3c104";
			break;
		case IngredientsType.eFruits:
			hexValue = "ff6a6a";
			break;
		case IngredientsType.eSpices:
			hexValue = "c9735c";
			break;
		case IngredientsType.eMeat:
			hexValue = "ed698e";
			break;
		}
		return HexToColor (hexValue);
	}

	/// <summary>
	/// Every branch is parsed with withoutAlpha set to true.
	/// </summary>
	public Color GetNewChefOpenGlowOuter(IngredientsType ingredientsType){
		string hexValue = string.Empty;
		switch (ingredientsType) {
		case IngredientsType.eVeggies:
			hexValue = "FFFA5A";
			break;
		case IngredientsType.eMilkProducts:
			hexValue = "FFF85A";
			break;
		case IngredientsType.eFruits:
			hexValue = "FF6B5A";
			break;
		case IngredientsType.eSpices:
			hexValue = "FB8C00";
			break;
		case IngredientsType.eMeat:
			hexValue = "FFE3E3";
			break;
		}
		// The returned alpha is 0 for every type; only the RGB differs by type.
		return HexToColor (hexValue, true);
	}

	public Color GetNewChefOpenGlowInner(IngredientsType ingredientsType){
		// Starts as white instead of empty, so a type with no case gets white instead of an
		// exception; eVeggies and eMilkProducts set the same white explicitly.
		string hexValue = "FFFFFF";
		switch (ingredientsType) {
		case IngredientsType.eVeggies:
			hexValue = "FFFFFF";
			break;
		case IngredientsType.eMilkProducts:
			hexValue = "FFFFFF";
			break;
		case IngredientsType.eFruits:
			hexValue = "FFF3B0";
			break;
		case IngredientsType.eSpices:
			hexValue = "FFF49A";
			break;
		case IngredientsType.eMeat:
			hexValue = "FFFEDB";
			break;
		}
		// Alpha is 0 here too, as in GetNewChefOpenGlowOuter.
		return HexToColor (hexValue, true);
	}

	public Color GetNewChefOpenChefNameAtUnlock(IngredientsType ingredientsType){
		// Defaults to the eVeggies value, so a type with no case returns that colour instead of
		// throwing.
		string hexValue = "28A500";
		switch (ingredientsType) {
		case IngredientsType.eVeggies:
			hexValue = "28A500";
			break;
		case IngredientsType.eMilkProducts:
			hexValue = "D0A109";
			break;
		case IngredientsType.eFruits:
			hexValue = "FF0001";
			break;
		case IngredientsType.eSpices:
			hexValue = "784B34";
			break;
		case IngredientsType.eMeat:
			hexValue = "FF6BE8";
			break;
		}
		// Parsed without the flag, so unlike the two glow getters above, this result is opaque.
		return HexToColor (hexValue);
	}

	/// <summary>
	/// Example: eMilkProducts gives "8B8000", which parses to r=139, g=128, b=0.
	/// </summary>
	public Color GetChefInfoAlphaLayerColor(IngredientsType ingredientsType){
		string hexValue = string.Empty;
		switch (ingredientsType) {
		case IngredientsType.eVeggies:
			hexValue = "458523";
			break;
		case IngredientsType.eMilkProducts:
			hexValue = "8B8000";
			break;
		case IngredientsType.eFruits:
			hexValue = "8E4035";
			break;
		case IngredientsType.eSpices:
			hexValue = "74502E";
			break;
		case IngredientsType.eMeat:
			hexValue = "94445C";
			break;
		}
		return HexToColor (hexValue);
	}

	public Color GetNewChefOpenUnlockTextColor(IngredientsType ingredientsType){
		string hexValue = string.Empty;
		// The type is never read, so every call returns opaque white.
		hexValue = "FFFFFF";
		return HexToColor (hexValue);
	}
}
