/*
 * Value type that keeps a float only as its 32-bit pattern inside a KYB. The constructor and gz
 * copy the float's bytes into an int and hand it to KYB.B, and B() rebuilds the float from the int
 * that KYB.C returns.
 */
namespace A
{
    using System;

    public struct OUB
    {
        private KYB encoded;
        /// <summary>
        /// Static B wraps a float through the constructor, and static C unwraps one through B().
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public static OUB B(float B)
        {
            return new OUB(B);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static float C(OUB B)
        {
            return B.B();
        }

        public OUB(float B)
        {
            this.encoded = KYB.B(BitConverter.ToInt32(BitConverter.GetBytes(B), 0));
        }

        public void gz(float B)
        {
            this.encoded = KYB.B(BitConverter.ToInt32(BitConverter.GetBytes(B), 0));
        }

        public float B()
        {
            int bits = KYB.C(this.encoded);
            return BitConverter.ToSingle(BitConverter.GetBytes(bits), 0);
        }

        public static void ha()
        {
            // ha makes one KYB.B and KYB.C call with 4 and throws both results away.
            KYB probe = KYB.B(4);
            KYB.C(probe);
        }

        public override string ToString()
        {
            return this.B().ToString();
        }

    }
}
