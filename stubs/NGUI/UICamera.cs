// Stand-in for NGUI's UICamera: the camera that sends touches to the widgets; with no pointer, nothing is
// under it.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static bool IsHighlighted(GameObject go)
	{
		return false;
	}
}
