/*
 * Serializable record of a float and two Vector3 values, all zero by default.
 */
namespace A
{
    using System;
    using UnityEngine;

    [Serializable]
    public class AVB : object
    {
        public float B;
        public Vector3 bo;
        public Vector3 C;
        public AVB()
        {
        }

    }
}
