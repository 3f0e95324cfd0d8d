/*
 * Kinds of value a JSON node can hold, with None as the zero default.
 */
namespace LitJson2
{
    public enum JsonType
    {
        None,

        Object,
        Array,
        String,
        Int,
        Long,
        Double,
        Boolean
    }
}
