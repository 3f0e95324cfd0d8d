/*
 * Callback shapes for converting a JSON input into a value and for creating IJsonWrapper
 * instances.
 */
namespace LitJson2
{
    public delegate TValue ImporterFunc<TJson, TValue>(TJson input);
    public delegate IJsonWrapper WrapperFactory();
}
