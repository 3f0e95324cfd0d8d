/*
 * Shows or hides the first-purchase, event, attendance and continuous-attendance icons and their
 * "new" markers, using flags fetched through MainDataManager. Start first registers three
 * listeners, each refetching the data for its own icons. It then runs an initial fetch that sets
 * every icon and repositions the grid. setUserAttendEvent and setUserEvent receive the detailed
 * attendance and event results and update the markers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EventIconListController : MonoBehaviour {

	public UIGrid EventIconGrid;

	public GameObject FirstChargeLayer;
	public GameObject ContinueEventLayer;
	public GameObject EventLayer;
	public GameObject PackageChargeLayer;
	public GameObject AttendLayer;

	public GameObject ContinueIconNew;
	public GameObject EventIconNew;
	public GameObject AttendIconNew;


	DateTime last_time;

	void Start(){
		MainDataManager.instance.addEventListener(A.MEB.WBB.R,
			gameObject,delegate() {
				// Layers toggled here change the grid's occupancy, so the grid must be
				// repositioned after they change.
				MainDataManager.GetEquipCharManager().B(delegate(A.YMB eo) {
	            	setAttendIcon(eo);
					EventIconGrid.Reposition();
				});
			});

		MainDataManager.instance.addEventListener(A.MEB.WBB.S,
			gameObject,delegate() {
				MainDataManager.GetEquipCharManager().B(setUserAttendEvent);
			});

		MainDataManager.instance.addEventListener(A.MEB.WBB.Q,
			gameObject,delegate() {
					MainDataManager.GetEquipCharManager().B(setUserEvent);
			});
		
		MainDataManager.GetEquipCharManager().B(delegate(A.YMB eo) {
            setNotAttendIcon(eo);

			setAttendIcon(eo);
			EventIconGrid.Reposition();
		});
	}

	void OnEnable(){
	}

	void setNotAttendIcon(A.YMB eo){
                		// 첫 구매 아이콘.
		if(FirstChargeLayer != null)
		{
			FirstChargeLayer.SetActive(eo.FIRST_PURCHASE);
		}

		if(EventLayer != null)
		{
			EventLayer.SetActive(eo.EVENT_OPEN);
		}

		// Per-event flags are requested only while events are open, passing the total play time in
		// seconds. They are delivered to setUserEvent.
		if(eo.EVENT_OPEN)
		{
			int playtime_s = GamePlayTimeController.getTotalPlayTime();
			MainDataManager.GetEquipCharManager().B(playtime_s, setUserEvent);
		}
	}

	void setAttendIcon(A.YMB eo){
        // 출석 보상 아이콘
		if(ContinueEventLayer != null)
		{
			ContinueEventLayer.SetActive(eo.CONTINUE_ATTEND);
		}
		if(eo.CONTINUE_ATTEND)
		{
			MainDataManager.GetEquipCharManager().B(setUserAttendEvent);
		}

		if(AttendLayer != null)
		{
			// The attendance layer is always shown; only its "new" marker depends on eo.ATTEND.
			AttendLayer.SetActive(true);
		}

		if(AttendIconNew != null)
		{
			AttendIconNew.SetActive(eo.ATTEND);
		}
	}

	void setUserAttendEvent(A.UserAttendance uae){
 		if(ContinueIconNew == null)
		{
			return;
		}

		// The marker turns on if any one of the seven reward slots is "ATT_DONE".
		if(uae.RW_1_STATUS == "ATT_DONE" || uae.RW_2_STATUS == "ATT_DONE" ||
			uae.RW_3_STATUS == "ATT_DONE" || uae.RW_4_STATUS == "ATT_DONE" ||
			uae.RW_5_STATUS == "ATT_DONE" || uae.RW_6_STATUS == "ATT_DONE" ||
			uae.RW_7_STATUS == "ATT_DONE")
		{
			ContinueIconNew.SetActive(true);
		}
		else
		{
			ContinueIconNew.SetActive(false);
		}

		// The nested ifs require all seven slots to be "RW_DONE". Only then are the
		// continuous-attendance icon and layer hidden and the grid re-laid out.
		if(uae.RW_1_STATUS == "RW_DONE")
		if(uae.RW_2_STATUS == "RW_DONE")
		if(uae.RW_3_STATUS == "RW_DONE")
		if(uae.RW_4_STATUS == "RW_DONE")
		if(uae.RW_5_STATUS == "RW_DONE")
		if(uae.RW_6_STATUS == "RW_DONE")
		if(uae.RW_7_STATUS == "RW_DONE")
		{
			ContinueIconNew.SetActive(false);
			if(ContinueEventLayer != null)
			{
				ContinueEventLayer.SetActive(false);
			}
			EventIconGrid.Reposition();
		}
	}

	/// <summary>
	/// Once b becomes true it stays true, so the marker shows if any value is true. For {false,
	/// true, false} it shows; for an empty dictionary it hides.
	/// </summary>
	void setUserEvent(Dictionary<String, bool> dic){

		bool b = false;
		foreach(KeyValuePair<string, bool> pair in dic)
		{
			if(b == false)
			{
				b = pair.Value;
			}
			else
			{
				b = true;
			}
		}
		if(EventIconNew != null)
		{
			EventIconNew.SetActive(b);
		}
	}
}
