// Stand-in for NGUI's UIInput: a text field; holds its text, the text shown while it is empty, and
// whether it has the keyboard.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	[SerializeField] string mText = "";
	[SerializeField] string mDefaultText = "";
	bool mSelected;

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	public string defaultText
	{
		get { return mDefaultText; }
		set { mDefaultText = value ?? ""; }
	}

	public bool selected
	{
		get { return mSelected; }
		set { mSelected = value; }
	}
}
