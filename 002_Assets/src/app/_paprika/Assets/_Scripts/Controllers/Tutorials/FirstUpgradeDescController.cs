/*
 * Shows descs one at a time in enjiLabel. Start shows entry 0, and each BTN_next moves forward one
 * entry.
 */
using UnityEngine;

using A;

public class FirstUpgradeDescController : MonoBehaviour {
	
	public FirstUpgradeController firstUpController;
	public UILabel enjiLabel;

	private int idx;
	private string[] descs = new string[] {"(아휴, 이런 덜렁이 아서... [ffff00]그로우[-]도 없이 어떻게 성장하라고...)", "오랜만이네요!", "제가 아서를 대신해서 [ffff00]중급 그로우[-] 한 마리를 드릴게요.\n확인해보세요"};
	private bool no_grow_send = true;

	#region MonoBehaviour Functions
	
	void Start() {
		showDesc();
	}
	
	#endregion
	
	#region private field
	private void showDesc() {
		GameLog.Print("descs[idx] : " + descs[idx]);
		enjiLabel.text = MR.B(descs[idx]);
	}
	
	/// <summary>
	/// This is private, but SendMessage("BTN_next") reaches it by name. With three entries, the
	/// third call sets idx to 3, and no_grow_send lets the B request run only once. Later calls do
	/// nothing.
	/// </summary>
	private void BTN_next() {
		GameLog.Print("descs.Length : " + descs.Length + "   " + idx);
		idx++;
		if (descs.Length > idx) {
			showDesc();
		} else {
			if (no_grow_send) {
				no_grow_send = false;
				MainDataManager.GetToolManager().B(showList);
			}
		}
	}
	
	/// <summary>
	/// Runs as the callback of that request, then hands control back through
	/// firstUpController.showArthur.
	/// </summary>
	private void showList(VLB ret) {
		MainDataManager.GetBattleManager().B(TBB.GZ.B);
		firstUpController.showArthur();	
	}
	#endregion
}
