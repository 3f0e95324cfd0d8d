namespace A
{
    using System;

    [Serializable]
    public class LWB : OSB
    {
        public CUB B;
        public bool C;
        public DUB cy;
        public VTB cz;
        public bool D;
        public bool E;
        public bool G;
        public bool H;
        public float da;
        public bool dc;
        public string db;
        public string dd;
        public string de;
        public string df;
        public string dg;
        public string dh;
        public string I;
        public string J;
        public LWB()
        {
            this.H = true;
            this.da = 10f;
            this.db = "m_att * (100 + skillLevel * 2) / 100";
            // dd through dh all default to the bare name ori, and C, D, E and dc stay false.
            this.dd = "ori";
            this.de = "ori";
            this.df = "ori";
            this.dg = "ori";
            this.dh = "ori";
            this.I = "ori * 1.3";
            this.J = "10";
        }

    }
}
