// Stand-in for the SimpleJSON library: a JSON tree read and written by key, with parsing and writing handed to System.Text.Json.
using System;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			return JSONNode.Parse(aJSON);
		}
	}

	/// <summary>
	/// One value of a JSON tree. A node read by key remembers its parent and key, so assigning to it
	/// (AsInt, or the string indexer) writes into the parent. Reading a key that is not there gives
	/// a node that equals null; assigning through it adds the key to its parent, creating objects on
	/// the way, so root["a"]["b"] = "1" works.
	/// </summary>
	public class JSONNode
	{
		JsonNode json;		// the System.Text.Json value; null for a JSON null or a missing key
		bool missing;		// true while this node stands for a key its parent does not have
		readonly JSONNode parent;
		readonly string key;

		JSONNode(JsonNode json, JSONNode parent, string key, bool missing)
		{
			this.json = json;
			this.parent = parent;
			this.key = key;
			this.missing = missing;
		}

		/// <summary>
		/// Parses JSON text. Empty or null text gives a node that equals null (every key read from it
		/// is missing). Malformed text throws System.Text.Json.JsonException.
		/// </summary>
		public static JSONNode Parse(string aJSON)
		{
			if (string.IsNullOrWhiteSpace(aJSON)) return new JSONNode(null, null, null, true);
			JsonDocumentOptions options = new JsonDocumentOptions();
			options.AllowTrailingCommas = true;
			options.CommentHandling = JsonCommentHandling.Skip;
			return new JSONNode(JsonNode.Parse(aJSON, null, options), null, null, false);
		}

		bool IsNullLike
		{
			get { return missing || json == null; }
		}

		public virtual JSONNode this[string aKey]
		{
			get
			{
				JsonObject obj = json as JsonObject;
				JsonNode child;
				if (obj != null && aKey != null && obj.TryGetPropertyValue(aKey, out child))
					return new JSONNode(child, this, aKey, false);
				return new JSONNode(null, this, aKey, true);
			}
			set
			{
				if (aKey == null) throw new ArgumentNullException("aKey");
				JsonNode v = ReferenceEquals(value, null) ? null : value.json;
				// A JSON value can sit in one tree only, so one already placed elsewhere is copied.
				if (v != null && v.Parent != null) v = v.DeepClone();
				MakeObject()[aKey] = v;
			}
		}

		public virtual int AsInt
		{
			get
			{
				JsonValue v = json as JsonValue;
				if (v == null) return 0;
				switch (v.GetValueKind())
				{
					case JsonValueKind.Number:
						{
							int i;
							if (v.TryGetValue<int>(out i)) return i;
							return (int)v.GetValue<double>();
						}
					case JsonValueKind.String:
						{
							double d;
							if (double.TryParse(v.GetValue<string>(), NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return (int)d;
							return 0;
						}
					case JsonValueKind.True:
						return 1;
					default:
						return 0;
				}
			}
			set
			{
				Replace(JsonValue.Create(value));
			}
		}

		// The node's text: a string's own characters, other values as JSON; null when the node
		// equals null.
		string Text
		{
			get
			{
				if (IsNullLike) return null;
				JsonValue v = json as JsonValue;
				if (v != null && v.GetValueKind() == JsonValueKind.String) return v.GetValue<string>();
				return json.ToJsonString();
			}
		}

		// Makes this node hold v, writing it into the parent (which becomes an object if needed).
		void Replace(JsonNode v)
		{
			if (parent != null) parent.MakeObject()[key] = v;
			json = v;
			missing = false;
		}

		// The object this node holds, replacing whatever it held (and attaching it to the parent).
		JsonObject MakeObject()
		{
			JsonObject obj = json as JsonObject;
			if (obj != null && !missing) return obj;
			obj = new JsonObject();
			Replace(obj);
			return obj;
		}

		/// <summary>Writes the node as compact JSON ("null" when it equals null).</summary>
		public override string ToString()
		{
			if (IsNullLike) return "null";
			return json.ToJsonString();
		}

		public static implicit operator JSONNode(string s)
		{
			if (s == null) return null;
			return new JSONNode(JsonValue.Create(s), null, null, false);
		}

		public static implicit operator string(JSONNode d)
		{
			if (ReferenceEquals(d, null)) return null;
			return d.Text;
		}

		/// <summary>
		/// Equal to null when the node is missing or a JSON null; otherwise equal to the same node or
		/// a node holding an equal JSON value.
		/// </summary>
		public static bool operator ==(JSONNode a, object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.IsNullLike;
			JSONNode bn = b as JSONNode;
			bool bNull = ReferenceEquals(b, null) || (!ReferenceEquals(bn, null) && bn.IsNullLike);
			if (aNull || bNull) return aNull && bNull;
			if (ReferenceEquals(a, b)) return true;
			if (!ReferenceEquals(bn, null)) return JsonNode.DeepEquals(a.json, bn.json);
			return false;
		}

		public static bool operator !=(JSONNode a, object b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return this == obj;
		}

		public override int GetHashCode()
		{
			if (IsNullLike) return 0;
			return json.ToJsonString().GetHashCode();
		}
	}
}
