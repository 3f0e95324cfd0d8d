/*
 * Serializable record of a float B defaulting to 0.5, a GameObject bf and a UUB array bg.
 */
namespace A
{
    using System;
    using UnityEngine;

    [Serializable]
    public class VUB : object
    {
        public float B;
        public GameObject bf;
        public UUB[] bg;
        public VUB()
        {
            this.B = 0.5f;
        }

    }
}
