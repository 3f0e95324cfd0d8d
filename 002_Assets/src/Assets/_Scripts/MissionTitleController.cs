/*
 * Cycles mission titles in a label every three seconds: dpStart shows the next entry of the list
 * given to _loadAchievement, wraps the index back to 0 and schedules itself again. A null list
 * shows an empty label and an empty list shows the all-complete text.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * 미션 공지 UI 클래
 **/
public class MissionTitleController : MonoBehaviour {

	public UILabel	missionTitleLabel;
	private List<A.CMB> readyList;
	private int dpIdx = 0;

	void Start () {
		checkMission();
		dpStart();
	}

	public void checkMission() {
		Debug.LogWarning("여기 왜와???");
	}

	public void _loadAchievement(List<A.CMB> list)
	{
		readyList = list;
		dpIdx = 0;
	}
	
	private void dpStart() {
		if (readyList == null) {
			missionTitleLabel.text = string.Empty;
		} else if (readyList.Count == 0) {
			missionTitleLabel.text = "모든 일일 미션 완료".Localize();
		} else {
			A.CMB ac = readyList[dpIdx];
			missionTitleLabel.text = ac.TITLE + " : " + ac.SUB_TITLE;
			dpIdx ++;
			if (dpIdx >= readyList.Count) {
				dpIdx = 0;
			}
		}
		ZH.NGUITools.DelayCall(this, dpStart, 3);
	}
}
