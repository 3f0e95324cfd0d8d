/*
 * Builds JSON text into one StringBuilder in the order the Write calls arrive; ToString returns
 * everything written so far. A stack with one flag per open object or array records whether it
 * already has an item, and BeginValue, called before each value, uses it to put a comma before
 * every item except the first. afterName marks that a property name and colon were just written,
 * so the value after it gets no comma. Callers must pair start and end calls and alternate names
 * and values themselves.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace LitJson2
{
    // Writes JSON text, putting commas between the items of objects and arrays.
    internal class JsonWriter
    {
        private readonly StringBuilder sb = new StringBuilder();
        /// <summary>
        /// True once the matching open container has at least one item.
        /// </summary>
        private readonly Stack<bool> scopeHasItems = new Stack<bool>();
        private bool afterName;

        public void WriteObjectStart()
        {
            BeginValue();
            sb.Append('{');
            scopeHasItems.Push(false);
        }

        public void WriteObjectEnd()
        {
            // Closing skips BeginValue, so no comma is written before the bracket.
            scopeHasItems.Pop();
            sb.Append('}');
        }

        public void WriteArrayStart()
        {
            BeginValue();
            sb.Append('[');
            scopeHasItems.Push(false);
        }

        public void WriteArrayEnd()
        {
            scopeHasItems.Pop();
            sb.Append(']');
        }

        public void WritePropertyName(string name)
        {
            // The name goes through Write, so it gets escaping and the comma: in {"a":1,"b":2} the
            // flag is true at "b" and a ',' comes first.
            Write(name);
            sb.Append(':');
            afterName = true;
        }

        public void Write(string value)
        {
            BeginValue();
            sb.Append('"');
            foreach (char c in value)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < ' ')
                            sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else
                            sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }

        public void Write(bool value)
        {
            BeginValue();
            sb.Append(value ? "true" : "false");
        }

        public void WriteNumber(IFormattable value)
        {
            BeginValue();
            // The invariant culture keeps '.' as the decimal point, e.g. 1.5 rather than "1,5".
            sb.Append(value.ToString(null, CultureInfo.InvariantCulture));
        }

        public void WriteNull()
        {
            BeginValue();
            sb.Append("null");
        }

        public override string ToString()
        {
            return sb.ToString();
        }

        private void BeginValue()
        {
            if (afterName)
            {
                afterName = false;
                return;
            }
            // At top level there is no scope and so no comma.
            if (scopeHasItems.Count == 0)
                return;
            // Popping and pushing replaces the top flag with true and writes a comma only if it
            // was already true.
            if (scopeHasItems.Pop())
                sb.Append(',');
            scopeHasItems.Push(true);
        }
    }
}
