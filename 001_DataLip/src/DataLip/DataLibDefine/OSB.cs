/*
 * Abstract serializable base with no members, derived from by many of the data records here.
 */
namespace A
{
    using System;
    using UnityEngine;

    [Serializable]
    public abstract class OSB : object
    {
        protected OSB()
        {
        }
    }
}
