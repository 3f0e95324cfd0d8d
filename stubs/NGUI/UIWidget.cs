// Stand-in for NGUI's UIWidget: the base of the drawn widgets (label, sprite, texture), holding their
// colour and depth; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	[SerializeField] Color mColor = Color.white;
	[SerializeField] int mDepth;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	// The colour's opacity, from 0 to 1.
	public float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}
}
