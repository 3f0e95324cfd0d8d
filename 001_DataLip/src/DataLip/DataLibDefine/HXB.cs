/*
 * Serializable USB subtype that adds nothing beyond an empty constructor.
 */
namespace A
{
    using System;

    [Serializable]
    public class HXB : USB
    {
        public HXB()
        {
        }

    }
}
