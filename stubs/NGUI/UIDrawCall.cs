// Stand-in for NGUI's UIDrawCall: the batch a panel draws; only its kinds of clipping are used (AlphaClip: the
// edges fade out over the panel's clipSoftness).
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
	/// <summary>
	/// Only two kinds here. NGUI's enum also has HardClip and SoftClip, so AlphaClip's number
	/// differs from NGUI's.
	/// </summary>
	public enum Clipping
	{
		None,
		AlphaClip,
	}
}
