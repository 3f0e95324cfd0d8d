/*
 * Holds serializable font metrics and glyph records, sprite-backed inline symbols, and a binary
 * search helper for sorted lists. FontData keeps glyphs in a serialized list and builds a
 * dictionary index from that list inside GetGlyph whenever the index is empty, and it adds new
 * glyphs to both collections. GlyphData stores kerning as flat pairs and can clip its rectangle to
 * bounds, and FontData.Trim applies that clipping to every glyph. SymbolData caches sprite
 * geometry from a UIAtlas until MarkAsChanged clears it, and its metrics are filled only by a
 * successful Validate.
 */
using System.Collections.Generic;
using UnityEngine;


namespace Fonts
{
    [System.Serializable]
    public sealed class FontData
    {
        [SerializeField]
		[HideInInspector]
        int charSize;


        [SerializeField]
		[HideInInspector]
        int baseOffset;


        [SerializeField]
		[HideInInspector]
        int texWidth;


        [SerializeField]
		[HideInInspector]
        int texHeight;


        [SerializeField]
		[HideInInspector]
        string spriteName;


        [SerializeField]
		[HideInInspector]
        System.Collections.Generic.List<GlyphData> glyphList = new System.Collections.Generic.List<GlyphData>();


        /// <summary>
        /// Carries no SerializeField, so it starts empty after loading and GetGlyph refills it from
        /// glyphList; a repeated index in glyphList makes that refill throw, because Dictionary.Add
        /// rejects duplicate keys.
        /// </summary>
        System.Collections.Generic.Dictionary<int, GlyphData> glyphDictionary = new System.Collections.Generic.Dictionary<int, GlyphData>();


        public bool IsValid
		{
			get { return glyphList.Count > 0; }
		}


        public int CharSize
		{
			get { return charSize; }
			set { charSize = value; }
		}


        public int BaseOffset
		{
			get { return baseOffset; }
			set { baseOffset = value; }
		}


        public int TexWidth
		{
			get { return texWidth; }
			set { texWidth = value; }
		}


        public int TexHeight
		{
			get { return texHeight; }
			set { texHeight = value; }
		}


        public int GlyphCount
		{
			get
			{
				if (IsValid)
					return glyphList.Count;
				return 0;
			}
		}


        public string SpriteName
		{
			get { return spriteName; }
			set { spriteName = value; }
		}


        public GlyphData GetGlyph(int index, bool createIfMissing)
		{
			GlyphData glyph = null;

			if (glyphDictionary.Count == 0)
			{
				int i = 0;
				for (int count = glyphList.Count; i < count; i++)
				{
					GlyphData saved = glyphList[i];
					glyphDictionary.Add(saved.index, saved);
				}
			}
			// Without createIfMissing a missing index yields null; with it, a glyph with only its
			// index set is appended to both collections so they stay in step.
			if (!glyphDictionary.TryGetValue(index, out glyph) && createIfMissing)
			{
				glyph = new GlyphData();
				glyph.index = index;
				glyphList.Add(glyph);
				glyphDictionary.Add(index, glyph);
			}
			return glyph;
		}


        public GlyphData GetGlyph(int index)
		{
			return GetGlyph(index, false);
		}


        /// <summary>
        /// Both collections are cleared so GetGlyph cannot keep serving stale dictionary entries.
        /// </summary>
        public void Clear()
		{
			glyphDictionary.Clear();
			glyphList.Clear();
		}


        public void Trim(int xMin, int yMin, int xMax, int yMax)
		{
			if (IsValid)
			{
				int i = 0;
				for (int count = glyphList.Count; i < count; i++)
				{
					GlyphData glyph = glyphList[i];
					if (glyph != null)
						glyph.Trim(xMin, yMin, xMax, yMax);
				}
			}
		}
	}

	[System.Serializable]
	public sealed class GlyphData
	{
		public int index;
        public int x;


        public int y;


        public int width;


        public int height;


        public int offsetX;


        public int offsetY;


        public int advance;


        public int channel;


        /// <summary>
        /// Flat pairs: each even slot holds a previous character and the next slot its amount, so
        /// [65, -2, 86, -1] means -2 after 'A' and -1 after 'V'.
        /// </summary>
        public System.Collections.Generic.List<int> kerning;


		/// <summary>
		/// Scans pair by pair and returns 0 when the list is absent or holds no matching pair.
		/// </summary>
		public int GetKerning(int previousChar)
		{
			if (kerning != null)
			{
				int i = 0;
				for (int count = kerning.Count; i < count; i += 2)
					if (kerning[i] == previousChar)
						return kerning[i + 1];
			}
			return 0;
		}


		/// <summary>
		/// An existing pair is overwritten in place, otherwise a new pair is appended, so each
		/// previous character appears at most once.
		/// </summary>
		public void SetKerning(int previousChar, int amount)
		{
			if (kerning == null)
			{
				kerning = new System.Collections.Generic.List<int>();
			}
			for (int i = 0; i < kerning.Count; i += 2)
			{
				if (kerning[i] == previousChar)
				{
					kerning[i + 1] = amount;
					return;
				}
			}

			kerning.Add(previousChar);
			kerning.Add(amount);
		}


		/// <summary>
		/// The right and bottom edges are taken before any left or top cut. With x=2, width=10,
		/// xMin=5 and xMax=10, the left cut gives x=5, width=7 and offsetX up by 3, which keeps the
		/// drawn pixels in place; the right edge of 12 then cuts width to 5.
		/// </summary>
		public void Trim(int xMin, int yMin, int xMax, int yMax)
		{
			int right = x + width;
			int bottom = y + height;
			if (x < xMin)
			{
				int offsetLeft = xMin - x;
				x += offsetLeft;
				width -= offsetLeft;
				offsetX += offsetLeft;
			}
			if (y < yMin)
			{
				int offsetTop = yMin - y;
				y += offsetTop;
				height -= offsetTop;
				offsetY += offsetTop;
			}
			if (right > xMax)
			{
				width -= right - xMax;
			}
			if (bottom > yMax)
			{
				height -= bottom - yMax;
			}
		}
	}

	[System.Serializable]
	public sealed class SymbolData
	{
		public string sequence;

		public string spriteName;

		UIAtlas.Sprite sprite;

		bool isValid;

		int length;

		int offsetX;

		int offsetY;

		int width;

		int height;

		int advance;

		Rect uvRect;

		public int Length
		{
			get
			{
				// The length is cached on first read; an empty sequence leaves it 0, so it is read
				// again each time.
				if (length == 0)
				{
					length = sequence.Length;
				}
				return length;
			}
		}

		public int OffsetX
		{
			get { return offsetX; }
		}

		public int OffsetY
		{
			get { return offsetY; }
		}

		public int Width
		{
			get { return width; }
		}

		public int Height
		{
			get { return height; }
		}

		public int Advance
		{
			get { return advance; }
		}

		public Rect UVRect
		{
			get { return uvRect; }
		}

		public void MarkAsChanged()
		{
			isValid = false;
		}

		/// <summary>
		/// Returns false for a null atlas or an empty name. Lookup and metrics run only on the
		/// first call or after MarkAsChanged, and later calls just report whether a sprite is held.
		/// </summary>
		public bool Validate(UIAtlas atlas)
		{
			if (atlas == null)
			{
				return false;
			}
			if (!isValid)
			{
				if (string.IsNullOrEmpty(spriteName))
				{
					return false;
				}
				sprite = ((atlas != null) ? atlas.GetSprite(spriteName) : null);
				if (sprite != null)
				{
					Texture texture = atlas.texture;
					if (texture == null)
					{
						sprite = null;
					}
					else
					{
						Rect outer = sprite.outer;
						uvRect = outer;
						// In a pixel atlas outer stays in pixels and uvRect becomes 0..1 texture
						// coordinates; otherwise outer already holds UVs, so it is turned into
						// pixels for the metrics.
						if (atlas.coordinates == UIAtlas.Coordinates.Pixels)
						{
							uvRect = NGUIMath.ConvertToTexCoords(uvRect, texture.width, texture.height);
						}
						else
						{
							outer = NGUIMath.ConvertToPixels(outer, texture.width, texture.height, true);
						}
						// Padding fractions are scaled by the pixel width: width 20, paddingLeft
						// 0.1 and paddingRight 0.05 give offsetX 2 and advance 23.
						offsetX = Mathf.RoundToInt(sprite.paddingLeft * outer.width);
						offsetY = Mathf.RoundToInt(sprite.paddingTop * outer.width);
						width = Mathf.RoundToInt(outer.width);
						height = Mathf.RoundToInt(outer.height);
						advance = Mathf.RoundToInt(outer.width + (sprite.paddingRight + sprite.paddingLeft) * outer.width);
						isValid = true;
					}
				}
			}
			return !(sprite == null);
		}
	}

	public static class SortedListExtensions
	{
		/// <summary>
		/// Returns the key's index, else the index of the next larger key, else -1. For keys
		/// [2,5,9] and key 6, low becomes 2, then high becomes 2, so the result is 2; for key 10
		/// high stays 3 and the result is -1.
		/// </summary>
		public static int IndexOfKeyOrNext<T>(this SortedList<int, T> list, int key)
		{
			if (list == null || list.Count <= 0)
			{
				return -1;
			}
			int low = 0;
			int high = list.Count;
			while (true)
			{
				int middle = (low + high) / 2;
				int comparison = key.CompareTo(list.Keys[middle]);
				if (comparison == 0)
				{
					return middle;
				}
				if (comparison < 0)
				{
					high = middle;
				}
				else
				{
					low = middle + 1;
				}
				if (low >= high)
				{
					break;
				}
			}
			if (high < list.Count)
			{
				return high;
			}
			return -1;
		}
	}
}
