/*
 * Serializable record of seventeen KYB values, B through U. The constructor fills each with its
 * own KYB.B(0) call, so none is left at the type's default.
 */
namespace A
{
    using System;

    [Serializable]
    public class WXB : object
    {
        public KYB B;
        public KYB C;
        public KYB D;
        public KYB E;
        public KYB G;
        public KYB H;
        public KYB I;
        public KYB J;
        public KYB K;
        public KYB M;
        public KYB N;
        public KYB O;
        public KYB P;
        public KYB Q;
        public KYB R;
        public KYB S;
        public KYB U;
        public WXB()
        {
            // A field added to this class needs a matching KYB.B(0) line here, or it keeps the
            // type's default instead of matching the others.
            this.B = KYB.B(0);
            this.C = KYB.B(0);
            this.D = KYB.B(0);
            this.E = KYB.B(0);
            this.G = KYB.B(0);
            this.H = KYB.B(0);
            this.I = KYB.B(0);
            this.J = KYB.B(0);
            this.K = KYB.B(0);
            this.M = KYB.B(0);
            this.N = KYB.B(0);
            this.O = KYB.B(0);
            this.P = KYB.B(0);
            this.Q = KYB.B(0);
            this.R = KYB.B(0);
            this.S = KYB.B(0);
            this.U = KYB.B(0);
        }

    }
}
