/*
 * Serializable settings record whose constructor fills every default, so a new instance is usable
 * as is: B becomes BUB.B, et 0.5 and ew 100, and eu stays false.
 */
namespace A
{
    using System;

    [Serializable]
    public class BXB : object
    {
        public BUB B;
        public float et;
        public bool eu;
        public string ev;
        public string C;
        public float ew;
        public string D;
        public string E;
        public string G;
        public string H;
        public string I;
        public string J;
        public string K;
        public string M;
        public string N;
        public string O;
        public string P;
        public BXB()
        {
            this.B = BUB.B;
            this.et = 0.5f;
            // ev and C hold their numbers as text, "0" and "100", while ew holds 100 as a float.
            this.ev = "0";
            this.C = "100";
            this.ew = 100f;
            this.D = "ori";
            this.E = "ori";
            this.G = "cri_power * 0.01";
            this.H = "hitrate_power * 0.01";
            this.I = "dodge_power * 0.01";
            this.J = "ori - ori * (registcc * 0.01)";
            this.K = "registdisease * 0.01";
            this.M = "0.1 * (100 + movespeed_power) / 100";
            this.N = "0";
            this.O = "0";
            this.P = "0";
        }

    }
}
