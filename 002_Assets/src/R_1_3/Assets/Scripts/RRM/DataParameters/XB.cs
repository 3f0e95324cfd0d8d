/*
 * Holds a JSON tree read with System.Text.Json. An object node keeps its members in fields, while
 * a leaf keeps its text in value, with quoted marking a JSON string. Parse copies everything out
 * of the JsonDocument before that document is disposed, and arrays become AC nodes. Write turns
 * any tree back into JSON text for ToString.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace A
{
	/// <summary>
	/// LINE SDK 응답의 JSON 노드 (객체, 문자열·숫자·불 값). 배열은 AC.
	/// get_C(키): 객체의 항목 (없으면 null), get_D(): 값의 글자, get_E(): 항목 수, get_J(): 값의 정수,
	/// Y: 노드의 글자 (null 노드는 null), X: 글자의 노드, S: 두 노드가 다른가.
	/// </summary>
	public class XB
	{
		/// <summary>
		/// Null for leaf nodes. Whether it is null is how get_C, get_E and Write tell an object
		/// from a leaf.
		/// </summary>
		private readonly Dictionary<string, XB> fields;
		private readonly string value;
		private readonly bool quoted;

		public XB()
		{
			this.fields = new Dictionary<string, XB>();
		}

		private XB(string value, bool quoted)
		{
			this.value = value;
			this.quoted = quoted;
		}

		public static XB Parse(string json)
		{
			using (JsonDocument doc = JsonDocument.Parse(json))
			{
				return From(doc.RootElement);
			}
		}

		private static XB From(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					XB obj = new XB();
					foreach (JsonProperty p in e.EnumerateObject())
					{
						// If a member name repeats, the last value wins.
						obj.fields[p.Name] = From(p.Value);
					}
					return obj;
				case JsonValueKind.Array:
					AC array = new AC();
					foreach (JsonElement item in e.EnumerateArray())
					{
						array.B(From(item));
					}
					return array;
				case JsonValueKind.String:
					return new XB(e.GetString(), true);
				case JsonValueKind.Null:
					return new XB(null, false);
				default:
					// Numbers, true and false keep their raw JSON text unquoted, so 12.50 stays
					// 12.50.
					return new XB(e.GetRawText(), false);
			}
		}

		public virtual XB get_C(string key)
		{
			XB node;
			if (this.fields != null && this.fields.TryGetValue(key, out node))
			{
				return node;
			}
			return null;
		}

		public virtual XB get_C(int index)
		{
			return null;
		}

		public string get_D()
		{
			return this.value ?? string.Empty;
		}

		public virtual int get_E()
		{
			return this.fields != null ? this.fields.Count : 0;
		}

		public int get_J()
		{
			double number;
			// Text that is missing or not numeric gives 0. Fractions are cut toward zero, so "3.9"
			// gives 3 and "-3.9" gives -3.
			return double.TryParse(this.value, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? (int)number : 0;
		}

		public static string Y(XB node)
		{
			return node == null ? null : node.value;
		}

		public static XB X(string text)
		{
			return new XB(text, true);
		}

		public static bool S(XB a, XB b)
		{
			// Compares identity, not content, so two equal nodes parsed separately count as
			// different.
			return !object.ReferenceEquals(a, b);
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			this.Write(sb);
			return sb.ToString();
		}

		internal virtual void Write(StringBuilder sb)
		{
			if (this.fields != null)
			{
				sb.Append('{');
				bool first = true;
				foreach (KeyValuePair<string, XB> pair in this.fields)
				{
					if (!first)
					{
						sb.Append(',');
					}
					first = false;
					sb.Append(JsonSerializer.Serialize(pair.Key)).Append(':');
					if (pair.Value == null)
					{
						sb.Append("null");
					}
					else
					{
						pair.Value.Write(sb);
					}
				}
				sb.Append('}');
			}
			else if (this.value == null)
			{
				sb.Append("null");
			}
			else
			{
				sb.Append(this.quoted ? JsonSerializer.Serialize(this.value) : this.value);
			}
		}
	}
}
