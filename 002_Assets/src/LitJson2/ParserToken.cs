/*
 * Grammar symbols for a table-driven JSON parser; they start at 65536, above every 16-bit char
 * value, so they can share an int space with characters.
 */
namespace LitJson2
{
    internal enum ParserToken
    {
        None  = 65536,
        Number,
        True,
        False,
        Null,
        CharSeq,
        Char,

        Text,
        Object,
        ObjectPrime,
        Pair,
        PairRest,
        Array,
        ArrayPrime,
        Value,
        ValueRest,
        String,

        End,

        Epsilon
    }
}
