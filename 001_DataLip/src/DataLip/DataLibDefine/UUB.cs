/*
 * Serializable record whose constructor sets az to 1, ba to Vector3.zero, C to Vector3.one, bb to
 * 1 and bc to 5. Material B, bd and be stay unset.
 */
namespace A
{
    using System;
    using UnityEngine;

    [Serializable]
    public class UUB
    {
        public float az;
        public Vector3 ba;
        public Vector3 C;
        public int bb;
        public int bc;
        public Material B;
        public float bd;
        public bool be;
        public UUB()
        {
            this.az = 1f;
            this.ba = Vector3.zero;
            this.C = Vector3.one;
            this.bb = 1;
            this.bc = 5;
        }

    }
}
