// Stand-in for NGUI's UIAtlas: a sheet of sprites over a texture; the art is missing, so it holds no sprite
// and no texture.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public enum Coordinates
	{
		Pixels,
	}

	// A sprite's place on the sheet and its padding (fractions of its width and height).
	public class Sprite
	{
		public Rect outer = new Rect(0f, 0f, 1f, 1f);
		public float paddingLeft = 0f;
		public float paddingRight = 0f;
		public float paddingTop = 0f;
	}

	public Coordinates coordinates = Coordinates.Pixels;

	public Texture texture
	{
		get { return null; }
	}

	public Sprite GetSprite(string name)
	{
		return null;
	}
}
