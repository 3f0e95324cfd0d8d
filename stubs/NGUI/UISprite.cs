// Stand-in for NGUI's UISprite: a sprite widget; holds its atlas and its sprite's name.
using UnityEngine;

public class UISprite : MonoBehaviour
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
}
