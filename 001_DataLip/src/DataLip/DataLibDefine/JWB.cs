/*
 * Serializable USB subtype adding ESB flags B and string cw.
 */
namespace A
{
    using System;

    [Serializable]
    public class JWB : USB
    {
        public ESB B;
        public string cw;
        public JWB()
        {
        }

    }
}
