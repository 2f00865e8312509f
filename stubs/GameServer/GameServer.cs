// Stand-in for the game's server (the client API that RYServerInterface posts its requests to). It runs in this
// process and is reached through the engine stand-in's request path (stubs/UnityEngine/Networking.cs) at the address
// that the GAME_SERVER_URL setting names, on this machine; GAME_NETWORK_CHECK names the address that the game's
// internet check pings and fetches. Start() points both at this machine when they are unset. It reads the posted form
// (message_type and the JSON "data" that RYServerInterface builds) and answers in the form RYServerInterface reads:
// the server time from this machine's clock (moved on by ClockOffset: a test's own call, or the setting
// GAME_SERVER_CLOCK_OFFSET, e.g. 1.00:00:00 for a day on), and for every other request
// the plain answer that means "nothing there": no announcements, gifts, friends, saved progress or config change, and
// no offer or receipt is ever redeemed. Each request it answers is logged (GAME_LOG=1).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json;

public static class GameServer
{
	public static TimeSpan ClockOffset { get; set; } = TimeSpan.Parse(Environment.GetEnvironmentVariable("GAME_SERVER_CLOCK_OFFSET") ?? "0");

	public static void Start()
	{
		if (Environment.GetEnvironmentVariable("GAME_SERVER_URL") == null)
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1/client/api");
		if (Environment.GetEnvironmentVariable("GAME_NETWORK_CHECK") == null)
			Environment.SetEnvironmentVariable("GAME_NETWORK_CHECK", "127.0.0.1");
	}

	// The server answers at the scheme, host and port of its address, when that is this machine.
	internal static bool Serves(string url)
	{
		return Uri.TryCreate(Environment.GetEnvironmentVariable("GAME_SERVER_URL"), UriKind.Absolute, out Uri address)
			&& (address.Host == "127.0.0.1" || address.Host == "localhost")
			&& Uri.TryCreate(url, UriKind.Absolute, out Uri u) && u.GetLeftPart(UriPartial.Authority) == address.GetLeftPart(UriPartial.Authority);
	}

	// The message types and statuses as the game numbers them.
	static Type GameEnum(string name) { return Type.GetType("Almevia." + name + ", Game"); }

	internal static (byte[] data, string error, long code) Answer(string method, byte[] body)
	{
		if (method != "POST")
			return (new byte[0], null, 200L);
		Dictionary<string, string> form = Encoding.UTF8.GetString(body).Split('&').Select(f => f.Split('='))
			.ToDictionary(f => Uri.UnescapeDataString(f[0]), f => Uri.UnescapeDataString(f.Length > 1 ? f[1] : ""));
		int type = int.Parse(form["message_type"]);
		JsonElement message = JsonDocument.Parse(form["data"]).RootElement.GetProperty("message_data");
		object data = new Dictionary<string, object>();
		string status = "Success", name = Enum.GetName(GameEnum("eRequestMessageType"), type);
		UnityEngine.Debug.Log("Game server: " + name + " " + message);
		switch (name)
		{
			case "ServerTime":
				data = new Dictionary<string, object> { ["current_time"] = DateTimeOffset.UtcNow.Add(ClockOffset).ToUnixTimeSeconds() };
				break;
			case "GetAnnouncements":
				data = new Dictionary<string, object> { ["announcements"] = new object[0] };
				break;
			case "GameConfig":
				if (message.TryGetProperty("need_fingerprint", out _))
					data = new Dictionary<string, object> { ["fingerprint"] = new Dictionary<string, object>() };
				break;
			case "GetGifts":
				data = new Dictionary<string, object> { ["gifts"] = new object[0] };
				break;
			case "GetGiftCount":
				data = new Dictionary<string, object> { ["gift_count"] = 0, ["friend_ids"] = new object[0] };
				break;
			case "GetLeaderboard":
			case "GetLeaderboardForSpecialEvent":
				data = new Dictionary<string, object> { ["leaderboard"] = new object[0] };
				break;
			case "GetFriendLevels":
				data = new Dictionary<string, object> { ["friend_levels"] = new object[0] };
				break;
			case "RedeemFreeOffer":
			case "DeepLinkOffer":
			case "VerifyReceipt":
				status = "Failure";
				break;
		}
		var answer = new Dictionary<string, object>
		{
			["message_type"] = type,
			["message_data"] = new Dictionary<string, object> { ["status"] = (int)Enum.Parse(GameEnum("eResponseStatus"), status), ["data"] = data },
		};
		return (JsonSerializer.SerializeToUtf8Bytes(answer), null, 200L);
	}
}
