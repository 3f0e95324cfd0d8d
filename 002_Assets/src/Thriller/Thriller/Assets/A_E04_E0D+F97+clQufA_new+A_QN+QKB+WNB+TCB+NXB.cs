/*
 * Builds the FSB that WKB.B(QN, out FSB) returns by taking from `a`, in order, a GameObject, a
 * string, a string array, a GSB array and an NXB array, then exposing them unchanged through plain
 * accessors.
 */
using UnityEngine;

namespace A
{
    public sealed class QKB: FSB
    {
        private GameObject valueB;
        private string valueC;
        private string[] valueD;
        private GSB[] valueE;
        private NXB[] valueG;

        public QKB(QN a)
        {
            a.B(out this.valueB);
            RN.B(a, out this.valueC);
            RN.B(a, out this.valueD, delegate
            {
                string item;
                RN.B(a, out item);
                return item;
            });
            // Each GSB element goes through WKB's type-id switch. For an id of zero the delegate
            // returns null, and an unknown id throws NotSupportedException out of this
            // constructor.
            RN.B(a, out this.valueE, delegate
            {
                GSB item;
                a.B(out item);
                return item;
            });
            RN.B(a, out this.valueG, delegate
            {
                NXB item;
                a.B(out item);
                return item;
            });
            return;
        }


        public GameObject B()
        {
            return this.valueB;
        }


        public string C()
        {
            return this.valueC;
        }


        public string[] D()
        {
            return this.valueD;
        }


        public GSB[] E()
        {
            return this.valueE;
        }


        public NXB[] G()
        {
            return this.valueG;
        }
    }
}
