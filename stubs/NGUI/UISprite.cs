// Stand-in for NGUI's UISprite: a sprite widget; holds its atlas, its sprite's name and how much of it is
// filled.
using UnityEngine;

public class UISprite : UIWidget
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName = "";

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { mAtlas = value; }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value ?? ""; }
	}

	[SerializeField] float mFillAmount = 1f;

	// how much of the sprite is drawn, 0 to 1 (a filled sprite: a skill's cool-down, a gauge)
	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}
