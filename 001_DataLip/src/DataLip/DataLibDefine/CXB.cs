/*
 * Serializable record whose only field, string B, defaults to the text "0.05".
 */
namespace A
{
    using System;

    [Serializable]
    public class CXB : object
    {
        public string B;
        public CXB()
        {
            this.B = "0.05";
        }

    }
}
