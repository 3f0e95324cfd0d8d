/*
 * Serializable configuration containers, plus static helpers that read or convert their values. AI
 * and EI expose their public fields through one-line getters. DI maps five BUB values to CI's
 * GameObject getters and either returns that object or instantiates a copy. II converts between
 * seconds and a 30-per-second integer count, and between floats and integers scaled by 10000.
 */
using System;
using UnityEngine;
namespace A
{
	[Serializable]
	public sealed class AI : ZH
	{
		public int tp = 4;
		public int tq = 2;
		public int ts = 10;
		public float tt = 1f;
		public int tu = 1;
		public int tv = 10000;
		public float tw = 3f;
        public int B()
        {
            return this.tp;
        }
        public int C()
        {
            return this.tq;
        }
        public int D()
        {
            return this.ts;
        }
        public float E()
        {
            return this.tt;
        }
        public int G()
        {
            return this.tu;
        }
        public int H()
        {
            return this.tv;
        }
        public float I()
        {
            return this.tw;
        }
	}
	/// <summary>
	/// Holds three floats and two colours; tx defaults to opaque red and ty to fully transparent
	/// black.
	/// </summary>
	[Serializable]
	public sealed class BI
	{
		public float B;
		public float C = 1.8f;
		public Color tx = Color.red;
		public Color ty = new Color(0f, 0f, 0f, 0f);
		public float D = 1f;
	}
	public static class DI
	{
		/// <summary>
		/// Returns the held object without copying it. For an EI, BUB.B, C, D, E and G give vj, vn,
		/// vk, vl and vm; any other BUB value gives null.
		/// </summary>
		public static GameObject B(this CI a, BUB b)
		{
			switch (b)
			{
			case BUB.B:
				return a.FB();
			case BUB.C:
				return a.JB();
			case BUB.D:
				return a.GB();
			case BUB.E:
				return a.HB();
			case BUB.G:
				return a.IB();
			default:
				return null;
			}
		}
		/// <summary>
		/// Creates a fresh copy on each call. For an EI, BUB.B, C, D, E and G clone vo, vs, vp, vq
		/// and vr; other values return null without instantiating anything.
		/// </summary>
		public static GameObject C(this CI a, BUB b)
		{
			switch (b)
			{
			case BUB.B:
				return UnityEngine.Object.Instantiate(a.KB()) as GameObject;
			case BUB.C:
				return UnityEngine.Object.Instantiate(a.OB()) as GameObject;
			case BUB.D:
				return UnityEngine.Object.Instantiate(a.LB()) as GameObject;
			case BUB.E:
				return UnityEngine.Object.Instantiate(a.MB()) as GameObject;
			case BUB.G:
				return UnityEngine.Object.Instantiate(a.NB()) as GameObject;
			default:
				return null;
			}
		}
	}
	/// <summary>
	/// The getter names skip A, F, L and T. B through EB return tz, ub, uc, ud, uf, ug, uh, uj, uk,
	/// ul, um, un, uo, uu, uw, ux, uy, uz, va, vb, vc, vd, ve, vf, vg, vh and vi in that order.
	/// </summary>
	[Serializable]
	public sealed class EI : CI
	{
		public float tz;
		public float uo = 9.42f;
		public float uu = -100f;
		public GameObject ub;
		public GameObject uc;
		public GameObject ud;
		public int uf;
		public float ug;
		public Color32 uh;
		public Color32 uj;
		public Color32 uk;
		public float ul;
		public float um;
		public Vector3 un;
		public float uw = 15f;
		public float ux = 1f;
		public float uy = 1f;
		public float uz = 1f;
		public float va = 10f;
		/// <summary>
		/// Y, Z, AB and BB return these four arrays by reference, so callers share the same arrays
		/// that EI holds.
		/// </summary>
		public YKB[] vc;
		public YKB[] vd;
		public YKB[] ve;
		public YKB[] vf;
		public Vector3 vb = new Vector3(2.1f, 2.1f, 0f);
		public float vg = 4.2f;
        public float vh = 1.5f;
        public float vi = 0.8f;
        public GameObject vj;
        public GameObject vk;
        public GameObject vl;
        public GameObject vm;
        public GameObject vn;
        public GameObject vo;
        public GameObject vp;
        public GameObject vq;
        public GameObject vr;
        public GameObject vs;
        /// <summary>
        /// Returned by PB and QB, out of alphabetical order with the other getters.
        /// </summary>
        public GameObject vt;
        public string vu;
        public GameObject vv;
        /// <summary>
        /// Returned by SB; wa is returned by WB, and both default to "Pivot/Top".
        /// </summary>
        public string vw = "Pivot/Top";
        public BI vx;
        public BI vy;
        public GameObject vz;
        public string wa = "Pivot/Top";
        public int wb = 99;
        public int wc = 199;
        /// <summary>
        /// AC returns this field typed as ZH, so callers need a cast to reach AI's getters.
        /// </summary>
        public AI wg;
        /// <summary>
        /// Returned by BC, and wf by CC; the defaults are opaque white and (100, 0, 0) with alpha
        /// 180.
        /// </summary>
        public Color32 we = new Color32(255, 255, 255, 255);
        public Color32 wf = new Color32(100, 0, 0, 180);
        public Vector3 wh;
        public Vector3 wi;
        /// <summary>
        /// Returned by ZB; wh and wi are returned by DC and EC.
        /// </summary>
        public int wd = 1;
        public float B()
        {
            return this.tz;
        }
        public GameObject C()
        {
            return this.ub;
        }
        public GameObject D()
        {
            return this.uc;
        }
        public GameObject E()
        {
            return this.ud;
        }
        public int G()
        {
            return this.uf;
        }
        public float H()
        {
            return this.ug;
        }
        public Color32 I()
        {
            return this.uh;
        }
        public Color32 J()
        {
            return this.uj;
        }
        public Color32 K()
        {
            return this.uk;
        }
        public float M()
        {
            return this.ul;
        }
        public float N()
        {
            return this.um;
        }
        public Vector3 O()
        {
            return this.un;
        }
        public float P()
        {
            return this.uo;
        }
        public float Q()
        {
            return this.uu;
        }
        public float R()
        {
            return this.uw;
        }
        public float S()
        {
            return this.ux;
        }
        public float U()
        {
            return this.uy;
        }
        public float V()
        {
            return this.uz;
        }
        public float W()
        {
            return this.va;
        }
        public Vector3 X()
        {
            return this.vb;
        }
        public YKB[] Y()
        {
            return this.vc;
        }
        public YKB[] Z()
        {
            return this.vd;
        }
        public YKB[] AB()
        {
            return this.ve;
        }
        public YKB[] BB()
        {
            return this.vf;
        }
        public float CB()
        {
            return this.vg;
        }
        public float DB()
        {
            return this.vh;
        }
        public float EB()
        {
            return this.vi;
        }
        public GameObject FB()
        {
            return this.vj;
        }
        public GameObject GB()
        {
            return this.vk;
        }
        public GameObject HB()
        {
            return this.vl;
        }
        public GameObject IB()
        {
            return this.vm;
        }
        public GameObject JB()
        {
            return this.vn;
        }
        public GameObject KB()
        {
            return this.vo;
        }
        public GameObject LB()
        {
            return this.vp;
        }
        public GameObject MB()
        {
            return this.vq;
        }
        public GameObject NB()
        {
            return this.vr;
        }
        public GameObject OB()
        {
            return this.vs;
        }
        public GameObject RB()
        {
            return this.vv;
        }
        public string SB()
        {
            return this.vw;
        }
        public BI TB()
        {
            return this.vx;
        }
        public BI UB()
        {
            return this.vy;
        }
        public GameObject VB()
        {
            return this.vz;
        }
        public string WB()
        {
            return this.wa;
        }
        public int XB()
        {
            return this.wb;
        }
        public int YB()
        {
            return this.wc;
        }
        public ZH AC()
        {
            return this.wg;
        }
        public GameObject PB()
        {
            return this.vt;
        }
        public string QB()
        {
            return this.vu;
        }
        public Color32 BC()
        {
            return this.we;
        }
        public Color32 CC()
        {
            return this.wf;
        }
        public Vector3 DC()
        {
            return this.wh;
        }
        public Vector3 EC()
        {
            return this.wi;
        }
        public int ZB()
        {
            return this.wd;
        }
	}
	public static class II
	{
        public static int wj;
        /// <summary>
        /// Converts seconds to a 30-per-second count, truncating toward zero: 0.05 gives 1.5 and
        /// then 1, and -0.05 gives -1. The result depends on b alone.
        /// </summary>
        public static int B(this GI a, float b)
		{
			return (int)(b * 30f);
		}
        /// <summary>
        /// Inverse of B without truncation: 45 gives 1.5. Round-tripping 0.05 through B and then C
        /// gives about 0.0333, not 0.05.
        /// </summary>
        public static float C(this GI a, int b)
        {
            return (float)b / 30f;
        }
        /// <summary>
        /// Reads an integer in ten-thousandths, so 2500 gives 0.25.
        /// </summary>
        public static float D(this GI a, int b)
        {
            return (float)b * 0.0001f;
        }
        /// <summary>
        /// Inverse of D, truncating toward zero, so 0.25 gives 2500; a product that float rounding
        /// lands just below an integer loses one unit.
        /// </summary>
        public static int E(this GI a, float b)
        {
            return (int)(b * 10000f);
        }
	}
}
