// Stand-in for NGUI's UIScrollBar: the bar beside a scrolled panel; holds where the view is along the content
// (scrollValue, 0 at the start, 1 at the end) and how much of the content the view shows (barSize, 0 to 1).
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
	[SerializeField] float mScroll = 0f;
	[SerializeField] float mSize = 1f;

	public float scrollValue
	{
		get { return mScroll; }
		set { mScroll = Mathf.Clamp01(value); }
	}

	public float barSize
	{
		get { return mSize; }
		set { mSize = Mathf.Clamp01(value); }
	}
}
