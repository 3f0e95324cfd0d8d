/*
 * Switches between the achievement tabs and claims all rewards for the selected one. After a bulk
 * claim it requests fresh achievement data. On disable it has the mission button recheck its
 * new-item state.
 */
using UnityEngine;
using A;

public class AchievMainController : MonoBehaviour {

	public AchievTabController[] achievTabControllers;
	public AchievListController[] achievListControllers;
	
	public GameObject MissionButton;
	private int selected_idx;

	void OnEnable(){
		// Every enable resets the view to the second tab, index 1.
		this.setTab2();
	}

	void OnDisable(){
		this.MissionButton.GetComponent<MissionBtnNewController>().checkNew();
	}

	private void setTab1(){
		this.setTab(0);
	}
	
	private void setTab2(){
		this.setTab(1);
	}

	/// <summary>
	/// selected_idx later decides which reward type receiveAll claims.
	/// </summary>
	private void setTab(int idx){
		this.selected_idx = idx;
		for (int i=0; i<this.achievTabControllers.Length; i++) {
			AchievTabController controller = this.achievTabControllers[i];
			controller.setOnOff(idx == i);
		}
	}

	public void BTN_receiveAll(){
		GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(MR.B("모든 미션 보상을 받으시겠습니까?"), new MainViewController.confirmCallBack(this.receiveAll));
	}

	private void receiveAll(){
		string type = "ACHIEVEMENT";
		// Only index 1 maps to daily missions, and every other index claims achievement rewards.
		if (this.selected_idx == 1) {
			type = "DAILY_MISSION";
		}

		MainDataManager.instance.requestReceiveAllRewards(type, delegate(VLB ret){
			this._getReward(ret);
		});
	}

	/// <summary>
	/// The response is not read, and only a reload of achievements is triggered.
	/// </summary>
	public void _getReward(VLB ret){
		MainDataManager.instance.requestAchievements(MainDataManager.REQUEST_TYPE_GET_ACHIEVEMENT.MISSION_REWARD_POPUP);
	}
}
