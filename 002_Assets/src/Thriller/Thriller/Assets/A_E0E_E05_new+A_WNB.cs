/*
 * Turns the contents of a QN into objects through one extension overload per target type, each
 * creating its value and filling it by further calls on the same `a`. The GSB overload first takes
 * a 64-bit type id and uses it to choose which class to construct. The overloads for HSB<>, ISB<>
 * and several other types always construct one fixed class without taking any id. Many record
 * types share a leading sequence that is set through casts to SSB, TSB and USB. Because every call
 * continues on the same `a`, the order of statements inside each overload must match the data.
 */
using System;
using UnityEngine;

namespace A
{
    /// <summary>
    /// Static class of extension methods on QN, so `a.B(out x)` anywhere in namespace A picks an
    /// overload from x's declared type at compile time. A second overload here for an out type that
    /// already has one would not compile.
    /// </summary>
    public static class WKB
    {
        /// <summary>
        /// Takes the type id from a.B() before anything else, then passes the same `a` to the
        /// chosen constructor, which carries on from there. Example: an id of 15641910130260966787
        /// constructs a BGB from `a`; the HSB&lt;ZSB&gt; overload below builds that same class
        /// directly, without an id.
        /// </summary>
        public static void B(this QN a, out GSB b)
        {
            ulong typeId = a.B();
            switch (typeId)
            {
                // An id of zero yields null and takes nothing more from `a`, so arrays filled
                // through this overload, such as QKB's GSB array, can hold null elements.
                case 0uL:
                    b = null;
                    return;
                // C# rejects duplicate case labels, so each id selects exactly one constructor.
                // Adding a record class means adding a case here as well as any fixed-type
                // overload for it.
                case 14271434716558409763uL:
                    b = new VFB(a);
                    return;
                case 14586330503661167945uL:
                    b = new XFB(a);
                    return;
                case 14976380890452827238uL:
                    b = new ZFB(a);
                    return;
                case 15641910130260966787uL:
                    b = new BGB(a);
                    return;
                case 16093262291958469032uL:
                    b = new DGB(a);
                    return;
                case 14010757731457538828uL:
                    b = new FGB(a);
                    return;
                case 3691951850823605024uL:
                    b = new HGB(a);
                    return;
                case 13020899254568292347uL:
                    b = new JGB(a);
                    return;
                case 14631730522713844101uL:
                    b = new LGB(a);
                    return;
                case 7744380677457400291uL:
                    b = new NGB(a);
                    return;
                case 14969418509189478285uL:
                    b = new PGB(a);
                    return;
                case 15156943351369643959uL:
                    b = new RGB(a);
                    return;
                case 14899698021620419970uL:
                    b = new TGB(a);
                    return;
                case 16691157305877294779uL:
                    b = new VGB(a);
                    return;
                case 17109532928488440596uL:
                    b = new XGB(a);
                    return;
                case 866876241366811993uL:
                    b = new ZGB(a);
                    return;
                case 2839747918356855236uL:
                    b = new BHB(a);
                    return;
                case 7851257525594172488uL:
                    b = new DHB(a);
                    return;
                case 1079841621969586695uL:
                    b = new FHB(a);
                    return;
                case 1211160733093983695uL:
                    b = new HHB(a);
                    return;
                case 11825049121670055598uL:
                    b = new JHB(a);
                    return;
                case 16630871534885375458uL:
                    b = new LHB(a);
                    return;
                case 14253624321653360293uL:
                    b = new NHB(a);
                    return;
                case 4787966736563014606uL:
                    b = new PHB(a);
                    return;
                case 2241711105403509580uL:
                    b = new RHB(a);
                    return;
                case 6019365703371936035uL:
                    b = new THB(a);
                    return;
                case 16465701945766007356uL:
                    b = new VHB(a);
                    return;
                case 10665413498926934183uL:
                    b = new XHB(a);
                    return;
                case 5099614710150810292uL:
                    b = new ZHB(a);
                    return;
                case 11834254175499138639uL:
                    b = new BIB(a);
                    return;
                case 4309302588317007059uL:
                    b = new DIB(a);
                    return;
                case 18284974673393377791uL:
                    b = new FIB(a);
                    return;
                case 10344353302806677527uL:
                    b = new HIB(a);
                    return;
                case 1555233020990544628uL:
                    b = new JIB(a);
                    return;
                case 11055021565323361011uL:
                    b = new LIB(a);
                    return;
                case 12692366431571221120uL:
                    b = new NIB(a);
                    return;
                case 3323055580145966074uL:
                    b = new PIB(a);
                    return;
                case 11447634965987206631uL:
                    b = new RIB(a);
                    return;
                case 11403569344295381470uL:
                    b = new TIB(a);
                    return;
                case 3352042200375453967uL:
                    b = new VIB(a);
                    return;
                case 11589100267373545779uL:
                    b = new XIB(a);
                    return;
                case 6227950269079344981uL:
                    b = new ZIB(a);
                    return;
                case 10853182760063024845uL:
                    b = new BJB(a);
                    return;
                case 15978875982920165791uL:
                    b = new DJB(a);
                    return;
                case 15990652039095211609uL:
                    b = new FJB(a);
                    return;
                case 8794310609341972729uL:
                    b = new HJB(a);
                    return;
                case 4260012642823351191uL:
                    b = new JJB(a);
                    return;
                case 4362319981785650999uL:
                    b = new LJB(a);
                    return;
                case 17333676300923050762uL:
                    b = new NJB(a);
                    return;
                case 11060448097749397185uL:
                    b = new PJB(a);
                    return;
                case 2978241145030017621uL:
                    b = new RJB(a);
                    return;
                case 5716270749543622750uL:
                    b = new TJB(a);
                    return;
                case 13982421965426427133uL:
                    b = new VJB(a);
                    return;
                case 10490425583165410318uL:
                    b = new XJB(a);
                    return;
                case 5387917931522326151uL:
                    b = new ZJB(a);
                    return;
                case 1335410765060200461uL:
                    b = new BKB(a);
                    return;
                case 10182360744279641529uL:
                    b = new DKB(a);
                    return;
                case 14118165738163190440uL:
                    b = new FKB(a);
                    return;
                // Any other id throws NotSupportedException with the id in the message. The
                // exception leaves through whichever constructor or delegate asked for the GSB, so
                // that caller produces no object.
                default:
                    throw new NotSupportedException("Unknown record type id: " + typeId);
            }
        }


        /// <summary>
        /// Forms a pair with the next overload: this one fills a plain PSB from one value, while
        /// HSB&lt;PSB&gt; is always a VFB built from `a`. Many types below come in such a pair.
        /// </summary>
        public static void B(this QN a, out PSB b)
        {
            b = new PSB();
            RN.B(a, out b.B);
        }


        /// <summary>
        /// VFB is assigned both to a GSB in the switch and to HSB&lt;PSB&gt; here, so it converts
        /// to both types. This overload takes no id from `a`, so it fits only where the record's
        /// type is already fixed by context.
        /// </summary>
        public static void B(this QN a, out HSB<PSB> b)
        {
            b = new VFB(a);
        }


        /// <summary>
        /// Each cast makes member lookup start at SSB, TSB or USB, so `B` binds to the member
        /// visible from that type rather than the one visible from VSB. `out` requires these to be
        /// fields. The opening steps (SSB's B, then b, c and d, then TSB's B and USB's B) recur in
        /// many types below.
        /// </summary>
        public static void B(this QN a, out VSB b)
        {
            b = new VSB();
            RN.B(a, out ((SSB)b).B);
            RN.B(a, out b.b);
            RN.B(a, out b.c);
            RN.B(a, out b.d);
            RN.B(a, out ((TSB)b).B);
            RN.B(a, out ((USB)b).B);
            RN.B(a, out b.B);
        }


        public static void B(this QN a, out HSB<VSB> b)
        {
            b = new XFB(a);
        }


        /// <summary>
        /// Same opening sequence as VSB, then B and C. XSB and ZSB differ only in their last two
        /// fields, f and g here against i and j there.
        /// </summary>
        public static void B(this QN a, out XSB b)
        {
            b = new XSB();
            RN.B(a, out ((SSB)b).B);
            RN.B(a, out b.b);
            RN.B(a, out b.c);
            RN.B(a, out b.d);
            RN.B(a, out ((TSB)b).B);
            RN.B(a, out ((USB)b).B);
            RN.B(a, out b.B);
            RN.B(a, out b.C);
            RN.B(a, out b.f);
            RN.B(a, out b.g);
        }


        public static void B(this QN a, out HSB<XSB> b)
        {
            b = new ZFB(a);
        }


        public static void B(this QN a, out ZSB b)
        {
            b = new ZSB();
            RN.B(a, out ((SSB)b).B);
            RN.B(a, out b.b);
            RN.B(a, out b.c);
            RN.B(a, out b.d);
            RN.B(a, out ((TSB)b).B);
            RN.B(a, out ((USB)b).B);
            RN.B(a, out b.B);
            RN.B(a, out b.C);
            RN.B(a, out b.i);
            RN.B(a, out b.j);
        }


        public static void B(this QN a, out HSB<ZSB> b)
        {
            b = new BGB(a);
        }


        /// <summary>
        /// No casts: ESB takes nine values straight into B through K. No fixed-type overload
        /// follows it.
        /// </summary>
        public static void B(this QN a, out ESB b)
        {
            b = new ESB();
            RN.B(a, out b.B);
            RN.B(a, out b.C);
            RN.B(a, out b.D);
            RN.B(a, out b.E);
            RN.B(a, out b.G);
            RN.B(a, out b.H);
            RN.B(a, out b.I);
            RN.B(a, out b.J);
            RN.B(a, out b.K);
        }


        /// <summary>
        /// After the full opening sequence, BTB's own B is taken with a.B rather than RN.B, so its
        /// overload is chosen among the QN extension methods by the field's type. l follows.
        /// </summary>
        public static void B(this QN a, out BTB b)
        {
            b = new BTB();
            RN.B(a, out ((SSB)b).B);
            RN.B(a, out b.b);
            RN.B(a, out b.c);
            RN.B(a, out b.d);
            RN.B(a, out ((TSB)b).B);
            RN.B(a, out ((USB)b).B);
            a.B(out b.B);
            RN.B(a, out b.l);
        }


        public static void B(this QN a, out HSB<BTB> b)
        {
            b = new DGB(a);
        }


        /// <summary>
        /// Shorter opening: only SSB's B and b, c, d come before DTB's own B, and the TSB and USB
        /// steps are absent. JTB, MVB, OVB and several others use this same short opening, so the
        /// prefix length differs per type and has to stay as written.
        /// </summary>
        public static void B(this QN a, out DTB b)
        {
            b = new DTB();
            RN.B(a, out ((SSB)b).B);
            RN.B(a, out b.b);
            RN.B(a, out b.c);
            RN.B(a, out b.d);
            RN.B(a, out b.B);
        }


        public static void B(this QN a, out HSB<DTB> b)
        {
            b = new FGB(a);
        }


        public static void B(this QN a, out FTB b)
        {
            b = new FTB();
            RN.B(a, out ((SSB)b).B);
            RN.B(a, out b.b);
            RN.B(a, out b.c);
            RN.B(a, out b.d);
            RN.B(a, out ((TSB)b).B);
            RN.B(a, out ((USB)b).B);
            RN.B(a, out b.B);
        }


        public static void B(this QN a, out HSB<FTB> b)
        {
            b = new HGB(a);
        }


        /// <summary>
        /// Short opening, then B and C with RN.B, p with a.B, and finally q.
        /// </summary>
        public static void B(this QN a, out HTB b)
        {
            b = new HTB();
            RN.B(a, out ((SSB)b).B);
            RN.B(a, out b.b);
            RN.B(a, out b.c);
            RN.B(a, out b.d);
            RN.B(a, out b.B);
            RN.B(a, out b.C);
            a.B(out b.p);
            RN.B(a, out b.q);
        }


        public static void B(this QN a, out HSB<HTB> b)
        {
            b = new JGB(a);
        }


        public static void B(this QN a, out JTB b)
        {
            b = new JTB();
            RN.B(a, out ((SSB)b).B);
            RN.B(a, out b.b);
            RN.B(a, out b.c);
            RN.B(a, out b.d);
            RN.B(a, out b.B);
        }


        public static void B(this QN a, out HSB<JTB> b)
        {
            b = new LGB(a);
        }


        /// <summary>
        /// Here B, b, c and d come without any cast, so B is the member as seen from LTB. VVB, ZVB,
        /// BWB, DWB, AYB and CYB take the same four names in the same way.
        /// </summary>
        public static void B(this QN a, out LTB b)
        {
            b = new LTB();
            RN.B(a, out b.B);
            RN.B(a, out b.b);
            RN.B(a, out b.c);
            RN.B(a, out b.d);
        }


        public static void B(this QN a, out HSB<LTB> b)
        {
            b = new NGB(a);
        }


        public static void B(this QN a, out NTB b)
        {
            b = new NTB();
            RN.B(a, out b.B);
        }


        public static void B(this QN a, out HSB<NTB> b)
        {
            b = new PGB(a);
        }


        public static void B(this QN a, out PTB b)
        {
            b = new PTB();
            RN.B(a, out ((SSB)b).B);
            RN.B(a, out b.b);
            RN.B(a, out b.c);
            RN.B(a, out b.d);
            RN.B(a, out ((TSB)b).B);
            RN.B(a, out ((USB)b).B);
            RN.B(a, out b.B);
            RN.B(a, out b.C);
            RN.B(a, out b.v);
        }


        public static void B(this QN a, out HSB<PTB> b)
        {
            b = new RGB(a);
        }


        /// <summary>
        /// STB and PWB take the identical sequence x, B, C, y, z, aa, ab, and both pair with an
        /// ISB&lt;&gt; overload (TGB and XIB) rather than HSB&lt;&gt;.
        /// </summary>
        public static void B(this QN a, out STB b)
        {
            b = new STB();
            RN.B(a, out b.x);
            RN.B(a, out b.B);
            RN.B(a, out b.C);
            RN.B(a, out b.y);
            RN.B(a, out b.z);
            RN.B(a, out b.aa);
            RN.B(a, out b.ab);
        }


        public static void B(this QN a, out ISB<STB> b)
        {
            b = new TGB(a);
        }


        /// <summary>
        /// Creates a GUB and takes nothing from `a`, leaving its fields to whatever GUB's
        /// constructor sets. IUB and FWB below do the same.
        /// </summary>
        public static void B(this QN a, out GUB b)
        {
            b = new GUB();
        }


        public static void B(this QN a, out HSB<GUB> b)
        {
            b = new VGB(a);
        }


        public static void B(this QN a, out IUB b)
        {
            b = new IUB();
        }


        public static void B(this QN a, out HSB<IUB> b)
        {
            b = new XGB(a);
        }


        /// <summary>
        /// Five values in the order B, C, D, E, G.
        /// </summary>
        public static void B(this QN a, out KUB b)
        {
            b = new KUB();
            RN.B(a, out b.B);
            RN.B(a, out b.C);
            RN.B(a, out b.D);
            RN.B(a, out b.E);
            RN.B(a, out b.G);
        }


        public static void B(this QN a, out HSB<KUB> b)
        {
            b = new ZGB(a);
        }


        public static void B(this QN a, out MUB b)
        {
            b = new MUB();
            RN.B(a, out b.B);
            RN.B(a, out b.C);
        }


        public static void B(this QN a, out HSB<MUB> b)
        {
            b = new BHB(a);
        }


        /// <summary>
        /// Full opening sequence, then PUB's own B with a.B and nothing after it.
        /// </summary>
        public static void B(this QN a, out PUB b)
        {
            b = new PUB();
            RN.B(a, out ((SSB)b).B);
            RN.B(a, out b.b);
            RN.B(a, out b.c);
            RN.B(a, out b.d);
            RN.B(a, out ((TSB)b).B);
            RN.B(a, out ((USB)b).B);
            a.B(out b.B);
        }


        public static void B(this QN a, out HSB<PUB> b)
        {
            b = new DHB(a);
        }


        /// <summary>
        /// RUB has no HSB&lt;RUB&gt; partner. The next method instead maps JSB to FHB, a class the
        /// id switch also builds.
        /// </summary>
        public static void B(this QN a, out RUB b)
        {
            b = new RUB();
            RN.B(a, out b.B);
            RN.B(a, out b.C);
            RN.B(a, out b.D);
            RN.B(a, out b.E);
            RN.B(a, out b.G);
        }


        public static void B(this QN a, out JSB b)
        {
            b = new FHB(a);
        }


        /// <summary>
        /// B, C, bh, D, bj, bi is the order of the data, not alphabetical or declaration order.
        /// Sorting these statements would put values into the wrong fields.
        /// </summary>
        public static void B(this QN a, out WUB b)
        {
            b = new WUB();
            RN.B(a, out b.B);
            RN.B(a, out b.C);
            RN.B(a, out b.bh);
            RN.B(a, out b.D);
            RN.B(a, out b.bj);
            RN.B(a, out b.bi);
        }


        public static void B(this QN a, out ISB<WUB> b)
        {
            b = new HHB(a);
        }


        /// <summary>
        /// bm sits between B and C, and the remaining fields follow as D, E, G, H.
        /// </summary>
        public static void B(this QN a, out YUB b)
        {
            b = new YUB();
            RN.B(a, out b.B);
            RN.B(a, out b.bm);
            RN.B(a, out b.C);
            RN.B(a, out b.D);
            RN.B(a, out b.E);
            RN.B(a, out b.G);
            RN.B(a, out b.H);
        }


        public static void B(this QN a, out HSB<YUB> b)
        {
            b = new JHB(a);
        }


        /// <summary>
        /// BVB holds only an array of AVB. The delegate builds one AVB per invocation through the
        /// AVB overload near the end of this class, which takes B, bo and C.
        /// </summary>
        public static void B(this QN a, out BVB b)
        {
            b = new BVB();
            RN.B(a, out b.B, delegate
            {
                AVB item;
                a.B(out item);
                return item;
            });
        }


        public static void B(this QN a, out HSB<BVB> b)
        {
            b = new LHB(a);
        }


        public static void B(this QN a, out DVB b)
        {
            b = new DVB();
            RN.B(a, out ((SSB)b).B);
            RN.B(a, out b.b);
            RN.B(a, out b.c);
            RN.B(a, out b.d);
            RN.B(a, out ((TSB)b).B);
            RN.B(a, out ((USB)b).B);
            RN.B(a, out b.B);
        }


        public static void B(this QN a, out HSB<DVB> b)
        {
            b = new NHB(a);
        }


        public static void B(this QN a, out FVB b)
        {
            b = new FVB();
            RN.B(a, out ((SSB)b).B);
            RN.B(a, out b.b);
            RN.B(a, out b.c);
            RN.B(a, out b.d);
            RN.B(a, out ((TSB)b).B);
            RN.B(a, out ((USB)b).B);
            RN.B(a, out b.B);
        }


        public static void B(this QN a, out HSB<FVB> b)
        {
            b = new PHB(a);
        }


        /// <summary>
        /// IVB, KVB, HWB, JWB and FXB share one shape: the full opening sequence, then their own B
        /// with a.B, then one more value with RN.B (bs, bu, cu, cw and fd).
        /// </summary>
        public static void B(this QN a, out IVB b)
        {
            b = new IVB();
            RN.B(a, out ((SSB)b).B);
            RN.B(a, out b.b);
            RN.B(a, out b.c);
            RN.B(a, out b.d);
            RN.B(a, out ((TSB)b).B);
            RN.B(a, out ((USB)b).B);
            a.B(out b.B);
            RN.B(a, out b.bs);
        }


        public static void B(this QN a, out HSB<IVB> b)
        {
            b = new RHB(a);
        }


        public static void B(this QN a, out KVB b)
        {
            b = new KVB();
            RN.B(a, out ((SSB)b).B);
            RN.B(a, out b.b);
            RN.B(a, out b.c);
            RN.B(a, out b.d);
            RN.B(a, out ((TSB)b).B);
            RN.B(a, out ((USB)b).B);
            a.B(out b.B);
            RN.B(a, out b.bu);
        }


        public static void B(this QN a, out HSB<KVB> b)
        {
            b = new THB(a);
        }


        public static void B(this QN a, out MVB b)
        {
            b = new MVB();
            RN.B(a, out ((SSB)b).B);
            RN.B(a, out b.b);
            RN.B(a, out b.c);
            RN.B(a, out b.d);
            RN.B(a, out b.B);
        }


        public static void B(this QN a, out HSB<MVB> b)
        {
            b = new VHB(a);
        }


        public static void B(this QN a, out OVB b)
        {
            b = new OVB();
            RN.B(a, out ((SSB)b).B);
            RN.B(a, out b.b);
            RN.B(a, out b.c);
            RN.B(a, out b.d);
            RN.B(a, out b.B);
        }


        public static void B(this QN a, out HSB<OVB> b)
        {
            b = new XHB(a);
        }


        public static void B(this QN a, out QVB b)
        {
            b = new QVB();
            RN.B(a, out b.B);
        }


        public static void B(this QN a, out HSB<QVB> b)
        {
            b = new ZHB(a);
        }


        /// <summary>
        /// Two values: B, then ch.
        /// </summary>
        public static void B(this QN a, out TVB b)
        {
            b = new TVB();
            RN.B(a, out b.B);
            RN.B(a, out b.ch);
        }


        public static void B(this QN a, out HSB<TVB> b)
        {
            b = new BIB(a);
        }


        public static void B(this QN a, out VVB b)
        {
            b = new VVB();
            RN.B(a, out b.B);
            RN.B(a, out b.b);
            RN.B(a, out b.c);
            RN.B(a, out b.d);
        }


        public static void B(this QN a, out HSB<VVB> b)
        {
            b = new DIB(a);
        }


        /// <summary>
        /// Order is B, ck, cl, C, cm, cn. The paired overload returns an FIB typed as
        /// ISB&lt;XVB&gt;.
        /// </summary>
        public static void B(this QN a, out XVB b)
        {
            b = new XVB();
            RN.B(a, out b.B);
            RN.B(a, out b.ck);
            RN.B(a, out b.cl);
            RN.B(a, out b.C);
            RN.B(a, out b.cm);
            RN.B(a, out b.cn);
        }


        public static void B(this QN a, out ISB<XVB> b)
        {
            b = new FIB(a);
        }


        public static void B(this QN a, out ZVB b)
        {
            b = new ZVB();
            RN.B(a, out b.B);
            RN.B(a, out b.b);
            RN.B(a, out b.c);
            RN.B(a, out b.d);
        }


        public static void B(this QN a, out HSB<ZVB> b)
        {
            b = new HIB(a);
        }


        public static void B(this QN a, out BWB b)
        {
            b = new BWB();
            RN.B(a, out b.B);
            RN.B(a, out b.b);
            RN.B(a, out b.c);
            RN.B(a, out b.d);
        }


        public static void B(this QN a, out HSB<BWB> b)
        {
            b = new JIB(a);
        }


        public static void B(this QN a, out DWB b)
        {
            b = new DWB();
            RN.B(a, out b.B);
            RN.B(a, out b.b);
            RN.B(a, out b.c);
            RN.B(a, out b.d);
        }


        public static void B(this QN a, out HSB<DWB> b)
        {
            b = new LIB(a);
        }


        public static void B(this QN a, out FWB b)
        {
            b = new FWB();
        }


        public static void B(this QN a, out HSB<FWB> b)
        {
            b = new NIB(a);
        }


        public static void B(this QN a, out HWB b)
        {
            b = new HWB();
            RN.B(a, out ((SSB)b).B);
            RN.B(a, out b.b);
            RN.B(a, out b.c);
            RN.B(a, out b.d);
            RN.B(a, out ((TSB)b).B);
            RN.B(a, out ((USB)b).B);
            a.B(out b.B);
            RN.B(a, out b.cu);
        }


        public static void B(this QN a, out HSB<HWB> b)
        {
            b = new PIB(a);
        }


        public static void B(this QN a, out JWB b)
        {
            b = new JWB();
            RN.B(a, out ((SSB)b).B);
            RN.B(a, out b.b);
            RN.B(a, out b.c);
            RN.B(a, out b.d);
            RN.B(a, out ((TSB)b).B);
            RN.B(a, out ((USB)b).B);
            a.B(out b.B);
            RN.B(a, out b.cw);
        }


        public static void B(this QN a, out HSB<JWB> b)
        {
            b = new RIB(a);
        }


        /// <summary>
        /// Eighteen values. da comes before dc, which comes before db, so the statement order here
        /// is the only record of the layout.
        /// </summary>
        public static void B(this QN a, out LWB b)
        {
            b = new LWB();
            RN.B(a, out b.B);
            RN.B(a, out b.C);
            RN.B(a, out b.cy);
            RN.B(a, out b.cz);
            RN.B(a, out b.D);
            RN.B(a, out b.E);
            RN.B(a, out b.G);
            RN.B(a, out b.H);
            RN.B(a, out b.da);
            RN.B(a, out b.dc);
            RN.B(a, out b.db);
            RN.B(a, out b.dd);
            RN.B(a, out b.de);
            RN.B(a, out b.df);
            RN.B(a, out b.dg);
            RN.B(a, out b.dh);
            RN.B(a, out b.I);
            RN.B(a, out b.J);
        }


        public static void B(this QN a, out HSB<LWB> b)
        {
            b = new TIB(a);
        }


        public static void B(this QN a, out NWB b)
        {
            b = new NWB();
            RN.B(a, out b.B);
        }


        public static void B(this QN a, out HSB<NWB> b)
        {
            b = new VIB(a);
        }


        public static void B(this QN a, out PWB b)
        {
            b = new PWB();
            RN.B(a, out b.x);
            RN.B(a, out b.B);
            RN.B(a, out b.C);
            RN.B(a, out b.y);
            RN.B(a, out b.z);
            RN.B(a, out b.aa);
            RN.B(a, out b.ab);
        }


        public static void B(this QN a, out ISB<PWB> b)
        {
            b = new XIB(a);
        }


        /// <summary>
        /// Short opening sequence, then B and dp.
        /// </summary>
        public static void B(this QN a, out SWB b)
        {
            b = new SWB();
            RN.B(a, out ((SSB)b).B);
            RN.B(a, out b.b);
            RN.B(a, out b.c);
            RN.B(a, out b.d);
            RN.B(a, out b.B);
            RN.B(a, out b.dp);
        }


        public static void B(this QN a, out HSB<SWB> b)
        {
            b = new ZIB(a);
        }


        /// <summary>
        /// Short opening sequence, then B, C, D, dr, ds.
        /// </summary>
        public static void B(this QN a, out UWB b)
        {
            b = new UWB();
            RN.B(a, out ((SSB)b).B);
            RN.B(a, out b.b);
            RN.B(a, out b.c);
            RN.B(a, out b.d);
            RN.B(a, out b.B);
            RN.B(a, out b.C);
            RN.B(a, out b.D);
            RN.B(a, out b.dr);
            RN.B(a, out b.ds);
        }


        public static void B(this QN a, out HSB<UWB> b)
        {
            b = new BJB(a);
        }


        /// <summary>
        /// B and C, then du, dv, dw, dx.
        /// </summary>
        public static void B(this QN a, out WWB b)
        {
            b = new WWB();
            RN.B(a, out b.B);
            RN.B(a, out b.C);
            RN.B(a, out b.du);
            RN.B(a, out b.dv);
            RN.B(a, out b.dw);
            RN.B(a, out b.dx);
        }


        public static void B(this QN a, out HSB<WWB> b)
        {
            b = new DJB(a);
        }


        /// <summary>
        /// Short opening sequence, then ZWB's own B with a.B.
        /// </summary>
        public static void B(this QN a, out ZWB b)
        {
            b = new ZWB();
            RN.B(a, out ((SSB)b).B);
            RN.B(a, out b.b);
            RN.B(a, out b.c);
            RN.B(a, out b.d);
            a.B(out b.B);
        }


        public static void B(this QN a, out HSB<ZWB> b)
        {
            b = new FJB(a);
        }


        /// <summary>
        /// Short opening sequence, then ey and ez before B and ex after it, followed by C, D, E, G,
        /// fa, fb. The names give no hint of this order.
        /// </summary>
        public static void B(this QN a, out DXB b)
        {
            b = new DXB();
            RN.B(a, out ((SSB)b).B);
            RN.B(a, out b.b);
            RN.B(a, out b.c);
            RN.B(a, out b.d);
            RN.B(a, out b.ey);
            RN.B(a, out b.ez);
            RN.B(a, out b.B);
            RN.B(a, out b.ex);
            RN.B(a, out b.C);
            RN.B(a, out b.D);
            RN.B(a, out b.E);
            RN.B(a, out b.G);
            RN.B(a, out b.fa);
            RN.B(a, out b.fb);
        }


        public static void B(this QN a, out HSB<DXB> b)
        {
            b = new HJB(a);
        }


        public static void B(this QN a, out FXB b)
        {
            b = new FXB();
            RN.B(a, out ((SSB)b).B);
            RN.B(a, out b.b);
            RN.B(a, out b.c);
            RN.B(a, out b.d);
            RN.B(a, out ((TSB)b).B);
            RN.B(a, out ((USB)b).B);
            a.B(out b.B);
            RN.B(a, out b.fd);
        }


        public static void B(this QN a, out HSB<FXB> b)
        {
            b = new JJB(a);
        }


        /// <summary>
        /// Keeps SSB's B, b, c, d and TSB's B, but has no USB step before its own B. It is the only
        /// type in this class with that opening length.
        /// </summary>
        public static void B(this QN a, out HXB b)
        {
            b = new HXB();
            RN.B(a, out ((SSB)b).B);
            RN.B(a, out b.b);
            RN.B(a, out b.c);
            RN.B(a, out b.d);
            RN.B(a, out ((TSB)b).B);
            RN.B(a, out b.B);
        }


        public static void B(this QN a, out HSB<HXB> b)
        {
            b = new LJB(a);
        }


        /// <summary>
        /// KXB holds only an array of JXB. Each JXB comes from the JXB overload near the end, which
        /// takes fg, fh, B, C.
        /// </summary>
        public static void B(this QN a, out KXB b)
        {
            b = new KXB();
            RN.B(a, out b.B, delegate
            {
                JXB item;
                a.B(out item);
                return item;
            });
        }


        public static void B(this QN a, out HSB<KXB> b)
        {
            b = new NJB(a);
        }


        /// <summary>
        /// Short opening sequence, then fm before B.
        /// </summary>
        public static void B(this QN a, out OXB b)
        {
            b = new OXB();
            RN.B(a, out ((SSB)b).B);
            RN.B(a, out b.b);
            RN.B(a, out b.c);
            RN.B(a, out b.d);
            RN.B(a, out b.fm);
            RN.B(a, out b.B);
        }


        public static void B(this QN a, out HSB<OXB> b)
        {
            b = new PJB(a);
        }


        /// <summary>
        /// fp comes before C, and fo before fq, then D through H.
        /// </summary>
        public static void B(this QN a, out QXB b)
        {
            b = new QXB();
            RN.B(a, out b.B);
            RN.B(a, out b.fp);
            RN.B(a, out b.C);
            RN.B(a, out b.fo);
            RN.B(a, out b.fq);
            RN.B(a, out b.D);
            RN.B(a, out b.E);
            RN.B(a, out b.G);
            RN.B(a, out b.H);
        }


        public static void B(this QN a, out HSB<QXB> b)
        {
            b = new RJB(a);
        }


        /// <summary>
        /// fs comes between B and C, then D, E, G.
        /// </summary>
        public static void B(this QN a, out SXB b)
        {
            b = new SXB();
            RN.B(a, out b.B);
            RN.B(a, out b.fs);
            RN.B(a, out b.C);
            RN.B(a, out b.D);
            RN.B(a, out b.E);
            RN.B(a, out b.G);
        }


        public static void B(this QN a, out HSB<SXB> b)
        {
            b = new TJB(a);
        }


        /// <summary>
        /// UXB and XXB are laid out alike: the short opening sequence, then B as an array of
        /// strings whose delegate builds each string with RN.B.
        /// </summary>
        public static void B(this QN a, out UXB b)
        {
            b = new UXB();
            RN.B(a, out ((SSB)b).B);
            RN.B(a, out b.b);
            RN.B(a, out b.c);
            RN.B(a, out b.d);
            RN.B(a, out b.B, delegate
            {
                string item;
                RN.B(a, out item);
                return item;
            });
        }


        public static void B(this QN a, out HSB<UXB> b)
        {
            b = new VJB(a);
        }


        public static void B(this QN a, out XXB b)
        {
            b = new XXB();
            RN.B(a, out ((SSB)b).B);
            RN.B(a, out b.b);
            RN.B(a, out b.c);
            RN.B(a, out b.d);
            RN.B(a, out b.B, delegate
            {
                string item;
                RN.B(a, out item);
                return item;
            });
        }


        public static void B(this QN a, out HSB<XXB> b)
        {
            b = new XJB(a);
        }


        public static void B(this QN a, out AYB b)
        {
            b = new AYB();
            RN.B(a, out b.B);
            RN.B(a, out b.b);
            RN.B(a, out b.c);
            RN.B(a, out b.d);
        }


        public static void B(this QN a, out HSB<AYB> b)
        {
            b = new ZJB(a);
        }


        public static void B(this QN a, out CYB b)
        {
            b = new CYB();
            RN.B(a, out b.B);
            RN.B(a, out b.b);
            RN.B(a, out b.c);
            RN.B(a, out b.d);
        }


        public static void B(this QN a, out HSB<CYB> b)
        {
            b = new BKB(a);
        }


        /// <summary>
        /// Order is B, gb, gc, C, gd, D. The paired overload returns a DKB typed as ISB&lt;EYB&gt;.
        /// </summary>
        public static void B(this QN a, out EYB b)
        {
            b = new EYB();
            RN.B(a, out b.B);
            RN.B(a, out b.gb);
            RN.B(a, out b.gc);
            RN.B(a, out b.C);
            RN.B(a, out b.gd);
            RN.B(a, out b.D);
        }


        public static void B(this QN a, out ISB<EYB> b)
        {
            b = new DKB(a);
        }


        /// <summary>
        /// Short opening sequence, then GYB's own B.
        /// </summary>
        public static void B(this QN a, out GYB b)
        {
            b = new GYB();
            RN.B(a, out ((SSB)b).B);
            RN.B(a, out b.b);
            RN.B(a, out b.c);
            RN.B(a, out b.d);
            RN.B(a, out b.B);
        }


        public static void B(this QN a, out HSB<GYB> b)
        {
            b = new FKB(a);
        }


        /// <summary>
        /// These four overloads each construct one fixed class from `a` without an id: HKB for QK,
        /// IKB for UM, JKB for MSB and LKB for NSB. None of the four classes appears in the id
        /// switch.
        /// </summary>
        public static void B(this QN a, out QK b)
        {
            b = new HKB(a);
        }


        public static void B(this QN a, out UM b)
        {
            b = new IKB(a);
        }


        public static void B(this QN a, out MSB b)
        {
            b = new JKB(a);
        }


        public static void B(this QN a, out NSB b)
        {
            b = new LKB(a);
        }


        /// <summary>
        /// WKB.B(a, out b.ahv) is the static form of the extension call a.B(out b.ahv). Both
        /// resolve among the overloads in this class by the field's type.
        /// </summary>
        public static void B(this QN a, out SN b)
        {
            b = new SN();
            RN.B(a, out b.B);
            RN.B(a, out b.C);
            RN.B(a, out b.ahr);
            RN.B(a, out b.ahs);
            RN.B(a, out b.D);
            a.B(out b.aht);
            a.B(out b.ahu);
            WKB.B(a, out b.ahv);
        }


        public static void B(this QN a, out TN b)
        {
            b = new TN();
            a.B(out b.B);
            a.B(out b.C);
            a.B(out b.D);
            a.B(out b.E);
        }


        /// <summary>
        /// Mixes three call forms: a.B for ahw, ahz, aig, aih and G through Q; RN.B for the
        /// a-prefixed values; and WKB.B for ahy, ail and aim. Each step still runs in statement
        /// order on the same `a`.
        /// </summary>
        public static void B(this QN a, out UN b)
        {
            b = new UN();
            a.B(out b.ahw);
            RN.B(a, out b.ahx);
            WKB.B(a, out b.ahy);
            a.B(out b.ahz);
            RN.B(a, out b.aia);
            RN.B(a, out b.aib);
            RN.B(a, out b.aic);
            RN.B(a, out b.aid);
            RN.B(a, out b.aie);
            RN.B(a, out b.aif);
            a.B(out b.aig);
            a.B(out b.aih);
            a.B(out b.G);
            a.B(out b.H);
            a.B(out b.I);
            a.B(out b.J);
            a.B(out b.K);
            a.B(out b.M);
            RN.B(a, out b.aii);
            RN.B(a, out b.aij);
            a.B(out b.N);
            a.B(out b.O);
            a.B(out b.P);
            a.B(out b.Q);
            RN.B(a, out b.aik);
            WKB.B(a, out b.ail);
            WKB.B(a, out b.aim);
        }


        /// <summary>
        /// Builds one element of OKB's YKB arrays: B with a.B, then dfw, C, dfx and dfy.
        /// </summary>
        public static void B(this QN a, out YKB b)
        {
            b = new YKB();
            a.B(out b.B);
            RN.B(a, out b.dfw);
            RN.B(a, out b.C);
            RN.B(a, out b.dfx);
            RN.B(a, out b.dfy);
        }


        /// <summary>
        /// Used for OKB's two BI fields. It creates a new BI on every call and takes five values.
        /// </summary>
        public static void B(this QN a, out BI b)
        {
            b = new BI();
            RN.B(a, out b.B);
            RN.B(a, out b.C);
            RN.B(a, out b.tx);
            RN.B(a, out b.ty);
            RN.B(a, out b.D);
        }


        /// <summary>
        /// ZH, CI and FSB each map to one class: MKB, OKB and QKB. OKB and QKB are the classes in
        /// the other two files, whose constructors take all their data from the same `a`.
        /// </summary>
        public static void B(this QN a, out ZH b)
        {
            b = new MKB(a);
        }


        public static void B(this QN a, out CI b)
        {
            b = new OKB(a);
        }


        public static void B(this QN a, out FSB b)
        {
            b = new QKB(a);
        }


        /// <summary>
        /// Starts with am and moves between names (C, an, ao, D, E, aq with a.B, ar, ap, av, at,
        /// au, al, ak) before B and G through J. No fixed-type overload exists for SUB.
        /// </summary>
        public static void B(this QN a, out SUB b)
        {
            b = new SUB();
            RN.B(a, out b.am);
            RN.B(a, out b.C);
            RN.B(a, out b.an);
            RN.B(a, out b.ao);
            RN.B(a, out b.D);
            RN.B(a, out b.E);
            a.B(out b.aq);
            RN.B(a, out b.ar);
            RN.B(a, out b.ap);
            RN.B(a, out b.av);
            RN.B(a, out b.at);
            RN.B(a, out b.au);
            RN.B(a, out b.al);
            RN.B(a, out b.ak);
            RN.B(a, out b.B);
            RN.B(a, out b.G);
            RN.B(a, out b.H);
            RN.B(a, out b.I);
            RN.B(a, out b.J);
        }


        /// <summary>
        /// Seventeen values: et, eu and ev come after B, and ew after C.
        /// </summary>
        public static void B(this QN a, out BXB b)
        {
            b = new BXB();
            RN.B(a, out b.B);
            RN.B(a, out b.et);
            RN.B(a, out b.eu);
            RN.B(a, out b.ev);
            RN.B(a, out b.C);
            RN.B(a, out b.ew);
            RN.B(a, out b.D);
            RN.B(a, out b.E);
            RN.B(a, out b.G);
            RN.B(a, out b.H);
            RN.B(a, out b.I);
            RN.B(a, out b.J);
            RN.B(a, out b.K);
            RN.B(a, out b.M);
            RN.B(a, out b.N);
            RN.B(a, out b.O);
            RN.B(a, out b.P);
        }


        /// <summary>
        /// Takes eighteen values, ea through er, with RN.B, then eighteen more, dz and C through V,
        /// with a.B. a.B binds to a QN extension method and RN.B to a static method of RN, so
        /// moving a field between the two groups changes which method fills it.
        /// </summary>
        public static void B(this QN a, out YWB b)
        {
            b = new YWB();
            RN.B(a, out b.ea);
            RN.B(a, out b.eb);
            RN.B(a, out b.ec);
            RN.B(a, out b.ed);
            RN.B(a, out b.ee);
            RN.B(a, out b.ef);
            RN.B(a, out b.eg);
            RN.B(a, out b.eh);
            RN.B(a, out b.ei);
            RN.B(a, out b.ej);
            RN.B(a, out b.ek);
            RN.B(a, out b.el);
            RN.B(a, out b.em);
            RN.B(a, out b.en);
            RN.B(a, out b.eo);
            RN.B(a, out b.ep);
            RN.B(a, out b.eq);
            RN.B(a, out b.er);
            a.B(out b.dz);
            a.B(out b.C);
            a.B(out b.D);
            a.B(out b.E);
            a.B(out b.G);
            a.B(out b.H);
            a.B(out b.I);
            a.B(out b.J);
            a.B(out b.K);
            a.B(out b.M);
            a.B(out b.N);
            a.B(out b.O);
            a.B(out b.P);
            a.B(out b.Q);
            a.B(out b.R);
            a.B(out b.S);
            a.B(out b.U);
            a.B(out b.V);
        }


        public static void B(this QN a, out AVB b)
        {
            b = new AVB();
            RN.B(a, out b.B);
            RN.B(a, out b.bo);
            RN.B(a, out b.C);
        }


        /// <summary>
        /// JXB elements for KXB: fg and fh come before B and C.
        /// </summary>
        public static void B(this QN a, out JXB b)
        {
            b = new JXB();
            RN.B(a, out b.fg);
            RN.B(a, out b.fh);
            RN.B(a, out b.B);
            RN.B(a, out b.C);
        }


        /// <summary>
        /// Element type of QKB's NXB array: fk, then a string array built through the delegate,
        /// then B, and last fj with a.B.
        /// </summary>
        public static void B(this QN a, out NXB b)
        {
            b = new NXB();
            RN.B(a, out b.fk);
            RN.B(a, out b.fl, delegate
            {
                string item;
                RN.B(a, out item);
                return item;
            });
            RN.B(a, out b.B);
            a.B(out b.fj);
        }
    }
}
