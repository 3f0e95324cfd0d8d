/*
 * Serializable OSB subtype holding one string, B, null until assigned.
 */
namespace A
{
    using System;

    [Serializable]
    public class QVB : OSB
    {
        public string B;
        public QVB()
        {
        }

    }
}
