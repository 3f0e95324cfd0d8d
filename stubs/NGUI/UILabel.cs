// Stand-in for NGUI's UILabel: a text widget; holds its text and font.
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";
	[SerializeField] UIFont mFont;

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	public UIFont font
	{
		get { return mFont; }
		set { mFont = value; }
	}

	// The outline or shadow drawn around the text, and how far it stands out.
	public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 1f);

	public Vector2 effectDistance { get; set; } = new Vector2(1f, 1f);

	// The printed text's size relative to the font's size (the label's scale): the longest line's width by the lines.
	// There are no glyphs here, so each character is taken as one em wide, as a square (Korean) glyph is.
	public Vector2 printedSize
	{
		get
		{
			string[] lines = mText.Split('\n');
			int longest = 0;
			foreach (string line in lines)
				longest = Mathf.Max(longest, line.Length);
			return new Vector2(longest, lines.Length);
		}
	}
}
