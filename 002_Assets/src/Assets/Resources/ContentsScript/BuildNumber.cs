/*
 * On start, appends PatchFileScript.version to this object's label text, unless there is no label
 * or the version is empty.
 */
using UnityEngine;

public sealed class BuildNumber : MonoBehaviour
{
	private void Start ()
	{
		var thisLabel = GetComponent<UILabel>();
		if(thisLabel == null) return;

		string str = PatchFileScript.version;
		if(string.IsNullOrEmpty(str))
			return;

		GetComponent<UILabel>().text = GetComponent<UILabel>().text + PatchFileScript.version;
	}
}
