/*
 * JsonMapper's error for JSON it can't read into a type, optionally wrapping the cause.
 */
using System;

namespace LitJson2
{
    public class JsonException : Exception
    {
        public JsonException(string message) : base(message)
        {
        }

        public JsonException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
