// Stand-in for NGUI's UICheckbox: a toggle; holds its state, startsChecked until the code sets it. A click
// toggles it, or checks it when it is one of a radio group (the checkboxes under radioButtonRoot),
// unchecking the others; each change sends OnActivate (with the state) to its object.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	public bool startsChecked = true;
	public Transform radioButtonRoot;
	[SerializeField] bool mChecked = true;
	bool mSet;

	public bool isChecked
	{
		get { return mChecked; }
		set
		{
			mSet = true;
			Set(value);
		}
	}

	void Start()
	{
		if (!mSet)
			mChecked = startsChecked;
	}

	void OnClick()
	{
		isChecked = radioButtonRoot == null ? !mChecked : true;
	}

	void Set(bool state)
	{
		if (mChecked == state)
			return;
		mChecked = state;
		if (state && radioButtonRoot != null)
			foreach (UICheckbox other in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
				if (other != this && other.mChecked)
					other.isChecked = false;
		gameObject.SendMessage("OnActivate", state, SendMessageOptions.DontRequireReceiver);
	}
}
