// Stand-in for NGUI's UICheckbox: a toggle; holds its state. A click toggles it; each change sends
// OnActivate (with the state) to its object.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	[SerializeField] bool mChecked = true;

	public bool isChecked
	{
		get { return mChecked; }
		set
		{
			if (mChecked == value)
				return;
			mChecked = value;
			gameObject.SendMessage("OnActivate", value, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnClick()
	{
		isChecked = !mChecked;
	}
}
