/*
 * Serializable record of five ints, B through G, each set to 1 rather than zero, so they read as
 * neutral factors on a fresh instance.
 */
namespace A
{
    using System;
    using UnityEngine;

    [Serializable]
    public class RUB : object
    {
        public int B;
        public int C;
        public int D;
        public int E;
        public int G;
        public RUB()
        {
            this.B = 1;
            this.C = 1;
            this.D = 1;
            this.E = 1;
            this.G = 1;
        }

    }
}
