namespace A
{
    using System;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    [Serializable]
    public class SUB : OSB
    {
        public float am;
        public float C;
        public FUB an;
        public FUB ao;
        public float D;
        public float E;
        public RUB aq;
        public bool ar;
        public string ap;
        public int av;
        public bool at;
        public string au;
        public UTB al;
        public VTB ak;
        /// <summary>
        /// B and ak keep their enum defaults; an, ao and al are set below.
        /// </summary>
        public XTB B;
        public float G;
        public float H;
        public float I;
        public float J;
        /// <summary>
        /// Unity replaces these defaults with saved values on load, so changing them affects only
        /// newly created data.
        /// </summary>
        public SUB()
        {
            this.am = 3f;
            this.C = 1f;
            this.al = UTB.D;
            this.an = FUB.E;
            this.ao = FUB.E;
            this.at = true;
            this.au = "ori";
            this.G = 0.5f;
            this.H = 1f;
            this.I = 0.3f;
            this.J = 0.2f;
        }

    }
}
