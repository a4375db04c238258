// Stand-in for SimpleJSON: the calls the scripts make, with the parsing handed on to
// System.Text.Json. A missing key or index gives an empty node (Value "", AsInt 0).
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse (string text) => JSONNode.From (JsonDocument.Parse (text).RootElement);
	}

	public class JSONNode
	{
		internal JsonElement element;

		internal static JSONNode From (JsonElement e) => e.ValueKind == JsonValueKind.Array ? new JSONArray (e) : new JSONNode { element = e };

		public JSONNode this [string key] => element.ValueKind == JsonValueKind.Object && element.TryGetProperty (key, out var v) ? From (v) : new JSONNode ();

		/// <summary>
		/// Here a node that is not an array gives an empty node for any index; SimpleJSON's base
		/// node gives null.
		/// </summary>
		public virtual JSONNode this [int index] => new JSONNode ();

		public string Value => element.ValueKind == JsonValueKind.String ? element.GetString () : element.ValueKind == JsonValueKind.Undefined ? "" : element.GetRawText ();
		public int AsInt => int.TryParse (Value, out int i) ? i : 0;
		public JSONArray AsArray => this as JSONArray;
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

		public override JSONNode this [int index] => index >= 0 && index < items.Count ? items [index] : new JSONNode ();

		public IEnumerator<JSONNode> GetEnumerator () => items.GetEnumerator ();
		IEnumerator IEnumerable.GetEnumerator () => GetEnumerator ();
	}
}
