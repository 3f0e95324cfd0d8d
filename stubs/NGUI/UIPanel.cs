// Stand-in for NGUI's UIPanel: the panel that clips its widgets; holds its clip region (x, y: centre;
// z, w: width, height, in the panel's space). Nothing is drawn.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	[SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 0f, 0f);

	public Vector4 clipRange
	{
		get { return mClipRange; }
		set { mClipRange = value; }
	}
}
