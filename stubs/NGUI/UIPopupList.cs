// Stand-in for NGUI's UIPopupList: a drop-down list of choices (items, set in the prefab); holds the chosen
// one (selection).
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	[SerializeField] string mSelectedItem;

	public string selection
	{
		get { return mSelectedItem; }
		set { mSelectedItem = value; }
	}
}
