/*
 * Serializable RTB subtype that adds nothing and keeps RTB's defaults.
 */
namespace A
{
    using System;
    using UnityEngine;

    [Serializable]
    public class STB : RTB
    {
        public STB()
        {
        }

    }
}
