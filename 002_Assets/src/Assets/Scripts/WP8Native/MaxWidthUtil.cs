using UnityEngine;
using System.Collections;

/// <summary>
/// This class sets the clip width of the panel
/// to the UI width plus gap.
/// </summary>

public class MaxWidthUtil : MonoBehaviour {

	public float gap;
	
	void OnEnable () {
		StartCoroutine(ApplyClipWidth());
	}

	private IEnumerator ApplyClipWidth () {
		// Waits one frame so Start methods, including ScreenUtil's size setup, have run before the
		// width is read.
		yield return null;
		Vector4 cr = gameObject.GetComponent<UIPanel>().clipRange;
		// Only the clip width changes. Centre and height are kept.
		gameObject.GetComponent<UIPanel>().clipRange = new Vector4(cr.x, cr.y, ScreenUtil.B(gap), cr.w);
	}
}
