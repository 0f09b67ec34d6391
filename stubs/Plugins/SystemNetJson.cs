// Stand-in for the System.Net.Json library (JSON writer): the members the game's scripts call.
// ToString() gives compact JSON text of the values added, in the order they were added.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace System.Net.Json
{
	public abstract class JsonObject
	{
		public string Name;

		protected JsonObject(string name)
		{
			Name = name;
		}

		// The value as JSON text.
		public abstract string ValueText();
	}

	public class JsonStringValue : JsonObject
	{
		public string Value;

		public JsonStringValue(string name, string value) : base(name)
		{
			Value = value;
		}

		public override string ValueText()
		{
			return (Value == null) ? "null" : System.Text.Json.JsonSerializer.Serialize(Value);
		}
	}

	public class JsonNumericValue : JsonObject
	{
		public double Value;

		public JsonNumericValue(string name, double value) : base(name)
		{
			Value = value;
		}

		public override string ValueText()
		{
			return Value.ToString("R", CultureInfo.InvariantCulture);
		}
	}

	public class JsonBooleanValue : JsonObject
	{
		public bool Value;

		public JsonBooleanValue(string name, bool value) : base(name)
		{
			Value = value;
		}

		public override string ValueText()
		{
			return Value ? "true" : "false";
		}
	}

	public class JsonObjectCollection
	{
		List<JsonObject> m_listItem = new List<JsonObject>();

		public void Add(JsonObject item)
		{
			m_listItem.Add(item);
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("{");
			for (int i = 0; i < m_listItem.Count; i++)
			{
				if (i > 0)
					sb.Append(',');
				sb.Append(System.Text.Json.JsonSerializer.Serialize(m_listItem[i].Name ?? string.Empty));
				sb.Append(':');
				sb.Append(m_listItem[i].ValueText());
			}
			return sb.Append('}').ToString();
		}
	}
}
