// Stand-in for NGUI's UITexture: a widget that shows a texture through its material; holds both.
using UnityEngine;

public class UITexture : UIWidget
{
	public enum Flip
	{
		Nothing,
		Horizontally,
	}

	[SerializeField] Material mMaterial;
	[SerializeField] Flip mFlip = Flip.Nothing;

	public Material material
	{
		get
		{
			if (mMaterial == null)
				mMaterial = new Material();
			return mMaterial;
		}
		set { mMaterial = value; }
	}

	public Flip flip
	{
		get { return mFlip; }
		set { mFlip = value; }
	}

	// Shows the picture at url (a user's photo): the picture is outside art, so a blank texture stands in.
	public void LoadImage(string url)
	{
		Texture picture = new Texture();
		picture.name = url;
		material.mainTexture = picture;
	}
}
