using UnityEngine;

public class GridPositionController : MonoBehaviour {

	public float cellWidth;
	public int position = 1;

	#region MonoBehaviour Functions
	void Start() {
		setPosition();
	}
	#endregion
	
	#region private
	private void setPosition() {
		float margin = ScreenUtil.C();
		// position is 1-based. With margin 1280, cellWidth 200 and position 2: -640 + 20 + 400 -
		// 100 = -320.
		float pos_x = -margin / 2 + 20 + position * cellWidth - cellWidth / 2;
		transform.localPosition = new Vector3(
			pos_x, transform.localPosition.y, transform.localPosition.z);
	}
	#endregion
}
