/*
 * Serializable SSB subtype whose Color B hides the bool B from SSB.
 */
namespace A
{
    using System;
    using UnityEngine;

    [Serializable]
    public class GYB : SSB
    {
        public Color B;
        public GYB()
        {
        }

    }
}
