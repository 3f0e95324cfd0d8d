/*
 * Serializable USB subtype redeclaring string B, which hides USB's own B.
 */
namespace A
{
    using System;

    [Serializable]
    public class FVB : USB
    {
        public string B;
        public FVB()
        {
        }

    }
}
