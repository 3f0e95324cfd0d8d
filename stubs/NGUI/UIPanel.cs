// Stand-in for NGUI's UIPanel: the panel that clips its widgets; holds its clipping and its clip region
// (x, y: centre; z, w: width, height, in the panel's space; a size of 0 does not clip on that axis).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
	[SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 0f, 0f);
	[SerializeField] Vector2 mClipSoftness = new Vector2(40f, 40f);

	public Vector4 clipRange
	{
		get { return mClipRange; }
		set { mClipRange = value; }
	}

	// The move that brings the content's rectangle [min, max] into the clip region: content larger than the
	// region is kept covering it, smaller content is kept at the region's left and top.
	public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
	{
		if (clipping == UIDrawCall.Clipping.None)
			return Vector3.zero;
		Vector4 clip = mClipRange;
		float dx = Constrain(min.x, max.x, clip.x - clip.z * 0.5f, clip.x + clip.z * 0.5f, clip.z, true);
		float dy = Constrain(min.y, max.y, clip.y - clip.w * 0.5f, clip.y + clip.w * 0.5f, clip.w, false);
		return new Vector3(dx, dy, 0f);
	}

	// The fonts' textures changed: the panels would redraw their labels; nothing is drawn here.
	public static void FontTextureChanged()
	{
	}

	static float Constrain(float lo, float hi, float viewLo, float viewHi, float viewSize, bool alignLow)
	{
		if (viewSize <= 0f)
			return 0f;
		if (hi - lo >= viewSize)
		{
			if (lo > viewLo)
				return viewLo - lo;
			if (hi < viewHi)
				return viewHi - hi;
			return 0f;
		}
		return alignLow ? viewLo - lo : viewHi - hi;
	}

	// How far the clipped edges fade out (AlphaClip), in the panel's space.
	public Vector2 clipSoftness
	{
		get { return mClipSoftness; }
		set { mClipSoftness = value; }
	}
}
