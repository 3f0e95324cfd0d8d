/*
 * Steps through descs in descLabel, one per BTN_next, and calls goTeam after the last entry.
 */
using UnityEngine;

using A;

public class RestartArthurJobChangeController : MonoBehaviour {
	public FirstJobChangeController firstJobChangeController;
	
	public UILabel descLabel;
	public string[] descs;
	
	private int idx;
	
	#region MonoBehaviour Functions
	void Start () {
		showDesc();
	}
	#endregion
	
	#region private field
	private void showDesc() {
		descLabel.text = descs[idx];
	}
	private void BTN_next() {
		idx++;
		if (descs.Length > idx) {
			showDesc();
		} else {
			firstJobChangeController.goTeam();
		}
	}
	#endregion
}
