/*
 * Serializable SSB subtype adding strings B, C and D and bools dr and ds; its B hides SSB's.
 */
namespace A
{
    using System;

    [Serializable]
    public class UWB : SSB
    {
        public string B;
        public string C;
        public string D;
        public bool dr;
        public bool ds;
        public UWB()
        {
        }

    }
}
