// Stand-in for NGUI's UISprite: a sprite widget; holds its atlas, its sprite's name and how much of it is
// filled.
using UnityEngine;

public class UISprite : UIWidget
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName = "";
	[SerializeField] float mFillAmount = 1f;

	// the sheet that a prefab set for it; the art is missing, so one that it did not set is a blank sheet too
	static UIAtlas blankAtlas;

	public UIAtlas atlas
	{
		get { return mAtlas != null ? mAtlas : (blankAtlas ?? (blankAtlas = new UIAtlas())); }
		set { mAtlas = value; }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value ?? ""; }
	}

	// How much of the sprite is drawn, from 0 (none) to 1 (all), for a filled sprite.
	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}

	// Snaps the sprite to whole pixels: its place is rounded, and its scale is its sprite's size on the atlas when
	// the atlas has the sprite (the art is missing here, so it has none and the scale is kept).
	public void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.RoundToInt(p.x), Mathf.RoundToInt(p.y), p.z);
		UIAtlas.Sprite sprite = mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
		if (sprite != null)
			transform.localScale = new Vector3(Mathf.RoundToInt(sprite.outer.width), Mathf.RoundToInt(sprite.outer.height), 1f);
	}

	// Links the sprite's visibility to root: the sprite, and every widget under root, is drawn (enabled) when root
	// is shown (active in the hierarchy) and hidden when it is not.
	public void SetLinkVisibleAll(Transform root)
	{
		bool visible = root != null && root.gameObject.activeInHierarchy;
		enabled = visible;
		if (root == null)
			return;
		foreach (UIWidget widget in root.GetComponentsInChildren<UIWidget>(true))
			widget.enabled = visible;
	}
}
