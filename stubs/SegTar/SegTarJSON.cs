// Stand-in for the SegTar analytics SDK's JSON helper: the same writer as the MiniJSON stand-in.
namespace SegTarJSON
{
	public static class Json
	{
		public static string Serialize(object obj) { return MiniJSON.Json.Serialize(obj); }
	}
}
