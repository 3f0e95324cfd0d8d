// Stand-in for NGUI's UIDraggablePanel: scrolls its panel's content under the panel's clip region. The
// content's bounds are the places of its widgets (they have no size here); scrolling moves the panel
// and its clip region the opposite ways, so the content stays where it is in the panel's space.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	public delegate void OnDragFinished();

	// The axes it scrolls along.
	public Vector3 scale = new Vector3(1f, 0f, 0f);
	public OnDragFinished onDragFinished;
	// The bars that show where the view is along the content, on each axis (none: null).
	public UIScrollBar horizontalScrollBar;
	public UIScrollBar verticalScrollBar;

	public UIPanel panel
	{
		get
		{
			UIPanel p = GetComponent<UIPanel>();
			return p != null ? p : gameObject.AddComponent<UIPanel>();
		}
	}

	// The content's extent in the panel's space.
	public Bounds bounds
	{
		get
		{
			bool any = false;
			Bounds b = new Bounds(Vector3.zero, Vector3.zero);
			foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
			{
				Vector3 p = transform.InverseTransformPoint(w.transform.position);
				if (!any)
					b = new Bounds(p, Vector3.zero);
				else
					b.Encapsulate(p);
				any = true;
			}
			return b;
		}
	}

	// Scrolls to the start of the content.
	public void ResetPosition()
	{
		SetDragAmount(0f, 0f, false);
	}

	// Scrolls to a place between the start (0) and the end (1) of the content on each axis it scrolls along.
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		UIPanel p = panel;
		Bounds b = bounds;
		Vector4 clip = p.clipRange;
		float cx = clip.x;
		float cy = clip.y;
		if (scale.x != 0f && clip.z > 0f)
			cx = b.size.x <= clip.z ? b.min.x + clip.z * 0.5f : Mathf.Lerp(b.min.x + clip.z * 0.5f, b.max.x - clip.z * 0.5f, x);
		if (scale.y != 0f && clip.w > 0f)
			cy = b.size.y <= clip.w ? b.max.y - clip.w * 0.5f : Mathf.Lerp(b.max.y - clip.w * 0.5f, b.min.y + clip.w * 0.5f, y);
		Vector3 move = new Vector3(cx - clip.x, cy - clip.y, 0f);
		p.clipRange = new Vector4(cx, cy, clip.z, clip.w);
		transform.localPosition -= move;
	}

	// Sets the scroll bars to the view: each bar's size is the part of the content the clip region shows, its value
	// where the region is between the start and the end of the content. The bounds are measured each time here, so
	// recalculateBounds changes nothing.
	public void UpdateScrollbars(bool recalculateBounds)
	{
		Bounds b = bounds;
		Vector4 clip = panel.clipRange;
		if (horizontalScrollBar != null)
			UpdateBar(horizontalScrollBar, b.min.x, b.max.x, clip.x - clip.z * 0.5f, clip.x + clip.z * 0.5f);
		if (verticalScrollBar != null)
			UpdateBar(verticalScrollBar, -b.max.y, -b.min.y, -(clip.y + clip.w * 0.5f), -(clip.y - clip.w * 0.5f));
	}

	static void UpdateBar(UIScrollBar bar, float contentMin, float contentMax, float viewMin, float viewMax)
	{
		float content = contentMax - contentMin;
		float view = viewMax - viewMin;
		if (content <= view || content <= 0f)
		{
			bar.barSize = 1f;
			bar.scrollValue = 0f;
			return;
		}
		bar.barSize = view / content;
		bar.scrollValue = (viewMin - contentMin) / (content - view);
	}
}
