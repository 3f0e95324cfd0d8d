/*
 * Serializable record holding a string, a string array, an MXB and a GameObject, all unset by
 * default.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace A
{
    [Serializable]
    public class NXB : object
    {
        public string fk;
        public string[] fl;
        public MXB B;
        public GameObject fj;
        public NXB()
        {
        }

    }
}
