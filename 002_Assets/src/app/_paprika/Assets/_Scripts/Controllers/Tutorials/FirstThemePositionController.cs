/*
 * Sets the x position to 180 minus half of ScreenUtil.C(); for 1280 that gives -460.
 */
using UnityEngine;

public class FirstThemePositionController : MonoBehaviour {

	#region MonoBehaviour Functions
	void Start() {
		float margin = ScreenUtil.C();
		transform.localPosition = new Vector3(
			margin / -2 + 180, transform.localPosition.y, transform.localPosition.z);
	}
	#endregion
}
