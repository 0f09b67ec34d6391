// Stand-in for MiniJSON (the JSON reader): Json.Deserialize gives Dictionary<string,object>, List<object>,
// long, double, bool, string or null, as MiniJSON does. System.Text.Json does the parsing.
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		// Returns null for null or malformed text, like MiniJSON.
		public static object Deserialize(string json)
		{
			if (json == null)
				return null;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json))
					return ToObject(doc.RootElement);
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static object ToObject(JsonElement elem)
		{
			switch (elem.ValueKind)
			{
			case JsonValueKind.Object:
				Dictionary<string, object> dic = new Dictionary<string, object>();
				foreach (JsonProperty prop in elem.EnumerateObject())
					dic[prop.Name] = ToObject(prop.Value);
				return dic;
			case JsonValueKind.Array:
				List<object> list = new List<object>();
				foreach (JsonElement item in elem.EnumerateArray())
					list.Add(ToObject(item));
				return list;
			case JsonValueKind.String:
				return elem.GetString();
			case JsonValueKind.Number:
				// Like MiniJSON: a number with no '.', 'e' or 'E' is a long, any other a double.
				string strRaw = elem.GetRawText();
				long lValue;
				if (strRaw.IndexOfAny(new char[] { '.', 'e', 'E' }) < 0 && long.TryParse(strRaw, NumberStyles.Integer, CultureInfo.InvariantCulture, out lValue))
					return lValue;
				return elem.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
			}
		}
	}
}
