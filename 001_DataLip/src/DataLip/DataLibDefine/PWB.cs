/*
 * Serializable RTB subtype adding nothing, so it keeps RTB's constructor defaults.
 */
namespace A
{
    using System;

    [Serializable]
    public class PWB : RTB
    {
        public PWB()
        {
        }

    }
}
