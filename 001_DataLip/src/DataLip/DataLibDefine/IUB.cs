/*
 * Serializable OSB subtype without fields or behaviour of its own.
 */
namespace A
{
    using System;

    [Serializable]
    public class IUB : OSB
    {
        public IUB()
        {
        }

    }
}
