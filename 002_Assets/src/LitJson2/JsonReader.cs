/*
 * Turns a JSON string into a pull-style stream of tokens: each Read call skips whitespace, uses
 * the expect state to decide which tokens may come next, sets Token (and Value for strings,
 * numbers and booleans), and moves expect on. The scopes stack holds the open objects and arrays,
 * so a closing bracket is checked against the innermost one. Once the stack is empty after a
 * value, only trailing whitespace is accepted. All helpers share the single cursor pos; Next
 * throws at the end of the text, while Peek returns -1 there.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace LitJson2
{
    // Reads JSON text one token at a time. Throws JsonException on text that is not JSON.
    internal class JsonReader
    {
        /// <summary>
        /// What the next Read may accept; every token-producing helper sets it before returning.
        /// </summary>
        private enum Expect
        {
            Value,
            ValueOrArrayEnd,
            Name,
            NameOrObjectEnd,
            CommaOrEnd,
            Nothing
        }

        private readonly string text;
        private int pos;
        /// <summary>
        /// Starts at Value so the first Read must find a top-level value.
        /// </summary>
        private Expect expect = Expect.Value;
        /// <summary>
        /// Holds ObjectStart or ArrayStart for each open container; a count of zero after a value
        /// means the top-level value is complete.
        /// </summary>
        private readonly Stack<JsonToken> scopes = new Stack<JsonToken>();

        public JsonToken Token { get; private set; }
        public object Value { get; private set; }

        public JsonReader(string text)
        {
            this.text = text;
        }

        // Moves to the next token; false once the single top-level value has been read.
        public bool Read()
        {
            // Cleared first so tokens without a payload (brackets, null) report null instead of
            // the previous token's value.
            Value = null;
            SkipSpace();

            switch (expect)
            {
                // Reached only after the top-level value, e.g. for "1 x" the space is skipped and
                // 'x' throws.
                case Expect.Nothing:
                    if (pos < text.Length)
                        throw Error("Unexpected text after the JSON value");
                    Token = JsonToken.None;
                    return false;

                case Expect.CommaOrEnd:
                    char c = Next();
                    if (c == ',')
                    {
                        // The stack is not empty here, because EndValue sets CommaOrEnd only while
                        // a scope is open.
                        bool inObject = scopes.Peek() == JsonToken.ObjectStart;
                        expect = inObject ? Expect.Name : Expect.Value;
                        // The comma is not reported as a token; the recursive call reads the item
                        // after it. A trailing comma such as "[1,]" fails because Value is
                        // expected and ']' is rejected by ReadValue.
                        return Read();
                    }
                    if (c == '}' && scopes.Peek() == JsonToken.ObjectStart)
                        return EndScope(JsonToken.ObjectEnd);
                    if (c == ']' && scopes.Peek() == JsonToken.ArrayStart)
                        return EndScope(JsonToken.ArrayEnd);
                    throw Error("Expected ',' or the end of the object/array");

                case Expect.NameOrObjectEnd:
                    // Only directly after '{' may '}' come, so "{}" is accepted while a comma is
                    // followed by Expect.Name, which rejects '}'.
                    if (Peek() == '}')
                    {
                        pos++;
                        return EndScope(JsonToken.ObjectEnd);
                    }
                    return ReadName();

                case Expect.Name:
                    return ReadName();

                case Expect.ValueOrArrayEnd:
                    if (Peek() == ']')
                    {
                        pos++;
                        return EndScope(JsonToken.ArrayEnd);
                    }
                    return ReadValue();

                default:
                    return ReadValue();
            }
        }

        private bool ReadName()
        {
            // Consumes the quoted name and its colon together, so a PropertyName token is always
            // followed by Expect.Value.
            if (Next() != '"')
                throw Error("Expected a property name");
            Value = ReadString();
            SkipSpace();
            if (Next() != ':')
                throw Error("Expected ':'");
            Token = JsonToken.PropertyName;
            expect = Expect.Value;
            return true;
        }

        private bool ReadValue()
        {
            char c = Next();
            switch (c)
            {
                case '{':
                    return StartScope(JsonToken.ObjectStart, Expect.NameOrObjectEnd);
                case '[':
                    return StartScope(JsonToken.ArrayStart, Expect.ValueOrArrayEnd);
                case '"':
                    Value = ReadString();
                    return EndValue(JsonToken.String);
                case 't':
                    // The first letter was already consumed by Next; ReadWord checks the remaining
                    // letters ordinally.
                    ReadWord("rue");
                    Value = true;
                    return EndValue(JsonToken.Boolean);
                case 'f':
                    ReadWord("alse");
                    Value = false;
                    return EndValue(JsonToken.Boolean);
                case 'n':
                    ReadWord("ull");
                    return EndValue(JsonToken.Null);
            }
            if (c == '-' || (c >= '0' && c <= '9'))
            {
                // Steps back so the scan in ReadNumber includes the sign or first digit.
                pos--;
                return ReadNumber();
            }
            throw Error("Unexpected character '" + c + "'");
        }

        private bool ReadNumber()
        {
            int start = pos;
            // Takes any run of these characters greedily and leaves validity to TryParse, e.g.
            // "12-3" is captured whole and then rejected as a bad number.
            while (pos < text.Length && "0123456789+-.eE".IndexOf(text[pos]) >= 0)
                pos++;
            string s = text.Substring(start, pos - start);

            int i;
            long l;
            double d;
            // Without '.', 'e' or 'E' the text is tried as int, then long: "3000000000" exceeds
            // 2147483647 and becomes Long, and integers beyond the long range fall through to
            // double.
            if (s.IndexOfAny(new[] { '.', 'e', 'E' }) < 0)
            {
                if (int.TryParse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out i))
                {
                    Value = i;
                    return EndValue(JsonToken.Int);
                }
                if (long.TryParse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out l))
                {
                    Value = l;
                    return EndValue(JsonToken.Long);
                }
            }
            if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
            {
                Value = d;
                return EndValue(JsonToken.Double);
            }
            throw Error("Bad number '" + s + "'");
        }

        private string ReadString()
        {
            var sb = new StringBuilder();
            while (true)
            {
                // Entered just after the opening quote; returns on the first unescaped quote,
                // which it consumes.
                if (pos >= text.Length)
                    throw Error("Unterminated string");
                char c = text[pos++];
                if (c == '"')
                    return sb.ToString();
                if (c != '\\')
                {
                    sb.Append(c);
                    continue;
                }
                char e = Next();
                switch (e)
                {
                    case '"':
                    case '\\':
                    case '/':
                        sb.Append(e);
                        break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 't': sb.Append('\t'); break;
                    case 'u':
                        int code;
                        if (pos + 4 > text.Length || !int.TryParse(text.Substring(pos, 4),
                                NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out code))
                            throw Error("Bad \\u escape");
                        sb.Append((char)code);
                        pos += 4;
                        break;
                    default:
                        throw Error("Bad escape '\\" + e + "'");
                }
            }
        }

        private void ReadWord(string rest)
        {
            if (string.CompareOrdinal(text, pos, rest, 0, rest.Length) != 0)
                throw Error("Unexpected word");
            pos += rest.Length;
        }

        private bool StartScope(JsonToken token, Expect next)
        {
            // Pushes the container and sets an expectation that allows it to close immediately.
            scopes.Push(token);
            Token = token;
            expect = next;
            return true;
        }

        private bool EndScope(JsonToken token)
        {
            // Pops first so EndValue treats the closed container as a finished value of its
            // parent.
            scopes.Pop();
            return EndValue(token);
        }

        private bool EndValue(JsonToken token)
        {
            Token = token;
            // For "[1]" the 1 leaves one scope open, giving CommaOrEnd; ']' pops to zero, giving
            // Nothing, so the next Read returns false.
            expect = scopes.Count == 0 ? Expect.Nothing : Expect.CommaOrEnd;
            return true;
        }

        private void SkipSpace()
        {
            while (pos < text.Length && char.IsWhiteSpace(text[pos]))
                pos++;
        }

        private int Peek()
        {
            // Returns int so that -1 can signal the end without throwing.
            return pos < text.Length ? text[pos] : -1;
        }

        private char Next()
        {
            if (pos >= text.Length)
                throw Error("Unexpected end of JSON text");
            return text[pos++];
        }

        private JsonException Error(string message)
        {
            // pos is usually just past the character that caused the error.
            return new JsonException(message + " at position " + pos);
        }
    }
}
