// Stand-in for the JSONObject plug-in (the common Unity JSON plug-in): only the members the ALTARIX
// data classes call. Parsing is handed on to System.Text.Json (JsonDocument); Print writes JSON text.
using System.Collections.Generic;
using System.Text;
using System.Text.Json;

public class JSONObject
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY }

	public Type type = Type.NULL;
	public List<JSONObject> list = new List<JSONObject>();
	public List<string> keys = new List<string>();
	public string str;
	public long i;

	public JSONObject()
	{
	}

	/// <summary>
	/// Text that is not JSON gives a NULL object, as the plug-in does, instead of throwing.
	/// </summary>
	public JSONObject(string str)
	{
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(str))
			{
				Read(doc.RootElement);
			}
		}
		catch (JsonException)
		{
			type = Type.NULL;
		}
	}

	private JSONObject(JsonElement e)
	{
		Read(e);
	}

	public static JSONObject Create()
	{
		return new JSONObject();
	}

	private void Read(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				type = Type.OBJECT;
				foreach (JsonProperty p in e.EnumerateObject())
				{
					keys.Add(p.Name);
					list.Add(new JSONObject(p.Value));
				}
				break;
			case JsonValueKind.Array:
				type = Type.ARRAY;
				foreach (JsonElement v in e.EnumerateArray())
					list.Add(new JSONObject(v));
				break;
			case JsonValueKind.String:
				type = Type.STRING;
				str = e.GetString();
				break;
			case JsonValueKind.Number:
				type = Type.NUMBER;
				i = (long)e.GetDouble();
				break;
		}
	}

	public void AddField(string name, JSONObject obj)
	{
		type = Type.OBJECT;
		keys.Add(name);
		list.Add(obj);
	}

	public void AddField(string name, string val)
	{
		AddField(name, new JSONObject { type = Type.STRING, str = val });
	}

	public void AddField(string name, int val)
	{
		AddField(name, new JSONObject { type = Type.NUMBER, i = val });
	}

	/// <summary>
	/// Null when the object has no such field.
	/// </summary>
	public JSONObject GetField(string name)
	{
		int index = type == Type.OBJECT ? keys.IndexOf(name) : -1;
		return index < 0 ? null : list[index];
	}

	/// <summary>
	/// The field keeps its value unless the object has a value of the right kind under that name.
	/// </summary>
	public bool GetField(ref string field, string name)
	{
		JSONObject obj = GetField(name);
		if (obj == null || obj.type != Type.STRING)
			return false;
		field = obj.str;
		return true;
	}

	public bool GetField(ref int field, string name)
	{
		JSONObject obj = GetField(name);
		if (obj == null || obj.type != Type.NUMBER)
			return false;
		field = (int)obj.i;
		return true;
	}

	public string Print()
	{
		StringBuilder sb = new StringBuilder();
		Print(sb);
		return sb.ToString();
	}

	private void Print(StringBuilder sb)
	{
		switch (type)
		{
			case Type.STRING:
				sb.Append(JsonSerializer.Serialize(str));
				break;
			case Type.NUMBER:
				sb.Append(i);
				break;
			case Type.OBJECT:
			case Type.ARRAY:
				sb.Append(type == Type.OBJECT ? '{' : '[');
				for (int n = 0; n < list.Count; n++)
				{
					if (n > 0)
						sb.Append(',');
					if (type == Type.OBJECT)
						sb.Append(JsonSerializer.Serialize(keys[n])).Append(':');
					list[n].Print(sb);
				}
				sb.Append(type == Type.OBJECT ? '}' : ']');
				break;
			default:
				sb.Append("null");
				break;
		}
	}

	public override string ToString()
	{
		return Print();
	}
}
