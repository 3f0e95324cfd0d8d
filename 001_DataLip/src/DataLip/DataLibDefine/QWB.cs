/*
 * QSB component implementing ISB rather than LSB. B() returns the PWB in dk and D() returns the
 * GameObject in dl.
 */
namespace A
{
    using UnityEngine;

    public sealed class QWB : QSB, ISB<PWB>, HSB<PWB>, GSB
    {
        public PWB dk;
        public GameObject dl;
        public QWB() : base()
        {
        }

        public PWB B()
        {
            return this.dk;
        }

        public GameObject D()
        {
            return this.dl;
        }

    }
}
