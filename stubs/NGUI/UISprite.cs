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

	// Sizes the sprite to its pixels on the atlas; a sprite the atlas does not hold (the art is missing) keeps
	// its size.
	public void MakePixelPerfect()
	{
		UIAtlas.Sprite sprite = mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
		if (sprite == null)
			return;
		Vector3 scale = transform.localScale;
		transform.localScale = new Vector3(sprite.outer.width, sprite.outer.height, scale.z);
	}
}
