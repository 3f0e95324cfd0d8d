namespace LitJson2
{
    // Callers only use JsonData as a parameter type of response callbacks
    // (none of its members are read), so it carries nothing yet.
    public class JsonData : IJsonWrapper
    {
    }
}
