/*
 * Builds one slot per league when the component starts, using the stage manager's league list
 * ordered by LEAGUE_IDX from high to low. Each slot is placed 190 units to the right of the
 * previous one, and its LeagueInfoController fills it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

//리그 보상, 리그 예약, 리그 리그 상위 리그정보 리스트업
public class LeagueInfoListController : MonoBehaviour
{
    public UIGrid gridSlot;
    public GameObject leagueInfoSlotObj;

    void Start()
    {
        drawLeagueInfoList();
    }

    //상위 리그 정보 리스트업
    public void drawLeagueInfoList()
    {
        List<A.YNB> data = MainDataManager.GetStageManager().GetLeagueInfoList(); //리그정보 리스트
        // Comparing l2 with l1 gives descending order, and the indexes are compared as text.
        data.Sort((l1, l2) => l2.LEAGUE_IDX.ToString().CompareTo(l1.LEAGUE_IDX.ToString())); //인덱스 역순으로 정렬

        int i = 0;
        foreach (A.YNB league in data)
        {
            GameObject slotObj = (GameObject)Instantiate(leagueInfoSlotObj);
            slotObj.transform.parent = gridSlot.transform;
            slotObj.transform.localScale = new Vector3(1, 1, 1); //사이즈 조정
            // The x position grows by 190 per slot, so the third slot is at 380; z stays at -10.
            slotObj.transform.localPosition = new Vector3(i * 190, 0, -10);
            slotObj.name = "LEAGUE_INFO" + league.LEAGUE_IDX;
            i++;
            LeagueInfoController infoCtl = slotObj.GetComponent<LeagueInfoController>();
            infoCtl.setLeagueInfo(league);//리그 정보셋
        }
    }

    //좌우 잘림 목록
    private void setClipping()
    {
        UIPanel pt = gridSlot.transform.parent.gameObject.GetComponent<UIPanel>();
        if (pt != null)
        {
            float w = ScreenUtil.C();
            float s = 190;
            float e = (w / 2f) - (s / 2f) - 20;
            pt.clipRange = new Vector4(e, 0, ScreenUtil.C(), 0);
            gridSlot.transform.parent.gameObject.transform.localPosition = new Vector3(-e, gridSlot.transform.parent.gameObject.transform.localPosition.y, 0);
        }
    }
}
