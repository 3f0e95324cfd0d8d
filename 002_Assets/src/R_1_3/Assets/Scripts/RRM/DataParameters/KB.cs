/*
 * Writes request JSON token by token into a StringBuilder that the caller owns, using one
 * needComma flag to place separators. Every opening, key and value calls Separate first, which
 * adds a comma only after a finished value or a closing bracket. Openings and keys clear the flag;
 * values and closings set it. Nothing checks nesting, so callers must keep the key-then-value
 * order themselves.
 */
using System;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace A
{
	/// <summary>
	/// LINE SDK 에 보내는 요청 JSON 을 StringBuilder 에 쓴다.
	/// Obj/ObjE: 객체의 시작과 끝, Ary/AryE: 배열의 시작과 끝, Key: 항목 이름, Value: 값.
	/// 글자 값 중 이미 JSON 배열·객체인 것 (안쪽 목록을 따로 쓴 글자) 은 그대로 넣는다.
	/// </summary>
	public sealed class KB
	{
		private readonly StringBuilder sb;
		/// <summary>
		/// Set after a value or a closing bracket. For example, Key("a"), Value(1L), Key("b")
		/// writes "a":1,"b":.
		/// </summary>
		private bool needComma;

		public KB(StringBuilder sb)
		{
			this.sb = sb;
		}

		public void Obj()
		{
			this.Separate();
			this.sb.Append('{');
			this.needComma = false;
		}

		public void ObjE()
		{
			this.sb.Append('}');
			this.needComma = true;
		}

		public void Ary()
		{
			this.Separate();
			this.sb.Append('[');
			this.needComma = false;
		}

		public void AryE()
		{
			this.sb.Append(']');
			this.needComma = true;
		}

		public void Key(string name)
		{
			this.Separate();
			this.sb.Append(JsonSerializer.Serialize(name)).Append(':');
			// Cleared so that the value after the colon gets no comma.
			this.needComma = false;
		}

		public void Value(string value)
		{
			this.Separate();
			if (value == null)
			{
				this.sb.Append("null");
			}
			else
			{
				string trimmed = value.Trim();
				// Only the first and last characters are checked. " [1,2] " goes in unquoted as
				// [1,2], while "[a" is quoted like plain text.
				bool nested = trimmed.Length >= 2 && ((trimmed[0] == '[' && trimmed[trimmed.Length - 1] == ']') || (trimmed[0] == '{' && trimmed[trimmed.Length - 1] == '}'));
				this.sb.Append(nested ? trimmed : JsonSerializer.Serialize(value));
			}
			this.needComma = true;
		}

		public void Value(bool value)
		{
			this.Separate();
			this.sb.Append(value ? "true" : "false");
			this.needComma = true;
		}

		public void Value(long value)
		{
			this.Separate();
			this.sb.Append(value.ToString(CultureInfo.InvariantCulture));
			this.needComma = true;
		}

		public void Value(double value)
		{
			this.Separate();
			this.sb.Append(value.ToString("R", CultureInfo.InvariantCulture));
			this.needComma = true;
		}

		public void Value(object value)
		{
			// Chooses the overload by runtime type. Float and decimal go through double. Other
			// IConvertible values, except char and enum, go through Convert.ToInt64. Everything
			// else is written as its quoted ToString text.
			if (value == null || value is string)
			{
				this.Value((string)value);
			}
			else if (value is bool)
			{
				this.Value((bool)value);
			}
			else if (value is double || value is float || value is decimal)
			{
				this.Value(Convert.ToDouble(value, CultureInfo.InvariantCulture));
			}
			else if (value is IConvertible && !(value is char) && !(value is Enum))
			{
				this.Value(Convert.ToInt64(value, CultureInfo.InvariantCulture));
			}
			else
			{
				this.Value(value.ToString());
			}
		}

		private void Separate()
		{
			if (this.needComma)
			{
				this.sb.Append(',');
			}
		}
	}
}
