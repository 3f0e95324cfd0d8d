/*
 * Steps through descs in descLabel and calls reSelectUnit after the last one. A hint replaces the
 * label once the object has been enabled more than five times.
 */
using UnityEngine;

using A;
public class RestartArthur2JobChangeController : MonoBehaviour {
	public FirstJobChangeController firstJobChangeController;
	
	public UILabel descLabel;
	public string[] descs;
	
	private int idx;
	private int retry_cnt;
	#region MonoBehaviour Functions
	void Start () {
		showDesc();
	}
	
	/// <summary>
	/// OnEnable runs before Start on first activation, so the count starts at 1 and the sixth
	/// enable shows the hint.
	/// </summary>
	void OnEnable() {
		retry_cnt++;
		if (retry_cnt > 5) {
			descLabel.text = MR.B("전직 가능한 영웅을 고르는 것이 어려운가? 전직 가능이라는 띠를 메고 있는 영웅을 선택해봐.");
		}
	}
	#endregion
	
	#region private field
	private void showDesc() {
		descLabel.text = descs[idx];
	}
	private void BTN_next() {
		idx++;
		// idx is never reset, so every BTN_next after the last entry calls reSelectUnit again.
		if (descs.Length > idx) {
			showDesc();
		} else {
			firstJobChangeController.reSelectUnit();
		}
	}
	#endregion
}
