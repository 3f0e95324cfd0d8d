/*
 * Defines 24 sealed node types. Each one loads a typed data value and an array of child nodes from
 * a single QN source in its constructor. Every constructor reads the same source object in a fixed
 * order: first an optional GameObject target (and, in FHB, a float), then the data value through
 * WKB.B, then the children through RN.B. The children call receives a lambda that reads one GSB
 * from that same source each time it runs. After construction no field is ever reassigned, and the
 * accessors return exactly what was stored. The classes differ only in their data type and in
 * whether they also implement KSB, ISB or JSB.
 */
namespace A
{
    /// <summary>
    /// Holds a PSB value and implements GSB and HSB&lt;PSB&gt; only, without the KSB that most of
    /// the following classes add.
    /// </summary>
    public sealed class VFB : GSB, HSB<PSB>
    {
        /// <summary>
        /// Assigned once in the constructor and handed out by B(); nothing in the class changes it
        /// later.
        /// </summary>
        private PSB data;
        /// <summary>
        /// Child nodes read from source after data; the same array instance is returned by C().
        /// </summary>
        private GSB[] children;
        /// <summary>
        /// Reads this node's own data before any child, so the data comes ahead of the child
        /// records in what is consumed from source.
        /// </summary>
        public VFB(QN source)
        {
            WKB.B(source, out data);
            // The lambda captures source, so each child it reads comes from the very object that
            // supplied data; each child is typed only as GSB here.
            RN.B(source, out children, () =>
            {
                WKB.B(source, out GSB child);
                return child;
            });
        }
        public PSB B()
        {
            // Returns the stored reference; no copy is made here.
            return this.data;
        }
        public GSB[] C()
        {
            // Returns the stored array itself, not a copy, so a caller writing into its elements
            // changes this node's children for every later caller.
            return this.children;
        }
    }
    /// <summary>
    /// Same construction order and accessors as VFB, holding a VSB value, and it also implements
    /// KSB.
    /// </summary>
    public sealed class XFB : GSB, KSB, HSB<VSB>
    {
        private VSB data;
        private GSB[] children;
        public XFB(QN source)
        {
            WKB.B(source, out data);
            RN.B(source, out children, () =>
            {
                WKB.B(source, out GSB child);
                return child;
            });
        }
        public VSB B()
        {
            return this.data;
        }
        public GSB[] C()
        {
            return this.children;
        }
    }
    /// <summary>
    /// Stores an XSB value; construction and accessors match XFB, including KSB.
    /// </summary>
    public sealed class ZFB : GSB, KSB, HSB<XSB>
    {
        private XSB data;
        private GSB[] children;
        public ZFB(QN source)
        {
            WKB.B(source, out data);
            RN.B(source, out children, () =>
            {
                WKB.B(source, out GSB child);
                return child;
            });
        }
        public XSB B()
        {
            return this.data;
        }
        public GSB[] C()
        {
            return this.children;
        }
    }
    /// <summary>
    /// Keeps a ZSB value and joins the KSB group; otherwise identical in shape to XFB.
    /// </summary>
    public sealed class BGB : GSB, KSB, HSB<ZSB>
    {
        private ZSB data;
        private GSB[] children;
        public BGB(QN source)
        {
            WKB.B(source, out data);
            RN.B(source, out children, () =>
            {
                WKB.B(source, out GSB child);
                return child;
            });
        }
        public ZSB B()
        {
            return this.data;
        }
        public GSB[] C()
        {
            return this.children;
        }
    }
    /// <summary>
    /// Keeps a BTB value; implements KSB like the classes before it.
    /// </summary>
    public sealed class DGB : GSB, KSB, HSB<BTB>
    {
        private BTB data;
        private GSB[] children;
        public DGB(QN source)
        {
            WKB.B(source, out data);
            RN.B(source, out children, () =>
            {
                WKB.B(source, out GSB child);
                return child;
            });
        }
        public BTB B()
        {
            return this.data;
        }
        public GSB[] C()
        {
            return this.children;
        }
    }
    /// <summary>
    /// Keeps a DTB value; implements KSB.
    /// </summary>
    public sealed class FGB : GSB, KSB, HSB<DTB>
    {
        private DTB data;
        private GSB[] children;
        public FGB(QN source)
        {
            WKB.B(source, out data);
            RN.B(source, out children, () =>
            {
                WKB.B(source, out GSB child);
                return child;
            });
        }
        public DTB B()
        {
            return this.data;
        }
        public GSB[] C()
        {
            return this.children;
        }
    }
    /// <summary>
    /// Keeps an FTB value; implements KSB.
    /// </summary>
    public sealed class HGB : GSB, KSB, HSB<FTB>
    {
        private FTB data;
        private GSB[] children;
        public HGB(QN source)
        {
            WKB.B(source, out data);
            RN.B(source, out children, () =>
            {
                WKB.B(source, out GSB child);
                return child;
            });
        }
        public FTB B()
        {
            return this.data;
        }
        public GSB[] C()
        {
            return this.children;
        }
    }
    /// <summary>
    /// Keeps an HTB value; implements KSB.
    /// </summary>
    public sealed class JGB : GSB, KSB, HSB<HTB>
    {
        private HTB data;
        private GSB[] children;
        public JGB(QN source)
        {
            WKB.B(source, out data);
            RN.B(source, out children, () =>
            {
                WKB.B(source, out GSB child);
                return child;
            });
        }
        public HTB B()
        {
            return this.data;
        }
        public GSB[] C()
        {
            return this.children;
        }
    }
    /// <summary>
    /// Keeps a JTB value; implements KSB.
    /// </summary>
    public sealed class LGB : GSB, KSB, HSB<JTB>
    {
        private JTB data;
        private GSB[] children;
        public LGB(QN source)
        {
            WKB.B(source, out data);
            RN.B(source, out children, () =>
            {
                WKB.B(source, out GSB child);
                return child;
            });
        }
        public JTB B()
        {
            return this.data;
        }
        public GSB[] C()
        {
            return this.children;
        }
    }
    /// <summary>
    /// Keeps an LTB value; implements KSB.
    /// </summary>
    public sealed class NGB : GSB, KSB, HSB<LTB>
    {
        private LTB data;
        private GSB[] children;
        public NGB(QN source)
        {
            WKB.B(source, out data);
            RN.B(source, out children, () =>
            {
                WKB.B(source, out GSB child);
                return child;
            });
        }
        public LTB B()
        {
            return this.data;
        }
        public GSB[] C()
        {
            return this.children;
        }
    }
    /// <summary>
    /// Keeps an NTB value and, like VFB, leaves out KSB.
    /// </summary>
    public sealed class PGB : GSB, HSB<NTB>
    {
        private NTB data;
        private GSB[] children;
        public PGB(QN source)
        {
            WKB.B(source, out data);
            RN.B(source, out children, () =>
            {
                WKB.B(source, out GSB child);
                return child;
            });
        }
        public NTB B()
        {
            return this.data;
        }
        public GSB[] C()
        {
            return this.children;
        }
    }
    /// <summary>
    /// Keeps a PTB value and implements KSB again.
    /// </summary>
    public sealed class RGB : GSB, KSB, HSB<PTB>
    {
        private PTB data;
        private GSB[] children;
        public RGB(QN source)
        {
            WKB.B(source, out data);
            RN.B(source, out children, () =>
            {
                WKB.B(source, out GSB child);
                return child;
            });
        }
        public PTB B()
        {
            return this.data;
        }
        public GSB[] C()
        {
            return this.children;
        }
    }
    /// <summary>
    /// Besides GSB and HSB&lt;STB&gt;, this class implements ISB&lt;STB&gt; and carries a
    /// GameObject target, which D() exposes.
    /// </summary>
    public sealed class TGB : HSB<STB>, ISB<STB>, GSB
    {
        private UnityEngine.GameObject target;
        private STB data;
        private GSB[] children;
        public TGB(QN source)
        {
            // The target is read before data, so for this type source must yield the GameObject
            // first, then the STB value, then the children.
            source.B(out target);
            WKB.B(source, out data);
            RN.B(source, out children, () =>
            {
                WKB.B(source, out GSB child);
                return child;
            });
        }
        /// <summary>
        /// Returns the GameObject captured at construction; there is no way to replace it
        /// afterwards.
        /// </summary>
        public UnityEngine.GameObject D()
        {
            return this.target;
        }
        public STB B()
        {
            return this.data;
        }
        public GSB[] C()
        {
            return this.children;
        }
    }
    /// <summary>
    /// Keeps a GUB value; no KSB, no target.
    /// </summary>
    public sealed class VGB : GSB, HSB<GUB>
    {
        private GUB data;
        private GSB[] children;
        public VGB(QN source)
        {
            WKB.B(source, out data);
            RN.B(source, out children, () =>
            {
                WKB.B(source, out GSB child);
                return child;
            });
        }
        public GUB B()
        {
            return this.data;
        }
        public GSB[] C()
        {
            return this.children;
        }
    }
    /// <summary>
    /// Keeps an IUB value; no KSB, no target.
    /// </summary>
    public sealed class XGB : GSB, HSB<IUB>
    {
        private IUB data;
        private GSB[] children;
        public XGB(QN source)
        {
            WKB.B(source, out data);
            RN.B(source, out children, () =>
            {
                WKB.B(source, out GSB child);
                return child;
            });
        }
        public IUB B()
        {
            return this.data;
        }
        public GSB[] C()
        {
            return this.children;
        }
    }
    /// <summary>
    /// Keeps a KUB value; listing HSB before GSB does not change behaviour, since interface order
    /// in the declaration has no effect.
    /// </summary>
    public sealed class ZGB : HSB<KUB>, GSB
    {
        private KUB data;
        private GSB[] children;
        public ZGB(QN source)
        {
            WKB.B(source, out data);
            RN.B(source, out children, () =>
            {
                WKB.B(source, out GSB child);
                return child;
            });
        }
        public KUB B()
        {
            return this.data;
        }
        public GSB[] C()
        {
            return this.children;
        }
    }
    /// <summary>
    /// Keeps an MUB value; no KSB, no target.
    /// </summary>
    public sealed class BHB : GSB, HSB<MUB>
    {
        private MUB data;
        private GSB[] children;
        public BHB(QN source)
        {
            WKB.B(source, out data);
            RN.B(source, out children, () =>
            {
                WKB.B(source, out GSB child);
                return child;
            });
        }
        public MUB B()
        {
            return this.data;
        }
        public GSB[] C()
        {
            return this.children;
        }
    }
    /// <summary>
    /// Keeps a PUB value and implements KSB.
    /// </summary>
    public sealed class DHB : GSB, HSB<PUB>, KSB
    {
        private PUB data;
        private GSB[] children;
        public DHB(QN source)
        {
            WKB.B(source, out data);
            RN.B(source, out children, () =>
            {
                WKB.B(source, out GSB child);
                return child;
            });
        }
        public PUB B()
        {
            return this.data;
        }
        public GSB[] C()
        {
            return this.children;
        }
    }
    /// <summary>
    /// Implements JSB instead of ISB. It stores a float alongside the target, exposed through G()
    /// and E() respectively.
    /// </summary>
    public sealed class FHB : GSB, HSB<SUB>, JSB
    {
        private UnityEngine.GameObject target;
        private float value;
        private SUB data;
        private GSB[] children;
        public FHB(QN source)
        {
            // Read order here is target, float, data, then children; any source feeding this type
            // has to follow that order.
            source.B(out target);
            RN.B(source, out value);
            WKB.B(source, out data);
            RN.B(source, out children, () =>
            {
                WKB.B(source, out GSB child);
                return child;
            });
        }
        /// <summary>
        /// Returns the target under the name E(), where TGB and HHB use D().
        /// </summary>
        public UnityEngine.GameObject E()
        {
            return this.target;
        }
        /// <summary>
        /// Returns the float exactly as read; no range is checked anywhere in this class.
        /// </summary>
        public float G()
        {
            return this.value;
        }
        public SUB B()
        {
            return this.data;
        }
        public GSB[] C()
        {
            return this.children;
        }
    }
    /// <summary>
    /// Same shape as TGB but with a WUB value: target read first, exposed through D(), plus
    /// ISB&lt;WUB&gt;.
    /// </summary>
    public sealed class HHB : GSB, HSB<WUB>, ISB<WUB>
    {
        private UnityEngine.GameObject target;
        private WUB data;
        private GSB[] children;
        public HHB(QN source)
        {
            source.B(out target);
            WKB.B(source, out data);
            RN.B(source, out children, () =>
            {
                WKB.B(source, out GSB child);
                return child;
            });
        }
        public UnityEngine.GameObject D()
        {
            return this.target;
        }
        public WUB B()
        {
            return this.data;
        }
        public GSB[] C()
        {
            return this.children;
        }
    }
    /// <summary>
    /// Keeps a YUB value; no KSB, no target.
    /// </summary>
    public sealed class JHB : HSB<YUB>, GSB
    {
        private YUB data;
        private GSB[] children;
        public JHB(QN source)
        {
            WKB.B(source, out data);
            RN.B(source, out children, () =>
            {
                WKB.B(source, out GSB child);
                return child;
            });
        }
        public YUB B()
        {
            return this.data;
        }
        public GSB[] C()
        {
            return this.children;
        }
    }
    /// <summary>
    /// Keeps a BVB value; no KSB, no target.
    /// </summary>
    public sealed class LHB : HSB<BVB>, GSB
    {
        private BVB data;
        private GSB[] children;
        public LHB(QN source)
        {
            WKB.B(source, out data);
            RN.B(source, out children, () =>
            {
                WKB.B(source, out GSB child);
                return child;
            });
        }
        public BVB B()
        {
            return this.data;
        }
        public GSB[] C()
        {
            return this.children;
        }
    }
    /// <summary>
    /// Keeps a DVB value and implements KSB.
    /// </summary>
    public sealed class NHB : GSB, KSB, HSB<DVB>
    {
        private DVB data;
        private GSB[] children;
        public NHB(QN source)
        {
            WKB.B(source, out data);
            RN.B(source, out children, () =>
            {
                WKB.B(source, out GSB child);
                return child;
            });
        }
        public DVB B()
        {
            return this.data;
        }
        public GSB[] C()
        {
            return this.children;
        }
    }
    /// <summary>
    /// Keeps an FVB value and implements KSB; last of the node types, built the same way as the
    /// others.
    /// </summary>
    public sealed class PHB : GSB, HSB<FVB>, KSB
    {
        private FVB data;
        private GSB[] children;
        public PHB(QN source)
        {
            WKB.B(source, out data);
            RN.B(source, out children, () =>
            {
                WKB.B(source, out GSB child);
                return child;
            });
        }
        public FVB B()
        {
            return this.data;
        }
        public GSB[] C()
        {
            // As in every class here, hands out the shared child array rather than a copy.
            return this.children;
        }
    }
}
