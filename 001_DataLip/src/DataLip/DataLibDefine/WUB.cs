/*
 * Serializable OSB subtype whose constructor sets B to 0.01, C to 0.2, bh to true, D to 10 and bj
 * to 1. The AUB bi stays unset.
 */
namespace A
{
    using System;
    using UnityEngine;

    [Serializable]
    public class WUB : OSB
    {
        public float B;
        public float C;
        public bool bh;
        public float D;
        public int bj;
        public AUB bi;
        public WUB()
        {
            this.B = 0.01f;
            this.C = 0.2f;
            this.bh = true;
            this.D = 10f;
            this.bj = 1;
        }

    }
}
