namespace Almevia
{
	/// <summary>
	/// Keys of the data dictionary that RYSimpleDialogue.DisplaySimpleDialogue reads.
	/// </summary>
	public static class AlertDataFields
	{
		public const string eALERT_TYPE = "alert_type";
		public const string eTITLE = "title";
		public const string eDESC = "desc";
		public const string eUSER_COMUNICATION_DATA = "user_comunication_data";
	}
}
