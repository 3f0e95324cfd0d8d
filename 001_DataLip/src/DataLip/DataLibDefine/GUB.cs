/*
 * Serializable OSB subtype that adds no fields or behaviour.
 */
namespace A
{
    using System;

    [Serializable]
    public class GUB : OSB
    {
        public GUB()
        {
        }

    }
}
