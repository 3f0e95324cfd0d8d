using System;

namespace LitJson2
{
    // On a class: JsonMapper.ToJson does not write the members of it that
    // cannot be assigned (readonly fields and properties without a setter).
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DontSerializeReadonlyFieldsInClass : Attribute
    {
    }
}
