/*
 * Serializable OSB subtype whose dv defaults to 10, dw to an expression over int and skillLevel,
 * and dx to "ori * 1.3".
 */
namespace A
{
    using System;

    [Serializable]
    public class WWB : OSB
    {
        public VTB B;
        public bool C;
        public bool du;
        public float dv;
        public string dw;
        public string dx;
        public WWB()
        {
            this.dv = 10f;
            this.dw = "int * (100 + skillLevel * 2) / 100";
            this.dx = "ori * 1.3";
        }

    }
}
