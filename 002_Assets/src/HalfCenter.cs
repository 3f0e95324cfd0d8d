/*
 * Places this object at half the pivot layer's local x, keeping its own y and z; a pivot at x -640
 * puts it at -320.
 */
using UnityEngine;

public class HalfCenter : MonoBehaviour {
	public GameObject pivotLayer;
	public string position = "";

	// Use this for initialization
	void Start () {
		move ();
	}


	private void move() {
		Transform tr= this.gameObject.transform;
		
		// The lookup runs only when no pivot is assigned; then position must be left or right, or
		// pivotLayer stays null.
		if (pivotLayer == null) {
			if (position == "left") {
				pivotLayer = A.RR.B ("00_Pivot/Pivot_Left");
			}
		}

		if (pivotLayer == null) {
			if (position == "right") {
				pivotLayer = A.RR.B ("00_Pivot/Pivot_Right");
			}
		}
		
		tr.localPosition = new Vector3 (pivotLayer.transform.localPosition.x/2.0f, tr.localPosition.y, tr.localPosition.z);
	}

}
