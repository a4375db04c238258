// Stand-in for SimpleJSON: the calls the scripts make, with the parsing handed on to
// System.Text.Json. A missing key or index gives an empty node (Value "", AsInt 0).
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse (string text)
		{
			return JSONNode.From (JsonDocument.Parse (text).RootElement);
		}
	}

	public class JSONNode
	{
		internal JsonElement element;

		internal static JSONNode From (JsonElement e)
		{
			return e.ValueKind == JsonValueKind.Array ? new JSONArray (e) : new JSONNode { element = e };
		}

		public JSONNode this [string key] {
			get {
				JsonElement v;
				return element.ValueKind == JsonValueKind.Object && element.TryGetProperty (key, out v) ? From (v) : new JSONNode ();
			}
		}

		public virtual JSONNode this [int index] { get { return new JSONNode (); } }

		public string Value {
			get {
				switch (element.ValueKind) {
				case JsonValueKind.String:
					return element.GetString ();
				case JsonValueKind.Undefined:
					return "";
				default:
					return element.GetRawText ();
				}
			}
		}

		public int AsInt {
			get {
				double d;
				return double.TryParse (Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d) ? (int)d : 0;
			}
		}

		public JSONArray AsArray { get { return this as JSONArray; } }
	}

	public class JSONArray : JSONNode, IEnumerable<JSONNode>
	{
		readonly List<JSONNode> items = new List<JSONNode> ();

		public JSONArray (JsonElement e)
		{
			element = e;
			foreach (var item in e.EnumerateArray ()) {
				items.Add (From (item));
			}
		}

		public override JSONNode this [int index] {
			get { return index >= 0 && index < items.Count ? items [index] : new JSONNode (); }
		}

		public IEnumerator<JSONNode> GetEnumerator () { return items.GetEnumerator (); }
		IEnumerator IEnumerable.GetEnumerator () { return GetEnumerator (); }
	}
}
