// Stand-in for NGUI's UIAtlas: a sheet of sprites; the art is missing, so it holds no sprite.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public class Sprite
	{
	}

	public Sprite GetSprite(string name)
	{
		return null;
	}
}
