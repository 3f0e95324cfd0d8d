/*
 * Rebuilds objects from a serialized stream, with each class filling its fields in its constructor
 * from a QN reader and exposing them through getter methods. Most classes are tree nodes. Each
 * reads one payload value with WKB.B, then an array of child GSB nodes, and each child is also
 * read through WKB.B, so a node's children are taken from the stream right after its payload. A
 * few node classes first take a UnityEngine.GameObject from the reader, ahead of the payload. The
 * classes from HKB to MKB read fixed records of nodes, objects, strings, vectors, flags and
 * numbers. All fields are read by position, so each constructor's read order must match the order
 * in which the stream was written.
 */
namespace A
{
	/// <summary>
	/// Node holding an IVB payload plus child nodes. Most classes below repeat this shape and
	/// differ only in payload type and in whether they implement KSB.
	/// </summary>
	public sealed class RHB : GSB, KSB, HSB<IVB>
	{
		IVB data;
		GSB[] children;
		/// <summary>
		/// Reads the payload before the children, and later reads depend on these two calls
		/// consuming the reader in this order. The lambda is the per-element callback handed to
		/// RN.B. It reads each child with the same WKB.B call used elsewhere for GSB values.
		/// </summary>
		public RHB(QN reader)
		{
			WKB.B(reader, out data);
			RN.B(reader, out children, () => { GSB child; WKB.B(reader, out child); return child; });
		}
		
		/// <summary>
		/// Returns the payload captured at construction; nothing in this class changes it
		/// afterwards.
		/// </summary>
		public IVB B()
		{
			return data;
		}
		
		/// <summary>
		/// Returns the internal array itself, so a caller that writes into it changes this node's
		/// children.
		/// </summary>
		public GSB[] C()
		{
			return children;
		}
	}
	
	
	/// <summary>
	/// KVB payload, read in the same payload-then-children order as RHB.
	/// </summary>
	public sealed class THB : GSB, KSB, HSB<KVB>
	{
		KVB data;
		GSB[] children;
		public THB(QN reader)
		{
			WKB.B(reader, out data);
			RN.B(reader, out children, () => { GSB child; WKB.B(reader, out child); return child; });
		}
		
		public KVB B()
		{
			return data;
		}
		
		public GSB[] C()
		{
			return children;
		}
	}
	
	
	public sealed class VHB : GSB, KSB, HSB<MVB>
	{
		MVB data;
		GSB[] children;
		public VHB(QN reader)
		{
			WKB.B(reader, out data);
			RN.B(reader, out children, () => { GSB child; WKB.B(reader, out child); return child; });
		}
		
		public MVB B()
		{
			return data;
		}
		
		public GSB[] C()
		{
			return children;
		}
	}
	
	
	public sealed class XHB : GSB, KSB, HSB<OVB>
	{
		OVB data;
		GSB[] children;
		public XHB(QN reader)
		{
			WKB.B(reader, out data);
			RN.B(reader, out children, () => { GSB child; WKB.B(reader, out child); return child; });
		}
		
		public OVB B()
		{
			return data;
		}
		
		public GSB[] C()
		{
			return children;
		}
	}
	
	
	/// <summary>
	/// Does not implement KSB, unlike the classes above it; its read order is otherwise the same.
	/// </summary>
	public sealed class ZHB : GSB, HSB<QVB>
	{
		QVB data;
		GSB[] children;
		public ZHB(QN reader)
		{
			WKB.B(reader, out data);
			RN.B(reader, out children, () => { GSB child; WKB.B(reader, out child); return child; });
		}
		
		public QVB B()
		{
			return data;
		}
		
		public GSB[] C()
		{
			return children;
		}
	}
	
	
	public sealed class BIB : GSB, HSB<TVB>
	{
		TVB data;
		GSB[] children;
		public BIB(QN reader)
		{
			WKB.B(reader, out data);
			RN.B(reader, out children, () => { GSB child; WKB.B(reader, out child); return child; });
		}
		
		public TVB B()
		{
			return data;
		}
		
		public GSB[] C()
		{
			return children;
		}
	}
	
	
	/// <summary>
	/// VVB payload with the usual payload-then-children read.
	/// </summary>
	public sealed class DIB : GSB, KSB, HSB<VVB>
	{
		VVB data;
		GSB[] children;
		public DIB(QN reader)
		{
			WKB.B(reader, out data);
			RN.B(reader, out children, () => { GSB child; WKB.B(reader, out child); return child; });
		}
		
		public VVB B()
		{
			return data;
		}
		
		public GSB[] C()
		{
			return children;
		}
	}
	
	
	/// <summary>
	/// Implements ISB&lt;XVB&gt; as well as HSB&lt;XVB&gt;, and carries a GameObject in addition to
	/// the payload and children.
	/// </summary>
	public sealed class FIB : HSB<XVB>, ISB<XVB>, GSB
	{
		UnityEngine.GameObject gameObject;
		XVB data;
		GSB[] children; 
		/// <summary>
		/// The GameObject comes first in this class's part of the stream. It is read through the
		/// reader's own B method before WKB.B takes the payload, and the children follow last, as
		/// in the other nodes.
		/// </summary>
		public FIB(QN reader)
		{
			reader.B(out gameObject);
			WKB.B(reader, out data);
			RN.B(reader, out children, () => { GSB child; WKB.B(reader, out child); return child; });
		}
		
		/// <summary>
		/// Returns the GameObject read first in the constructor.
		/// </summary>
		public UnityEngine.GameObject D()
		{
			return gameObject;
		}
		
		public XVB B()
		{
			return data;
		}
		
		public GSB[] C()
		{
			return children;
		}
	}
	
	
	public sealed class HIB : GSB, KSB, HSB<ZVB>
	{
		ZVB data;
		GSB[] children;
		public HIB(QN reader)
		{
			WKB.B(reader, out data);
			RN.B(reader, out children, () => { GSB child; WKB.B(reader, out child); return child; });
		}
		
		public ZVB B()
		{
			return data;
		}
		
		public GSB[] C()
		{
			return children;
		}
	}
	
	
	public sealed class JIB : GSB, KSB, HSB<BWB>
	{
		BWB data;
		GSB[] children;
		public JIB(QN reader)
		{
			WKB.B(reader, out data);
			RN.B(reader, out children, () => { GSB child; WKB.B(reader, out child); return child; });
		}
		
		public BWB B()
		{
			return data;
		}
		
		public GSB[] C()
		{
			return children;
		}
	}
	
	
	public sealed class LIB : GSB, KSB, HSB<DWB>
	{
		DWB data;
		GSB[] children;
		public LIB(QN reader)
		{
			WKB.B(reader, out data);
			RN.B(reader, out children, () => { GSB child; WKB.B(reader, out child); return child; });
		}
		
		public DWB B()
		{
			return data;
		}
		
		public GSB[] C()
		{
			return children;
		}
	}
	
	
	public sealed class NIB : GSB, HSB<FWB>
	{
		FWB data;
		GSB[] children;
		public NIB(QN reader)
		{
			WKB.B(reader, out data);
			RN.B(reader, out children, () => { GSB child; WKB.B(reader, out child); return child; });
		}
		
		public FWB B()
		{
			return data;
		}
		
		public GSB[] C()
		{
			return children;
		}
	}
	
	
	/// <summary>
	/// Lists KSB after HSB&lt;HWB&gt;; the order of interfaces in a C# declaration has no effect,
	/// so this behaves like the other KSB nodes.
	/// </summary>
	public sealed class PIB : GSB, HSB<HWB>, KSB
	{
		HWB data;
		GSB[] children;
		public PIB(QN reader)
		{
			WKB.B(reader, out data);
			RN.B(reader, out children, () => { GSB child; WKB.B(reader, out child); return child; });
		}
		
		public HWB B()
		{
			return data;
		}
		
		public GSB[] C()
		{
			return children;
		}
	}
	
	
	public sealed class RIB : GSB, HSB<JWB>, KSB
	{
		JWB data;
		GSB[] children;
		public RIB(QN reader)
		{
			WKB.B(reader, out data);
			RN.B(reader, out children, () => { GSB child; WKB.B(reader, out child); return child; });
		}
		
		public JWB B()
		{
			return data;
		}
		
		public GSB[] C()
		{
			return children;
		}
	}
	
	
	public sealed class TIB : GSB, HSB<LWB>
	{
		LWB data;
		GSB[] children;
		public TIB(QN reader)
		{
			WKB.B(reader, out data);
			RN.B(reader, out children, () => { GSB child; WKB.B(reader, out child); return child; });
		}
		
		public LWB B()
		{
			return data;
		}
		
		public GSB[] C()
		{
			return children;
		}
	}
	
	
	public sealed class VIB : GSB, HSB<NWB>
	{
		NWB data;
		GSB[] children;
		public VIB(QN reader)
		{
			WKB.B(reader, out data);
			RN.B(reader, out children, () => { GSB child; WKB.B(reader, out child); return child; });
		}
		
		public NWB B()
		{
			return data;
		}
		
		public GSB[] C()
		{
			return children;
		}
	}
	
	
	/// <summary>
	/// Same three-step read as FIB (GameObject, payload, children), with a PWB payload.
	/// </summary>
	public sealed class XIB : HSB<PWB>, ISB<PWB>, GSB
	{
		UnityEngine.GameObject gameObject;
		PWB data;
		GSB[] children; 
		public XIB(QN reader)
		{
			reader.B(out gameObject);
			WKB.B(reader, out data);
			RN.B(reader, out children, () => { GSB child; WKB.B(reader, out child); return child; });
		}
		
		public UnityEngine.GameObject D()
		{
			return gameObject;
		}
		
		public PWB B()
		{
			return data;
		}
		
		public GSB[] C()
		{
			return children;
		}
	}
	
	
	public sealed class ZIB : GSB, HSB<SWB>, KSB
	{
		SWB data;
		GSB[] children;
		public ZIB(QN reader)
		{
			WKB.B(reader, out data);
			RN.B(reader, out children, () => { GSB child; WKB.B(reader, out child); return child; });
		}
		
		public SWB B()
		{
			return data;
		}
		
		public GSB[] C()
		{
			return children;
		}
	}
	
	
	/// <summary>
	/// Omits KSB and lists HSB first; it reads the payload and then the children.
	/// </summary>
	public sealed class BJB : HSB<UWB>, GSB
	{
		UWB data;
		GSB[] children;
		public BJB(QN reader)
		{
			WKB.B(reader, out data);
			RN.B(reader, out children, () => { GSB child; WKB.B(reader, out child); return child; });
		}
		
		public UWB B()
		{
			return data;
		}
		
		public GSB[] C()
		{
			return children;
		}
	}
	
	
	public sealed class DJB : GSB, HSB<WWB>
	{
		WWB data;
		GSB[] children;
		public DJB(QN reader)
		{
			WKB.B(reader, out data);
			RN.B(reader, out children, () => { GSB child; WKB.B(reader, out child); return child; });
		}
		
		public WWB B()
		{
			return data;
		}
		
		public GSB[] C()
		{
			return children;
		}
	}
	
	
	public sealed class FJB : GSB, HSB<ZWB>, KSB
	{
		ZWB data;
		GSB[] children;
		public FJB(QN reader)
		{
			WKB.B(reader, out data);
			RN.B(reader, out children, () => { GSB child; WKB.B(reader, out child); return child; });
		}
		
		public ZWB B()
		{
			return data;
		}
		
		public GSB[] C()
		{
			return children;
		}
	}
	
	
	public sealed class HJB : GSB, HSB<DXB>, KSB
	{
		DXB data;
		GSB[] children;
		public HJB(QN reader)
		{
			WKB.B(reader, out data);
			RN.B(reader, out children, () => { GSB child; WKB.B(reader, out child); return child; });
		}
		
		public DXB B()
		{
			return data;
		}
		
		public GSB[] C()
		{
			return children;
		}
	}
	
	
	public sealed class JJB : GSB, HSB<FXB>, KSB
	{
		FXB data;
		GSB[] children;
		public JJB(QN reader)
		{
			WKB.B(reader, out data);
			RN.B(reader, out children, () => { GSB child; WKB.B(reader, out child); return child; });
		}
		
		public FXB B()
		{
			return data;
		}
		
		public GSB[] C()
		{
			return children;
		}
	}
	
	
	public sealed class LJB : GSB, KSB, HSB<HXB>
	{
		HXB data;
		GSB[] children;
		public LJB(QN reader)
		{
			WKB.B(reader, out data);
			RN.B(reader, out children, () => { GSB child; WKB.B(reader, out child); return child; });
		}
		
		public HXB B()
		{
			return data;
		}
		
		public GSB[] C()
		{
			return children;
		}
	}
	
	
	public sealed class NJB : GSB, HSB<KXB>
	{
		KXB data;
		GSB[] children;
		public NJB(QN reader)
		{
			WKB.B(reader, out data);
			RN.B(reader, out children, () => { GSB child; WKB.B(reader, out child); return child; });
		}
		
		public KXB B()
		{
			return data;
		}
		
		public GSB[] C()
		{
			return children;
		}
	}
	
	
	public sealed class PJB : GSB, KSB, HSB<OXB>
	{
		OXB data;
		GSB[] children;
		public PJB(QN reader)
		{
			WKB.B(reader, out data);
			RN.B(reader, out children, () => { GSB child; WKB.B(reader, out child); return child; });
		}
		
		public OXB B()
		{
			return data;
		}
		
		public GSB[] C()
		{
			return children;
		}
	}
	
	
	/// <summary>
	/// Omits KSB; it reads the QXB payload and then the children.
	/// </summary>
	public sealed class RJB : HSB<QXB>, GSB
	{
		QXB data;
		GSB[] children;
		public RJB(QN reader)
		{
			WKB.B(reader, out data);
			RN.B(reader, out children, () => { GSB child; WKB.B(reader, out child); return child; });
		}
		
		public QXB B()
		{
			return data;
		}
		
		public GSB[] C()
		{
			return children;
		}
	}
	
	
	public sealed class TJB : HSB<SXB>, GSB
	{
		SXB data;
		GSB[] children;
		public TJB(QN reader)
		{
			WKB.B(reader, out data);
			RN.B(reader, out children, () => { GSB child; WKB.B(reader, out child); return child; });
		}
		
		public SXB B()
		{
			return data;
		}
		
		public GSB[] C()
		{
			return children;
		}
	}
	
	
	public sealed class VJB : GSB, KSB, HSB<UXB>
	{
		UXB data;
		GSB[] children;
		public VJB(QN reader)
		{
			WKB.B(reader, out data);
			RN.B(reader, out children, () => { GSB child; WKB.B(reader, out child); return child; });
		}
		
		public UXB B()
		{
			return data;
		}
		
		public GSB[] C()
		{
			return children;
		}
	}
	
	
	public sealed class XJB : GSB, KSB, HSB<XXB>
	{
		XXB data;
		GSB[] children;
		public XJB(QN reader)
		{
			WKB.B(reader, out data);
			RN.B(reader, out children, () => { GSB child; WKB.B(reader, out child); return child; });
		}
		
		public XXB B()
		{
			return data;
		}
		
		public GSB[] C()
		{
			return children;
		}
	}
	
	
	public sealed class ZJB : GSB, KSB, HSB<AYB>
	{
		AYB data;
		GSB[] children;
		public ZJB(QN reader)
		{
			WKB.B(reader, out data);
			RN.B(reader, out children, () => { GSB child; WKB.B(reader, out child); return child; });
		}
		
		public AYB B()
		{
			return data;
		}
		
		public GSB[] C()
		{
			return children;
		}
	}
	
	
	public sealed class BKB : GSB, KSB, HSB<CYB>
	{
		CYB data;
		GSB[] children;
		public BKB(QN reader)
		{
			WKB.B(reader, out data);
			RN.B(reader, out children, () => { GSB child; WKB.B(reader, out child); return child; });
		}
		
		public CYB B()
		{
			return data;
		}
		
		public GSB[] C()
		{
			return children;
		}
	}
	
	
	/// <summary>
	/// Another GameObject-first node, like FIB and XIB, with an EYB payload.
	/// </summary>
	public sealed class DKB : GSB, ISB<EYB>, HSB<EYB>
	{
		UnityEngine.GameObject gameObject;
		EYB data;
		GSB[] children; 
		public DKB(QN reader)
		{
			reader.B(out gameObject);
			WKB.B(reader, out data);
			RN.B(reader, out children, () => { GSB child; WKB.B(reader, out child); return child; });
		}
		
		public UnityEngine.GameObject D()
		{
			return gameObject;
		}
		
		public EYB B()
		{
			return data;
		}
		
		public GSB[] C()
		{
			return children;
		}
	}
	
	
	/// <summary>
	/// Last class of the payload-plus-children form, with a GYB payload.
	/// </summary>
	public sealed class FKB : GSB, KSB, HSB<GYB>
	{
		GYB data;
		GSB[] children;
		public FKB(QN reader)
		{
			WKB.B(reader, out data);
			RN.B(reader, out children, () => { GSB child; WKB.B(reader, out child); return child; });
		}
		
		public GYB B()
		{
			return data;
		}
		
		public GSB[] C()
		{
			return children;
		}
	}
	
	
	/// <summary>
	/// Not a tree node: implements QK and reads a fixed record whose fields are filled in
	/// declaration order.
	/// </summary>
	public sealed class HKB : QK
	{
		BXB source;
		UnityEngine.GameObject gameObject;
		YWB info;
		JSB[] items;
		GSB node;
		UnityEngine.Vector3 firstVector;
		UnityEngine.Vector3 secondVector;
		MXB extra;
		/// <summary>
		/// Reads, in order: source, GameObject, info, item array, single node, two vectors, extra.
		/// Each read assumes the previous one consumed exactly its own part of the stream.
		/// </summary>
		public HKB(QN reader)
		{
			WKB.B(reader, out source);
			reader.B(out gameObject);
			WKB.B(reader, out info);
			// Each item is read as a GSB and narrowed with the as operator, so an item whose node
			// is not a JSB becomes null in the array instead of causing an exception.
			RN.B(reader, out items, () => { GSB child; WKB.B(reader, out child); return child as JSB; });
			WKB.B(reader, out node);
			RN.B(reader, out firstVector);
			RN.B(reader, out secondVector);
			RN.B(reader, out extra);
		}
		
		public BXB B()
		{
			return source;
		}
		
		public UnityEngine.GameObject C()
		{
			return gameObject;
		}
		
		public YWB D()
		{
			return info;
		}
		
		/// <summary>
		/// Returns the array as narrowed in the constructor, so it may contain null elements.
		/// </summary>
		public JSB[] E()
		{
			return items;
		}
		
		public GSB G()
		{
			return node;
		}
		
		public UnityEngine.Vector3 H()
		{
			return firstVector;
		}
		
		public UnityEngine.Vector3 I()
		{
			return secondVector;
		}
		
		public MXB J()
		{
			return extra;
		}
	}
	
	
	/// <summary>
	/// Record implementing UM: two GameObjects, a name string and three separate nodes, read in
	/// that order, each returned by its own getter.
	/// </summary>
	public sealed class IKB : UM
	{
		UnityEngine.GameObject firstObject;
		UnityEngine.GameObject secondObject;
		string name;
		GSB firstNode;
		GSB secondNode;
		GSB thirdNode;
		/// <summary>
		/// The three nodes are read one by one through WKB.B rather than as an array, so exactly
		/// three are expected after the name.
		/// </summary>
		public IKB(QN reader)
		{
			reader.B(out firstObject);
			reader.B(out secondObject);
			RN.B(reader, out name);
			WKB.B(reader, out firstNode);
			WKB.B(reader, out secondNode);
			WKB.B(reader, out thirdNode);
		}
		
		public UnityEngine.GameObject B()
		{
			return firstObject;
		}
		
		public UnityEngine.GameObject C()
		{
			return secondObject;
		}
		
		public string D()
		{
			return name;
		}
		
		public GSB E()
		{
			return firstNode;
		}
		
		public GSB G()
		{
			return secondNode;
		}
		
		public GSB H()
		{
			return thirdNode;
		}
	}
	
	
	public sealed class JKB : MSB
	{
		WTB kind;
		GSB node;
		bool firstFlag;
		bool secondFlag;
		bool thirdFlag;
		bool fourthFlag;
		bool fifthFlag;
		/// <summary>
		/// The kind goes through RN.B, like the plain bool and number fields. The node goes through
		/// WKB.B, as every GSB field in this file does.
		/// </summary>
		public JKB(QN reader)
		{
			RN.B(reader, out kind);
			WKB.B(reader, out node);
			RN.B(reader, out firstFlag);
			RN.B(reader, out secondFlag);
			RN.B(reader, out thirdFlag);
			RN.B(reader, out fourthFlag);
			RN.B(reader, out fifthFlag);
		}
		
		public WTB B()
		{
			return kind;
		}
		
		public GSB C()
		{
			return node;
		}
		
		public bool D()
		{
			return firstFlag;
		}
		
		public bool E()
		{
			return secondFlag;
		}
		
		public bool G()
		{
			return thirdFlag;
		}
		
		public bool H()
		{
			return fourthFlag;
		}
		
		public bool I()
		{
			return fifthFlag;
		}
	}
	
	
	/// <summary>
	/// Record implementing NSB whose entries are MSB values, a type JKB above also implements.
	/// </summary>
	public sealed class LKB : NSB
	{
		MSB[] entries;
		int number;
		string firstText;
		string secondText;
		UnityEngine.GameObject gameObject;
		public LKB(QN reader)
		{
			// Entries come first, read through the same callback pattern as child nodes but typed
			// as MSB. An int and two strings follow, and the GameObject is the last field read,
			// unlike FIB, where it is the first.
			RN.B(reader, out entries, () => { MSB entry; WKB.B(reader, out entry); return entry; });
			RN.B(reader, out number);
			RN.B(reader, out firstText);
			RN.B(reader, out secondText);
			reader.B(out gameObject);
		}
		
		/// <summary>
		/// Returns the internal entries array, so changes by a caller show up here.
		/// </summary>
		public MSB[] B()
		{
			return entries;
		}
		
		public int C()
		{
			return number;
		}
		
		public string D()
		{
			return firstText;
		}
		
		public string E()
		{
			return secondText;
		}
		
		public UnityEngine.GameObject G()
		{
			return gameObject;
		}
	}
	
	
	/// <summary>
	/// Record implementing ZH made only of numbers: five ints and two floats, read in the order
	/// int, int, int, float, int, int, float.
	/// </summary>
	public sealed class MKB : ZH
	{
		int firstValue;
		int secondValue;
		int thirdValue;
		float fourthValue;
		int fifthValue;
		int sixthValue;
		float seventhValue;
		/// <summary>
		/// The RN.B overload is picked by the type of each out argument. Reordering these calls
		/// would change which value in the stream lands in which field and is returned by which
		/// getter.
		/// </summary>
		public MKB(QN reader)
		{
			RN.B(reader, out firstValue);
			RN.B(reader, out secondValue);
			RN.B(reader, out thirdValue);
			RN.B(reader, out fourthValue);
			RN.B(reader, out fifthValue);
			RN.B(reader, out sixthValue);
			RN.B(reader, out seventhValue);
		}
		
		public int B()
		{
			return firstValue;
		}
		
		public int C()
		{
			return secondValue;
		}
		
		public int D()
		{
			return thirdValue;
		}
		
		public float E()
		{
			return fourthValue;
		}
		
		public int G()
		{
			return fifthValue;
		}
		
		public int H()
		{
			return sixthValue;
		}
		
		public float I()
		{
			return seventhValue;
		}
	}
}
