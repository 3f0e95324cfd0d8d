// Stand-in for NGUI's NGUIMath: converts rectangles between a texture's pixels and its 0 to 1 coordinates.
using UnityEngine;

public static class NGUIMath
{
	public static Rect ConvertToTexCoords(Rect rect, int width, int height)
	{
		if (width == 0 || height == 0)
			return rect;
		return new Rect(rect.x / width, 1f - (rect.y + rect.height) / height, rect.width / width, rect.height / height);
	}

	public static Rect ConvertToPixels(Rect rect, int width, int height, bool round)
	{
		Rect r = new Rect(rect.x * width, (1f - rect.y - rect.height) * height, rect.width * width, rect.height * height);
		if (round)
			r = new Rect(Mathf.RoundToInt(r.x), Mathf.RoundToInt(r.y), Mathf.RoundToInt(r.width), Mathf.RoundToInt(r.height));
		return r;
	}
}
