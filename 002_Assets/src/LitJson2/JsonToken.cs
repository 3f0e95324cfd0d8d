/*
 * Token kinds a JSON reader reports: object and array bounds, property names and scalar kinds,
 * with None as default.
 */
namespace LitJson2
{
    public enum JsonToken
    {
        None,

        ObjectStart,
        PropertyName,
        ObjectEnd,
        ArrayStart,
        ArrayEnd,
        Int,
        Long,
        Double,
        String,
        Boolean,
        Null
    }
}
