// Stand-in for MiniJSON: a real JSON reader and writer. Parsing is handed on to System.Text.Json and converted to
// Dictionary<string, object>, List<object>, string, long, double, bool and null, as MiniJSON gives them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		static readonly JsonDocumentOptions sOptions = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

		// Returns null for null or malformed text, as MiniJSON does.
		public static object Deserialize(string json)
		{
			if (json == null) return null;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json, sOptions)) return Convert(doc.RootElement);
			}
			catch (JsonException) { return null; }
		}

		static object Convert(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					var dict = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject()) dict[p.Name] = Convert(p.Value);
					return dict;
				case JsonValueKind.Array:
					var list = new List<object>();
					foreach (JsonElement item in e.EnumerateArray()) list.Add(Convert(item));
					return list;
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number:
					long l;
					if (e.TryGetInt64(out l)) return l;
					return e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}

		public static string Serialize(object obj)
		{
			using (var stream = new MemoryStream())
			{
				using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
					Write(writer, obj);
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		static void Write(Utf8JsonWriter w, object value)
		{
			if (value == null) { w.WriteNullValue(); return; }
			switch (value)
			{
				case string s: w.WriteStringValue(s); return;
				case bool b: w.WriteBooleanValue(b); return;
				case char c: w.WriteStringValue(c.ToString()); return;
				case float f: w.WriteRawValue(f.ToString("R", CultureInfo.InvariantCulture), true); return;
				case double d: w.WriteRawValue(d.ToString("R", CultureInfo.InvariantCulture), true); return;
				case decimal m: w.WriteNumberValue(m); return;
				case int or long or short or sbyte or byte or uint or ushort: w.WriteNumberValue(System.Convert.ToInt64(value)); return;
				case ulong ul: w.WriteNumberValue(ul); return;
				case IDictionary dict:
					w.WriteStartObject();
					foreach (DictionaryEntry entry in dict) { w.WritePropertyName(entry.Key.ToString()); Write(w, entry.Value); }
					w.WriteEndObject();
					return;
				case IEnumerable list:
					w.WriteStartArray();
					foreach (object item in list) Write(w, item);
					w.WriteEndArray();
					return;
				default: w.WriteStringValue(value.ToString()); return;
			}
		}
	}
}
