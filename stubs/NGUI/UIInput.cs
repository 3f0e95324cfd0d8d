// Stand-in for NGUI's UIInput: a text field; holds its text, the text shown while it is empty, and
// whether it has the keyboard.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	[SerializeField] string mText = "";
	[SerializeField] string mDefaultText = "";
	bool mSelected;

	// as NGUI's input, the text typed shows in the input's label (the UILabel below it)
	public string text
	{
		get { return mText; }
		set
		{
			mText = value ?? "";
			UILabel label = GetComponentInChildren<UILabel>();
			if (label != null)
				label.text = mText;
		}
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
