// Stand-in for the SimpleJSON parser: the members the game's scripts call, handed on to
// System.Text.Json.
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode
	{
		readonly JsonElement m_Element;
		JSONNode(JsonElement element) { m_Element = element; }

		public static JSONNode Parse(string json) { return new JSONNode(JsonDocument.Parse(json).RootElement.Clone()); }

		public JSONNode this[string key]
		{
			// A missing key gives null here, where SimpleJSON returns a placeholder node that only
			// compares equal to null.
			get { return m_Element.ValueKind == JsonValueKind.Object && m_Element.TryGetProperty(key, out var v) ? new JSONNode(v) : null; }
		}

		public JSONNode this[int index]
		{
			get { return m_Element.ValueKind == JsonValueKind.Array && index >= 0 && index < m_Element.GetArrayLength() ? new JSONNode(m_Element[index]) : null; }
		}

		public int Count
		{
			get
			{
				switch (m_Element.ValueKind)
				{
					case JsonValueKind.Array: return m_Element.GetArrayLength();
					case JsonValueKind.Object: return m_Element.EnumerateObject().Count();
					default: return 0;
				}
			}
		}

		public static explicit operator string(JSONNode node)
		{
			if (node == null)
				return null;
			return node.m_Element.ValueKind == JsonValueKind.String ? node.m_Element.GetString() : node.m_Element.GetRawText();
		}
	}
}
