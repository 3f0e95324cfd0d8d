// Stand-in for NGUI's UIDrawCall: the batch a panel draws; only its kinds of clipping are used.
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
	public enum Clipping
	{
		None,
	}
}
