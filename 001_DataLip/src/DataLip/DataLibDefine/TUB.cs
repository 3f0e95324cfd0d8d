/*
 * QSB component implementing JSB rather than LSB. B() returns the SUB in aw, E() the GameObject in
 * ax, and G() the float ay, which the constructor sets to 1.
 */
namespace A
{
    using UnityEngine;

    public sealed class TUB : QSB, JSB, HSB<SUB>, GSB
    {
        public SUB aw;
        public GameObject ax;
        public float ay;
        public TUB() : base()
        {
            this.ay = 1f;
        }

        public SUB B()
        {
            return this.aw;
        }

        public GameObject E()
        {
            return this.ax;
        }

        public float G()
        {
            return this.ay;
        }

    }
}
