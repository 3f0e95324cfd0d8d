/*
 * Serializable record of an EUB B and six floats, bm and C through H, all zero until set.
 */
namespace A
{
    using System;
    using UnityEngine;

    [Serializable]
    public class YUB : object
    {
        public EUB B;
        public float bm;
        public float C;
        public float D;
        public float E;
        public float G;
        public float H;
        public YUB()
        {
        }

    }
}
