/*
 * Serializable OSB subtype with the same field types and defaults as RTB. The constructor sets ck
 * to an empty string, cl to Vector3.one and C to Vector3.zero.
 */
namespace A
{
    using System;
    using UnityEngine;

    [Serializable]
    public class XVB : OSB
    {
        public bool B;
        public string ck;
        public Vector3 cl;
        public Vector3 C;
        public float cm;
        public int cn;
        public XVB()
        {
            this.ck = "";
            this.cl = Vector3.one;
            this.C = Vector3.zero;
        }

    }
}
