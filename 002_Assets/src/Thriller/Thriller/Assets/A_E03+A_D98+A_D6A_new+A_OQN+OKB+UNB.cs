/*
 * Holds one set of values (floats, ints, Unity colours and vectors, GameObjects, strings, YKB
 * arrays, two BI records and a ZH) that the constructor fills from a QN and that is only read
 * afterwards. WKB.B(QN, out CI) elsewhere in this document is what creates it, so callers normally
 * see it typed as CI. The constructor makes one call per field on the same `a`. YKB elements go
 * through WKB's YKB overload, BI values through its BI overload, and the ZH value through its ZH
 * overload, which builds an MKB. The sequence of those calls, not the order of the declarations,
 * is what has to line up with what `a` holds.
 */
using UnityEngine;

namespace A
{
    /// <summary>
    /// Sealed subtype of CI. WKB's CI overload passes its QN straight to this constructor.
    /// </summary>
    public sealed class OKB: CI
    {
        /// <summary>
        /// Only the constructor writes these fields, and each one has a public accessor named after
        /// its letter suffix, so the stored state is fixed once construction returns.
        /// </summary>
        private float valueB;
        private GameObject valueC;
        private GameObject valueD;
        private GameObject valueE;
        private int valueG;
        private float valueH;
        private Color32 valueI;
        private Color32 valueJ;
        private Color32 valueK;
        private float valueM;
        private float valueN;
        private Vector3 valueO;
        private float valueP;
        private float valueQ;
        private float valueR;
        private float valueS;
        private float valueU;
        private float valueV;
        private float valueW;
        private Vector3 valueX;
        /// <summary>
        /// Each of these arrays is produced by RN.B with a delegate that yields one YKB. That YKB
        /// comes from WKB's YKB overload, which fills five fields in a fixed order.
        /// </summary>
        private YKB[] valueY;
        private YKB[] valueZ;
        private YKB[] valueAB;
        private YKB[] valueBB;
        private float valueCB;
        private float valueDB;
        private float valueEB;
        private GameObject valueFB;
        private GameObject valueGB;
        private GameObject valueHB;
        private GameObject valueIB;
        private GameObject valueJB;
        private GameObject valueKB;
        private GameObject valueLB;
        private GameObject valueMB;
        private GameObject valueNB;
        private GameObject valueOB;
        private GameObject valuePB;
        private string valueQB;
        private GameObject valueRB;
        private string valueSB;
        private BI valueTB;
        private BI valueUB;
        private GameObject valueVB;
        private string valueWB;
        private int valueXB;
        private int valueYB;
        private int valueZB;
        private ZH valueAC;
        private Color32 valueBC;
        private Color32 valueCC;
        private Vector3 valueDC;
        private Vector3 valueEC;

        /// <summary>
        /// Takes its values in exactly this order. WKB's CI overload hands `a` here without doing
        /// anything to it first, so the first value must belong to valueB. If any call throws, the
        /// exception leaves the constructor and no OKB is produced.
        /// </summary>
        public OKB(QN a)
        {
            RN.B(a, out this.valueB);
            a.B(out this.valueC);
            a.B(out this.valueD);
            a.B(out this.valueE);
            RN.B(a, out this.valueG);
            RN.B(a, out this.valueH);
            RN.B(a, out this.valueI);
            RN.B(a, out this.valueJ);
            RN.B(a, out this.valueK);
            RN.B(a, out this.valueM);
            RN.B(a, out this.valueN);
            RN.B(a, out this.valueO);
            RN.B(a, out this.valueP);
            RN.B(a, out this.valueQ);
            RN.B(a, out this.valueR);
            RN.B(a, out this.valueS);
            RN.B(a, out this.valueU);
            RN.B(a, out this.valueV);
            RN.B(a, out this.valueW);
            RN.B(a, out this.valueX);
            // The anonymous method captures the constructor's `a`, so the YKB it builds comes from
            // the same object as the surrounding fields. The three delegates below repeat it for
            // the other arrays.
            RN.B(a, out this.valueY, delegate
            {
                YKB item;
                a.B(out item);
                return item;
            });
            RN.B(a, out this.valueZ, delegate
            {
                YKB item;
                a.B(out item);
                return item;
            });
            RN.B(a, out this.valueAB, delegate
            {
                YKB item;
                a.B(out item);
                return item;
            });
            RN.B(a, out this.valueBB, delegate
            {
                YKB item;
                a.B(out item);
                return item;
            });
            RN.B(a, out this.valueCB);
            RN.B(a, out this.valueDB);
            RN.B(a, out this.valueEB);
            a.B(out this.valueFB);
            a.B(out this.valueGB);
            a.B(out this.valueHB);
            a.B(out this.valueIB);
            a.B(out this.valueJB);
            a.B(out this.valueKB);
            a.B(out this.valueLB);
            a.B(out this.valueMB);
            a.B(out this.valueNB);
            a.B(out this.valueOB);
            a.B(out this.valuePB);
            RN.B(a, out this.valueQB);
            a.B(out this.valueRB);
            RN.B(a, out this.valueSB);
            // Both BI fields go through WKB.B(QN, out BI), which creates a new BI on each call and
            // fills B, C, tx, ty and D in that order, so valueTB and valueUB never share an
            // instance.
            a.B(out this.valueTB);
            a.B(out this.valueUB);
            a.B(out this.valueVB);
            RN.B(a, out this.valueWB);
            RN.B(a, out this.valueXB);
            RN.B(a, out this.valueYB);
            RN.B(a, out this.valueZB);
            // Resolves to WKB.B(QN, out ZH), so valueAC holds an MKB built from `a`.
            a.B(out this.valueAC);
            RN.B(a, out this.valueBC);
            RN.B(a, out this.valueCC);
            RN.B(a, out this.valueDC);
            RN.B(a, out this.valueEC);
            return;
        }


        /// <summary>
        /// This and the accessors below return the field set by the constructor. Float, int,
        /// Color32 and Vector3 values come back as copies, so changing a returned value leaves this
        /// object unchanged.
        /// </summary>
        public float B()
        {
            return this.valueB;
        }


        public GameObject C()
        {
            return this.valueC;
        }


        public GameObject D()
        {
            return this.valueD;
        }


        public GameObject E()
        {
            return this.valueE;
        }


        public int G()
        {
            return this.valueG;
        }


        public float H()
        {
            return this.valueH;
        }


        public Color32 I()
        {
            return this.valueI;
        }


        public Color32 J()
        {
            return this.valueJ;
        }


        public Color32 K()
        {
            return this.valueK;
        }


        public float M()
        {
            return this.valueM;
        }


        public float N()
        {
            return this.valueN;
        }


        public Vector3 O()
        {
            return this.valueO;
        }


        public float P()
        {
            return this.valueP;
        }


        public float Q()
        {
            return this.valueQ;
        }


        public float R()
        {
            return this.valueR;
        }


        public float S()
        {
            return this.valueS;
        }


        public float U()
        {
            return this.valueU;
        }


        public float V()
        {
            return this.valueV;
        }


        public float W()
        {
            return this.valueW;
        }


        public Vector3 X()
        {
            return this.valueX;
        }


        /// <summary>
        /// Returns the stored array itself, not a copy, so element assignments made by a caller
        /// show up in every later call to Y() on this instance. The same holds for Z, AB and BB.
        /// </summary>
        public YKB[] Y()
        {
            return this.valueY;
        }


        public YKB[] Z()
        {
            return this.valueZ;
        }


        public YKB[] AB()
        {
            return this.valueAB;
        }


        public YKB[] BB()
        {
            return this.valueBB;
        }


        public float CB()
        {
            return this.valueCB;
        }


        public float DB()
        {
            return this.valueDB;
        }


        public float EB()
        {
            return this.valueEB;
        }


        public GameObject FB()
        {
            return this.valueFB;
        }


        public GameObject GB()
        {
            return this.valueGB;
        }


        public GameObject HB()
        {
            return this.valueHB;
        }


        public GameObject IB()
        {
            return this.valueIB;
        }


        public GameObject JB()
        {
            return this.valueJB;
        }


        public GameObject KB()
        {
            return this.valueKB;
        }


        public GameObject LB()
        {
            return this.valueLB;
        }


        public GameObject MB()
        {
            return this.valueMB;
        }


        public GameObject NB()
        {
            return this.valueNB;
        }


        public GameObject OB()
        {
            return this.valueOB;
        }


        public GameObject PB()
        {
            return this.valuePB;
        }


        public string QB()
        {
            return this.valueQB;
        }


        public GameObject RB()
        {
            return this.valueRB;
        }


        public string SB()
        {
            return this.valueSB;
        }


        public BI TB()
        {
            return this.valueTB;
        }


        public BI UB()
        {
            return this.valueUB;
        }


        public GameObject VB()
        {
            return this.valueVB;
        }


        public string WB()
        {
            return this.valueWB;
        }


        public int XB()
        {
            return this.valueXB;
        }


        public int YB()
        {
            return this.valueYB;
        }


        public int ZB()
        {
            return this.valueZB;
        }


        public ZH AC()
        {
            return this.valueAC;
        }


        public Color32 BC()
        {
            return this.valueBC;
        }


        public Color32 CC()
        {
            return this.valueCC;
        }


        /// <summary>
        /// Vector3 is a struct, so DC and EC hand out copies, and only the constructor sets the
        /// stored vectors.
        /// </summary>
        public Vector3 DC()
        {
            return this.valueDC;
        }


        public Vector3 EC()
        {
            return this.valueEC;
        }
    }
}
