/*
 * Serializable class with no fields and only an empty constructor.
 */
namespace A
{
    using System;

    [Serializable]
    public class FWB : object
    {
        public FWB()
        {
        }

    }
}
