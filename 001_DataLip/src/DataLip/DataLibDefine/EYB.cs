/*
 * Serializable record of two ints, one bool and three floats, all left at their zero defaults.
 */
namespace A
{
    using System;
    using UnityEngine;

    [Serializable]
    public class EYB : object
    {
        public int B;
        public bool gb;
        public float gc;
        public int C;
        public float gd;
        public float D;
        public EYB()
        {
        }

    }
}
