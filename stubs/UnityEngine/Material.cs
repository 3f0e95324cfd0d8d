// Stand-in for UnityEngine.Material: what a renderer draws with; it holds its texture and the colours set on it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		// There is no shader: the properties a material has are the ones set on it, and "_Color" (its main colour).
		public bool HasProperty(string name)
		{
			return name == "_Color" || colors.ContainsKey(name);
		}

		public Color GetColor(string name)
		{
			Color c;
			return colors.TryGetValue(name, out c) ? c : Color.white;
		}

		public void SetColor(string name, Color color)
		{
			colors[name] = color;
		}

		public Texture mainTexture { get; set; }

		public Vector2 mainTextureOffset { get; set; }

		public Vector2 mainTextureScale { get; set; } = new Vector2(1f, 1f);
	}
}
