// Stand-in for the Unity engine: WWW, WWWForm, UnityWebRequest, AssetBundle and Caching. file://, plain paths and
// http://127.0.0.1 do real I/O, the game server's address is answered by its stand-in (stubs/GameServer); any other
// host fails as it does with no network.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	static class Transfer
	{
		static readonly HttpClient s_http = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };

		// Returns (bytes, error, http status). Runs at once: the caller sees it done on its next check.
		internal static (byte[] data, string error, long code) Fetch(string url, string method, byte[] body, string contentType)
		{
			try
			{
				if (GameServer.Serves(url)) return GameServer.Answer(method, body);
				if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) url = new Uri(url).LocalPath;
				if (!url.Contains("://"))
					return File.Exists(url) ? (File.ReadAllBytes(url), null, 200L) : (null, "Cannot connect to destination host", 0L);
				var uri = new Uri(url);
				if (uri.Host != "127.0.0.1" && uri.Host != "localhost") return (null, "Cannot resolve destination host", 0L);
				var req = new HttpRequestMessage(method == "POST" ? HttpMethod.Post : HttpMethod.Get, uri);
				if (body != null) { req.Content = new ByteArrayContent(body); req.Content.Headers.TryAddWithoutValidation("Content-Type", contentType); }
				using HttpResponseMessage resp = s_http.Send(req);
				byte[] data = resp.Content.ReadAsByteArrayAsync().Result;
				long code = (long)resp.StatusCode;
				return (data, code >= 400 ? "HTTP/1.1 " + code + " " + resp.ReasonPhrase : null, code);
			}
			catch (Exception e) { return (null, "Cannot connect to destination host: " + e.Message, 0L); }
		}
	}

	// Only this machine answers; any other address never replies, as with no network.
	public sealed class Ping
	{
		public bool isDone { get; private set; }
		public Ping(string address) { isDone = address == "127.0.0.1"; }
		public void DestroyPing() { isDone = false; }
	}

	public sealed class WWWForm
	{
		readonly List<string> m_fields = new List<string>();
		public void AddField(string fieldName, string value) { m_fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", m_fields)); } }
	}

	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly byte[] m_data;
		public string error { get; }
		/// <summary>
		/// The whole transfer runs inside the constructor, so the calling frame waits until it
		/// ends, unlike Unity's WWW, which downloads in the background.
		/// </summary>
		public override bool keepWaiting { get { return false; } }
		public WWW(string url) { (m_data, error, _) = Transfer.Fetch(url, "GET", null, null); }
		public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(m_data); }
		public void Dispose() { }
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? "").Replace("%20", "+"); }
		public static string UnEscapeURL(string s) { return Uri.UnescapeDataString((s ?? "").Replace('+', ' ')); }
	}

	public class AssetBundleCreateRequest : AsyncOperation
	{
		public AssetBundle assetBundle { get; internal set; }
	}

	// A bundle made from any bytes hands out blank placeholders by asset name.
	public sealed class AssetBundle : Object
	{
		readonly Dictionary<(string, Type), Object> m_assets = new Dictionary<(string, Type), Object>();
		internal AssetBundle(string source) { name = Path.GetFileNameWithoutExtension(source ?? ""); }
		public static AssetBundleCreateRequest LoadFromFileAsync(string path)
		{
			// Any existing file yields a bundle, whatever its bytes, and the request finishes at
			// once; Unity gives a null assetBundle for a file that is not a bundle.
			var r = new AssetBundleCreateRequest { assetBundle = File.Exists(path) ? new AssetBundle(path) : null };
			r.Finish();
			return r;
		}
		public Object LoadAsset(string n, Type type)
		{
			if (m_destroyed || string.IsNullOrEmpty(n)) return null;
			// An asset the start registers by name is handed out as what it is; any other by its extension, else as a prefab.
			if ((type == typeof(object) || type == typeof(Object)) && !Engine.s_assetBuilders.ContainsKey(n)) type = Resources.TypeFromName(n) ?? typeof(GameObject);
			if (!m_assets.TryGetValue((n, type), out Object o)) m_assets[(n, type)] = o = Resources.Placeholder(n, type, true);
			return o;
		}
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects) foreach (Object o in m_assets.Values) o.m_destroyed = true;
			m_destroyed = true;
		}
	}

	// The cache remembers URL and version for real, in a file under persistentDataPath.
	public static class Caching
	{
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "bundle-cache.txt"); } }
		static HashSet<string> Entries { get { return File.Exists(FilePath) ? new HashSet<string>(File.ReadAllLines(FilePath)) : new HashSet<string>(); } }
		internal static void Remember(string url, long version)
		{
			HashSet<string> e = Entries;
			if (e.Add(version + "\t" + url)) File.WriteAllLines(FilePath, e);
		}
		public static bool IsVersionCached(string url, int version) { return Entries.Contains(version + "\t" + url); }
		public static bool ClearCache() { File.Delete(FilePath); return true; }
	}
}

namespace UnityEngine.Networking
{
	public class DownloadHandler : IDisposable
	{
		internal byte[] m_data;
		public string text { get { return m_data == null ? null : Encoding.UTF8.GetString(m_data); } }
		public void Dispose() { }
	}
	public sealed class DownloadHandlerBuffer : DownloadHandler { }
	public sealed class DownloadHandlerAssetBundle : DownloadHandler
	{
		internal AssetBundle m_bundle;
		public static AssetBundle GetContent(UnityWebRequest www) { return (www.downloadHandler as DownloadHandlerAssetBundle)?.m_bundle; }
	}

	public sealed class UnityWebRequestAsyncOperation : AsyncOperation { }

	public class UnityWebRequest : IDisposable
	{
		readonly string m_url, m_method, m_contentType;
		readonly byte[] m_body;
		readonly uint? m_bundleVersion;
		long m_code;
		public DownloadHandler downloadHandler { get; set; }
		public bool disposeDownloadHandlerOnDispose { get; set; } = true;
		public bool disposeUploadHandlerOnDispose { get; set; } = true;
		public bool isDone { get; private set; }
		public string error { get; private set; }
		public bool isNetworkError { get { return error != null && m_code == 0; } }
		public bool isHttpError { get { return m_code >= 400; } }
		public float downloadProgress { get { return isDone ? 1f : 0f; } }
		UnityWebRequest(string url, string method, DownloadHandler handler, byte[] body, string contentType, uint? bundleVersion)
		{
			m_url = url; m_method = method; downloadHandler = handler; m_body = body; m_contentType = contentType; m_bundleVersion = bundleVersion;
		}
		public static UnityWebRequest Post(string uri, WWWForm form)
		{
			return new UnityWebRequest(uri, "POST", new DownloadHandlerBuffer(), form.data, "application/x-www-form-urlencoded", null);
		}
		/// <summary>
		/// The crc argument is ignored here; Unity checks a non-zero CRC against the downloaded
		/// bundle and fails on a mismatch.
		/// </summary>
		public static UnityWebRequest GetAssetBundle(string uri, uint version, uint crc)
		{
			return new UnityWebRequest(uri, "GET", new DownloadHandlerAssetBundle(), null, null, version);
		}

		// A cached bundle version needs no transfer, as in the engine's cache.
		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			var op = new UnityWebRequestAsyncOperation();
			byte[] data = new byte[0];
			if (m_bundleVersion == null || !Caching.IsVersionCached(m_url, (int)m_bundleVersion.Value))
			{
				string err;
				(data, err, m_code) = Transfer.Fetch(m_url, m_method, m_body, m_contentType);
				error = err;
				if (err == null && m_bundleVersion != null) Caching.Remember(m_url, m_bundleVersion.Value);
			}
			downloadHandler.m_data = data;
			// A bundle is made from the URL whatever bytes came back, even empty ones from the
			// cache path; Unity fails on data that is not a bundle.
			if (downloadHandler is DownloadHandlerAssetBundle ab && error == null) ab.m_bundle = new AssetBundle(m_url);
			isDone = true;
			op.Finish();
			return op;
		}
		/// <summary>
		/// An empty body: the dispose flags above are never read here, while Unity disposes the
		/// handlers they name.
		/// </summary>
		public void Dispose() { }
	}
}
