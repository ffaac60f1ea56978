// Stand-in for Facebook's MiniJSON: JSON text to plain objects, done with System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

namespace Facebook.MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			if (json == null) return null;
			// Malformed text throws JsonException here, while MiniJSON gives null.
			using (JsonDocument doc = JsonDocument.Parse(json)) return ToObject(doc.RootElement);
		}

		static object ToObject(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> dic = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject()) dic[p.Name] = ToObject(p.Value);
					return dic;
				case JsonValueKind.Array:
					List<object> list = new List<object>();
					foreach (JsonElement i in e.EnumerateArray()) list.Add(ToObject(i));
					return list;
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.TryGetInt64(out long l) ? l : (object)e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}
