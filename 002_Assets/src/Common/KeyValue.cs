/*
 * Pairs a key with a value and orders pairs by key, then by value; equality and hashing also use
 * both parts.
 */
namespace A
{
    using System;

    /// <summary>
    /// Key, Value 한쌍의 데이터입니다.
    /// </summary>
    /// <typeparam name="TKey"></typeparam>
    /// <typeparam name="TValue"></typeparam>
    public sealed class KeyValue<TKey, TValue> : IComparable<KeyValue<TKey, TValue>>
        where TKey : IComparable
        where TValue : IComparable
    {
        public KeyValue(TKey first, TValue second)
        {
            this.Key = first;
            this.Value = second;
        }


        public TKey Key;
        public TValue Value;

        public int CompareTo(KeyValue<TKey, TValue> other)
        {
            int cmp = Key.CompareTo(other.Key);
            // A tie on the key falls through to the value, so (1,"b") sorts after (1,"a") but
            // before (2,"a").
            if (cmp > 0 || cmp < 0 )
                return cmp;

            return Value.CompareTo(other.Value);
        }


        public override int GetHashCode()
        {
            // XOR of both parts' hashes gives pairs that Equals treats as equal the same hash
            // code, because Equals requires both parts to match.
            return Key.GetHashCode() ^ Value.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Null, or any object that is not a KeyValue with the same two type arguments,
            // compares unequal.
            KeyValue<TKey, TValue> val = obj as KeyValue<TKey, TValue>;
            if (val == null)
                return false;

            return Key.Equals(val.Key) && Value.Equals(val.Value);
        }
    }
}
