namespace LitJson2
{
    // Marks a type that holds JSON text as a tree (JsonData).
    // Callers only name JsonData as a callback parameter, so no members are needed yet.
    public interface IJsonWrapper
    {
    }
}
