/*
 * Builds the seven-day continuous attendance reward grid and keeps each slot's status in step with
 * the user's attendance record. Each enable makes two server requests: one returns the reward
 * list, from which slots are built and keyed by reward GOAL, and the other returns the attendance
 * record. Either reply may arrive first, so both handlers store their result and call setUserInfo,
 * which applies statuses only once both the slot map and the record are present. A listener
 * registered in Start fetches the record again whenever its event fires.
 */
using UnityEngine;
using System.Collections.Generic;

public class ContinueAttendListController : MonoBehaviour {

	public UIGrid	AttendGrid;
	public GameObject AttendRewardPrefab;
	private Dictionary<int, ContinueAttendRewardSlotController>	slotDic;
	private A.UserAttendance uae = null;

	void Start () {
		MainDataManager.instance.addEventListener(A.MEB.WBB.O, gameObject, new A.MEB.YBB( () => {
			MainDataManager.GetEquipCharManager().B(setUserAttendEvent);
		}));
	}

	void OnEnable ()
	{
		// Clearing both cached results makes setUserInfo wait for fresh replies instead of
		// applying stale ones, and grid buttons stay disabled until the reward list is drawn.
		slotDic = null;
		uae = null;
		CommonFunction.setEnableButtons(AttendGrid, false);
		MainDataManager.GetEquipCharManager().B(setAttendRewardList);
		MainDataManager.GetEquipCharManager().B(setUserAttendEvent);
	}

	void OnDisable ()
	{
		if (MainDataManager.instance.isPenddingAchievement())
		{
			MainDataManager.instance.setPenddingAchievement (false);
			Debug.LogWarning("QUEST");
			GameObject.Find("00_Common").SendMessage("showQuestPopup");
			GameObject.Find ("99_PopUp/03_Center_PopUp").SendMessage("DelayCheckAchievement");
		}
	}

	/**
	 * 서버에서 받아온 연속출석 보상 리스트를 화면에 뿌려주는 함수 
	 **/
	private void setAttendRewardList(A.QMB car)
	{
		Util.GameExtensions.DestroyChildren(AttendGrid);

		slotDic = new Dictionary<int, ContinueAttendRewardSlotController>();
		int day = 0;
		
		// List<EventReward>
		foreach(A.RMB reward in car.REWARDS)
		{
			GameObject item = Object.Instantiate(AttendRewardPrefab) as GameObject;
			item.transform.parent = AttendGrid.transform;
			
			item.transform.localPosition = new Vector3(0, 0, 0);
			item.transform.localScale = new Vector3(1, 1, 1);

			item.SendMessage("setReward", reward);

			day ++;
			// Pads the day to two digits, e.g. day 3 becomes DAY_03 and day 12 stays DAY_12.
			string dayString = (day < 10)? "0" + day : day + string.Empty;
			item.name = "DAY_" + dayString;
			slotDic[reward.GOAL] = item.GetComponent<ContinueAttendRewardSlotController>();
		}
		
		AttendGrid.Reposition();
		
		CommonFunction.setEnableButtons(AttendGrid, true);
		setUserInfo();
	}

	/**
	 * 서버로 부터 유저의 출석정보를 받아 슬롯 상태를 갱신한다
	 **/
	private void setUserAttendEvent(A.UserAttendance uae)
	{
		this.uae = uae;
		setUserInfo();
	}

	private void setUserInfo()
	{
		if (uae != null && slotDic != null)
		{
			// Slots are looked up by GOAL values 1 to 7, matching the seven RW_n_STATUS fields of
			// the record.
			slotDic[1].setStatus(uae.RW_1_STATUS);
			slotDic[2].setStatus(uae.RW_2_STATUS);
			slotDic[3].setStatus(uae.RW_3_STATUS);
			slotDic[4].setStatus(uae.RW_4_STATUS);
			slotDic[5].setStatus(uae.RW_5_STATUS);
			slotDic[6].setStatus(uae.RW_6_STATUS);
			slotDic[7].setStatus(uae.RW_7_STATUS);
		}		
	}

	/**
	 * 이전에 출석을 했는지 판단
	 * 현재 날짜보다 앞선 날의 상태가 NO_CHECK 이거나 ATT_FAIL 이면 false
	 **/
	public bool checkPrevDayAttended (int day)
	{
		bool isPrevChecked = true;
		string[] statusArrays = new string[]{uae.RW_1_STATUS, uae.RW_2_STATUS, uae.RW_3_STATUS, uae.RW_4_STATUS, uae.RW_5_STATUS, uae.RW_6_STATUS, uae.RW_7_STATUS};
		
		// Only days before the given one are inspected; e.g. day 3 checks RW_1 and RW_2, and day 1
		// checks none and returns true.
		for (int i = 0; i < day - 1; i ++)
		{
			string tempStatus = statusArrays[i];
			if (tempStatus == "NO_CHECK" || tempStatus == "ATT_FAIL")
			{
				isPrevChecked = false;
				break;
			}
		}
		
		return isPrevChecked;
	}
}
