/*
 * Serializable record of one long, fourteen ints and two flags, with the long and eight ints
 * starting at 1, plus a string and ZXB and WXB stat blocks.
 */
using System;
using JetBrains.Annotations;

namespace A
{
	[Serializable]
    public sealed class YK
    {
        public long B = 1L;

        public int zp = 1;

        public int C = 1;

        public bool zq;

        public int D;

        public int E = 1;

        public int G = 1;

        public int H = 1;

        public int I = 1;

        public int M;

        public int N;

        public int O;

        public int J = 1;

        public int P;

        public int K = 1;

        public int Q;

        [NotNull]
        public string zr;

        public bool zs;

        public ZXB zt;

        public WXB zu;
    }
}
