/*
 * Fills one achievement slot from a user achievement, taking titles, goal and reward data from the
 * record the stage manager's B call returns for ACHIEVEMENT_IDX. STATUS decides which labels, done
 * layer and reward button are visible. setAchievementInfo stores the achievement that getReward
 * later reads, so it must run before the button can claim anything.
 */
using UnityEngine;
using System.Collections.Generic;
using A;

public class AchievInfoController : MonoBehaviour {

	public UILabel titleLabel;
	public UILabel title2Label;
	public UILabel statusLabel;
	public GameObject RewardButton;
	public GameObject AchievDoneLayer;

	public UILabel doingStatusLabel;
	public UILabel goalLabel;
	
	public QuestRewardController reward1;
	public QuestRewardController reward2;
	public QuestRewardController reward3;
	
	private UserAchievement user_achiev;
	
	public AchievInfoController() {
	}
	/// <summary>
	/// The goal label, in-progress label and done layer are hidden first. Each status branch below
	/// then turns on only what it needs. A STATUS other than the three checked leaves the status
	/// label and reward button as they were.
	/// </summary>
	public void setAchievementInfo (UserAchievement user_achiev) {
		this.user_achiev = user_achiev;

		CMB achieveData = MainDataManager.GetStageManager().B(user_achiev.ACHIEVEMENT_IDX);
		this.titleLabel.text = achieveData.TITLE;
		this.title2Label.text = achieveData.SUB_TITLE;
		this.goalLabel.transform.gameObject.SetActive(false);
		this.doingStatusLabel.transform.gameObject.SetActive(false);
		this.AchievDoneLayer.SetActive(false);
		if (user_achiev.STATUS.Equals("READY")){
			// The NGUI color tag highlights only the current value. For example, NOW_VALUE 3 and
			// GOAL 10 give "[FEF668]3[-]/10".
			this.goalLabel.text = "[FEF668]"+user_achiev.NOW_VALUE+"[-]/"+achieveData.GOAL;
			this.doingStatusLabel.text = string.Empty+GameCore.Localizer.Translate("진행중")+string.Empty;
			// The progress count is shown only when the record's GOAL_DP_TYPE is "Y".
			this.goalLabel.transform.gameObject.SetActive(achieveData.GOAL_DP_TYPE == "Y");
			this.doingStatusLabel.transform.gameObject.SetActive(true);
			this.statusLabel.transform.gameObject.SetActive(false);
			this.RewardButton.SetActive(false);
		}else if (user_achiev.STATUS.Equals("ACHIEVEMENT_DONE")){
			this.statusLabel.transform.gameObject.SetActive(false);
			this.statusLabel.text = string.Empty+GameCore.Localizer.Translate("업적완료")+string.Empty;
			this.AchievDoneLayer.SetActive(true);
			this.goalLabel.transform.gameObject.SetActive(false);
			this.RewardButton.SetActive(false);
		}else if (user_achiev.STATUS.Equals("REWARD_DONE")){
			this.statusLabel.transform.gameObject.SetActive(true);
			this.statusLabel.text = GameCore.Localizer.Translate(string.Empty);
			this.goalLabel.transform.gameObject.SetActive(false);
			// The reward button is enabled only in this state, which is also the only state
			// getReward acts on.
			this.RewardButton.SetActive(true);
		}

		// All three reward slots are filled every time, whatever the status.
		this.setReward(achieveData.REWARD1_TYPE, achieveData.REWARD1_VALUE, achieveData.REWARD1_TITLE, achieveData.REWARD1_CNT, 0);
		this.setReward(achieveData.REWARD2_TYPE, achieveData.REWARD2_VALUE, achieveData.REWARD2_TITLE, achieveData.REWARD2_CNT, 1);
		this.setReward(achieveData.REWARD3_TYPE, achieveData.REWARD3_VALUE, achieveData.REWARD3_TITLE, achieveData.REWARD3_CNT, 2);
	}

	/// <summary>
	/// Passes title before type to the slot controller. An idx outside 0 to 2 is ignored.
	/// </summary>
	public void setReward(string reward_type, int value, string reward_title, int cnt, int idx){
		if (idx == 0) {
			this.reward1.setReward(reward_title, reward_type, value, cnt);
		}else if (idx == 1) {
			this.reward2.setReward(reward_title, reward_type, value, cnt);
		}else if (idx == 2) {
			this.reward3.setReward(reward_title, reward_type, value, cnt);
		}
	}

	public void getReward(){
		if (this.user_achiev.STATUS.Equals("REWARD_DONE")) {
			MainDataManager.GetEquipCharManager().B(this.user_achiev.USER_ACHIEV_SEQ, delegate(VLB ret){
				List<CMB> nextAchievList = MainDataManager.GetStageManager().getNextAchievements(this.user_achiev.ACHIEVEMENT_IDX);
				// A null list means there is no follow-up achievement, so only a completion toast
				// is shown.
				if (nextAchievList == null) {
					MainViewController.ToastAlert(GameCore.Localizer.Translate("업적을 완료했습니다."));
				}else{
					string nextAchievTitle = string.Empty;
					// Joins subtitles with commas and no leading comma, so "A" and "B" give "A,B".
					// An empty list leaves the placeholder replaced by an empty string.
					foreach(var next in nextAchievList){
						if (!string.IsNullOrEmpty(nextAchievTitle)) {
							nextAchievTitle = nextAchievTitle + "," +next.SUB_TITLE;
						}else{
							nextAchievTitle += next.SUB_TITLE;
						}
					}
					MainViewController.ToastAlert(GameCore.Localizer.Translate("다음 업적[_NEXT_ACHIEV_]을 진행합니다.").Replace("_NEXT_ACHIEV_", nextAchievTitle));
				}
				// Runs after either toast, so the list for this achievement's TYPE is refreshed in
				// both cases.
				MainDataManager.instance.refreshAchievements(this.user_achiev.TYPE);
				
			});
		}
	}

}
