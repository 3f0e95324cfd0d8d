/*
 * Serializable group of four KYB values, fw, fx, fy and E, each KYB.B(10) after construction.
 * Static C and D combine two instances component by component, reading ints through KYB.C,
 * multiplying or adding them, and wrapping each result with KYB.B. B() returns a new instance
 * carrying this one's four values.
 */
namespace A
{
    using System;
    using System.Runtime.CompilerServices;

    [Serializable]
    public class ZXB : object
    {
        public KYB fw;
        public KYB fx;
        public KYB fy;
        public KYB E;
        [System.Runtime.CompilerServices.SpecialName]
        public static ZXB C(ZXB B, ZXB C)
        {
            // The int products use C#'s default unchecked arithmetic, so an overflowing product
            // wraps instead of throwing; a null argument throws a NullReferenceException.
            return new ZXB { fw = KYB.B(KYB.C(B.fw) * KYB.C(C.fw)), fx = KYB.B(KYB.C(B.fx) * KYB.C(C.fx)), fy = KYB.B(KYB.C(B.fy) * KYB.C(C.fy)), E = KYB.B(KYB.C(B.E) * KYB.C(C.E)) };
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static ZXB D(ZXB B, ZXB C)
        {
            return new ZXB { fw = KYB.B(KYB.C(B.fw) + KYB.C(C.fw)), fx = KYB.B(KYB.C(B.fx) + KYB.C(C.fx)), fy = KYB.B(KYB.C(B.fy) + KYB.C(C.fy)), E = KYB.B(KYB.C(B.E) + KYB.C(C.E)) };
        }

        public ZXB()
        {
            this.fw = KYB.B(10);
            this.fx = KYB.B(10);
            this.fy = KYB.B(10);
            this.E = KYB.B(10);
        }

        public ZXB B()
        {
            ZXB copy;
            // new ZXB() first fills all four fields with KYB.B(10), and each is then overwritten,
            // so none of the constructor values survive into the copy.
            copy = new ZXB();
            copy.fy = this.fy;
            copy.fw = this.fw;
            copy.E = this.E;
            copy.fx = this.fx;
            return copy;
        }

    }
}
