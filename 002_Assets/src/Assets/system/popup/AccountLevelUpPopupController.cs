/*
 * Fills the account level-up popup each time it is enabled. The labels show ACCOUNT_LV - 1 and
 * ACCOUNT_LV. Grid then gets a title row and one row per content opened at this level, followed by
 * a title row and one row per level reward. idx is a shared row counter: each row goes to y =
 * -cellHeight * idx and is named Slot_ plus two digits. idx is reset only in OnEnable, so
 * setOpenGrid must run before setRewardGrid. initPosition resets the scroll afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using A;
using Util;

public class AccountLevelUpPopupController : MonoBehaviour{
	public UILabel PrevLvLabel;
	public UILabel NextLvLabel;
	public UIGrid Grid;
	public GameObject OpenPrefab_Title;
	public GameObject OpenPrefab;
	public GameObject RewardPrefab_Title;
	public GameObject RewardPrefab;
	private UIDraggablePanel dragPanel;

	private UIPanel panel;
	/// <summary>
	/// Row counter shared by both grid builders. Calling setLevelUpInfo directly, without OnEnable,
	/// continues numbering from the last value.
	/// </summary>
	private int idx = 00;

	/// <summary>
	/// Zero means "not read yet"; OnEnable copies Grid's cellHeight only once.
	/// </summary>
	private float cellHeight = 00;

	private void Start(){
		// Unity calls OnEnable before Start on the first activation, so the first initPosition
		// runs while dragPanel is still null.
		dragPanel = Grid.transform.parent.GetComponent<UIDraggablePanel>();
	}

	private void OnEnable(){
		idx = 00;

		if(0f == cellHeight){
			cellHeight = Grid.GetComponent<UIGrid>().cellHeight;
		}

		setLevelUpInfo();
	}

	public void setLevelUpInfo(){
		UserAccount accountInfo = MainDataManager.GetEquipCharManager().gmn();
		// The previous level is computed as ACCOUNT_LV - 1, so level 12 shows 11 and 12.
		PrevLvLabel.text = (accountInfo.ACCOUNT_LV - 1) + "";
		NextLvLabel.text = "" + accountInfo.ACCOUNT_LV;

		setOpenGrid(accountInfo.ACCOUNT_LV);
		setRewardGrid(accountInfo.ACCOUNT_LV);

		initPosition();
	}

	private void clearGrid(UIGrid grid){
		GameExtensions.DestroyChildren(grid);
	}

	private void setOpenGrid(int level){
		List<ContentOpenInfo> openList = MainDataManager.GetStageManager().ghm(level);
		bool needUpdate = false;

		// Only this builder clears Grid, so the reward rows are appended after the open rows.
		clearGrid(Grid);
		if(0 != openList.Count){
			GameObject openTitleObj = (GameObject) Instantiate(OpenPrefab_Title);
			openTitleObj.transform.parent = Grid.transform;
			openTitleObj.transform.localScale = new Vector3(1f, 1f, 1f);
			// Rows stack downward: with cellHeight 80 and idx 3, y is -240. z is fixed at -10.
			openTitleObj.transform.localPosition = new Vector3(0, cellHeight * idx * -1f, -10);
			openTitleObj.name = "Slot_" + fillZero(idx);
			idx++;
		}

		foreach(ContentOpenInfo open in openList){
			GameObject openObj = (GameObject) Instantiate(OpenPrefab);
			openObj.transform.parent = Grid.transform;
			openObj.transform.localScale = new Vector3(1f, 1f, 1f);
			openObj.transform.localPosition = new Vector3(0, cellHeight * idx * -1f, -10);
			openObj.name = "Slot_" + fillZero(idx);
			string text = string.Empty;

			// OPEN_TYPE is compared with each known value in turn, and an unmatched type leaves
			// the label empty. Only THEME sets needUpdate.
			if("THEME" == open.OPEN_TYPE){
				needUpdate = true;
				ThemeInfo theme = MainDataManager.GetQuestManager().D(open.OPEN_VALUE);
				text = MR.B ("_THEME_NAME_ 테마가 열렸습니다.").Replace ("_THEME_NAME_", theme.TITLE);
			}

			if("STAGE" == open.OPEN_TYPE){
				StageInfo stage = MainDataManager.GetQuestManager().git(open.OPEN_VALUE);
				text = MR.B("_STAGE_NAME_ 스테이지가 열렸습니다.").Replace("_STAGE_NAME_", stage.STAGE_NAME);
			}
			
			if("MARKET" == open.OPEN_TYPE){
				text = MR.B("일반 상점이 열렸습니다.");
			}

			if(open.OPEN_TYPE == "L_MARKET"){
				text = MR.B("훈장 상점이 열렸습니다.");
			}

			if("LEAGUE" == open.OPEN_TYPE){
				text = MR.B("대전이 가능합니다.");
			}

			if(open.OPEN_TYPE == "ARENA"){
				text = MR.B("아레나가 오픈되었습니다.");
			}

			if(open.OPEN_TYPE == "INFINITE"){
				text = MR.B("무한던전이 오픈되었습니다.");
			}


			openObj.transform.FindChild("Label").GetComponent<UILabel>().text = text;
			idx++;
		}

		if(needUpdate){
			// Called once, after the loop, if at least one THEME row was added.
			MainDataManager.GetEquipCharManager().B(MEB.VBB.E);
		}
	}

	private void setRewardGrid(int level){
		List<LevelRewardInfo> rewardList = MainDataManager.GetStageManager().ggw(level);

		// The title row is added only when at least one reward exists, the same rule as the open
		// list.
		if(0 != rewardList.Count){
			GameObject rewardTitleObj = (GameObject) Instantiate(RewardPrefab_Title);
			rewardTitleObj.transform.parent = Grid.transform;
			rewardTitleObj.transform.localScale = new Vector3(1f, 1f, 1f);
			rewardTitleObj.transform.localPosition = new Vector3(0, cellHeight * idx * -1f, -10);
			rewardTitleObj.name = "Slot_" + fillZero(idx);
			idx++;
		}

		foreach(LevelRewardInfo reward in rewardList){
			GameObject openObj = (GameObject) Instantiate(RewardPrefab);
			openObj.transform.parent = Grid.transform;
			openObj.transform.localScale = new Vector3(1f, 1f, 1f);
			openObj.transform.localPosition = new Vector3(0, cellHeight * idx * -1f, -10);
			openObj.name = "Slot_" + fillZero(idx);
			string text = string.Empty;

			if(reward.REWARD_TYPE == "GEM"){
				text = MR.B("보석 [00c8ff]_GEM_[-]개를 보상으로 받았습니다.").Replace("_GEM_", "" + reward.REWARD_VALUE);
			}else if(reward.REWARD_TYPE == "TICKET"){
				text = MR.B("모험티켓 [00c8ff]_TICKET_[-]개를 보상으로 받았습니다.").Replace("_TICKET_", "" + reward.REWARD_VALUE);
			}else if(reward.REWARD_TYPE == "L_TICKET"){
				text = MR.B("리그티켓 [00c8ff]_VALUE_[-]개를 보상으로 받았습니다.").Replace("_VALUE_", "" + reward.REWARD_VALUE);
			}else if(reward.REWARD_TYPE == "TICKET_COUNT"){
				text = MR.B("모험티켓 가방이 [00c8ff]_TICKET_COUNT_[-]개 늘어났습니다.").Replace("_TICKET_COUNT_", "" + reward.REWARD_VALUE);
			}else if(reward.REWARD_TYPE == "L_TICKET_COUNT"){
				text = MR.B("리그티켓 가방이 [00c8ff]_L_TICKET_COUNT_[-]개 늘어났습니다.").Replace("_L_TICKET_COUNT_", "" + reward.REWARD_VALUE);
			}else if(reward.REWARD_TYPE == "GOLD"){
				// Only GOLD uses group separators: 1234567 becomes 1,234,567 under the current
				// culture.
				text = MR.B("[00c8ff]_VALUE_[-] 골드를 획득했습니다.").Replace("_VALUE_", string.Format("{0:#,0}", reward.REWARD_VALUE));
			}else if(reward.REWARD_TYPE == "A_PT"){
				text = MR.B("회원포인트 [00c8ff]_A_PT_[-]점을 획득했습니다.").Replace("_A_PT_", "" + reward.REWARD_VALUE);
			}else if(reward.REWARD_TYPE == "F_PT"){
				text = MR.B("우정포인트 [00c8ff]_F_PT_[-]점을 획득했습니다.").Replace("_F_PT_", "" + reward.REWARD_VALUE);
			}else if(reward.REWARD_TYPE == "SUMMON"){
				text = MR.B("뽑기권 [00c8ff]_VALUE_[-]개를 획득했습니다.").Replace("_VALUE_", "" + reward.REWARD_VALUE);
			}else{
				// Any other type shows REWARD_TYPE itself together with the count.
				text = MR.B("_TYPE_ [00c8ff]_COUNT_[-]개를 보상으로 받았습니다.").Replace("_TYPE_", "" + reward.REWARD_TYPE).Replace("_COUNT_", "" + reward.REWARD_VALUE);
			}
			
			openObj.transform.FindChild("Label").GetComponent<UILabel>().text = text;
			idx++;
		}

		// UIGrid.Reposition then lays out the children by its own settings, after the manual
		// positions above.
		Grid.Reposition();
	}

	private void closePopup(){
		gameObject.SetActive(false);
	}

	/*
	 * 하단 리스트가 초기화 되더라도 스크롤바의 현재 위치가 유지되는 현상을 방지하기 위함.
	 */
	private void initPosition()
	{
		// Runs after every rebuild, so a list refilled on re-enable starts at the top instead of
		// the old scroll offset.
		if(null != dragPanel)
		{
			dragPanel.ResetPosition();
		}

		if(null == panel)
		{
			panel = Grid.transform.parent.GetComponent<UIPanel>();
		}
		
		Vector4 clipRange = panel.clipRange;
		panel.clipRange = new Vector4(clipRange.x, panel.clipRange.y, clipRange.z, clipRange.w);
		panel.gameObject.transform.localPosition = new Vector3(panel.gameObject.transform.localPosition.x, panel.gameObject.transform.localPosition.y, panel.gameObject.transform.localPosition.z);
		Grid.Reposition();
	}

	private string fillZero(int idx){
		// Keeps the last two characters: 7 → 07, 12 → 12, 123 → 23.
		string returnVal = "00" + idx;
		return returnVal.Substring(returnVal.Length - 2);
	}
}
