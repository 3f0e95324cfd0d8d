/*
 * Lists the player's heroes of RANK 3 or higher that are neither on the attack team nor in the
 * main party. The player can toggle them for exchange, and the screen shows current A_PT next to
 * the total after the exchange. Each enable and each completed exchange rebuilds the list and both
 * dictionaries. USER_INFO_COMPLETE refreshes the two labels.
 */
using UnityEngine;
using System.Collections.Generic;
using Datas;

public class APtHeroListController : MonoBehaviour {
	public UIGrid HeroGrid;
	public GameObject HeroPrefab;

    public UILabel APtLabel;
    public UILabel AfterLabel;

    private Dictionary<long, GameObject> HeroSlotDic;   // 하단 슬롯(비어있으면 빈슬롯을 의미함)
    /// <summary>
    /// Holds the toggled subset, keyed by UNIT_SEQ. It shares the card objects stored in
    /// HeroSlotDic.
    /// </summary>
    private Dictionary<long, GameObject> SelectedSlotDic;

    private int d_idx = 0;

    void Start () {
        MainDataManager.instance.AddEvent(MainData.USER_INFO_COMPLETE, gameObject, setAPTLabel);
    }
    void OnEnable() {
        HeroSlotDic = null;
        SelectedSlotDic = null;
        drawList();
    }

	void drawList() {
		HeroGrid.ALLCLEAR();
		List<UnitInfo> list = MainDataManager.instance.getHeroUnits();

        // Both dictionaries are recreated on each draw, so no selection survives a redraw or an
        // exchange.
        SelectedSlotDic = new Dictionary<long, GameObject>();
        HeroSlotDic = new Dictionary<long, GameObject>();
        setAPTLabel();
        
        d_idx = 0;
		foreach(UnitInfo Unit in list) {
            if (Unit.RANK >= 3) {
                A.TeamMemberInfo mainfo = MainDataManager.instance.getMainPartyUnitData(Unit.UNIT_SEQ);
                if (Unit.ATTACK_TEAM == 1 || mainfo != null) {  // 전투 참여 유닛이거나, 메인파티에 설정된 유닛은 배제
                    continue;
                }

                GameObject obj = (GameObject)GameObject.Instantiate(HeroPrefab);
                obj.transform.parent = HeroGrid.transform;
                // Every card starts at the origin; the Reposition call afterwards lays them out.
                obj.transform.localPosition = new Vector3(0, 0 , -10);
                obj.transform.localScale = new Vector3(1, 1, 1);
                obj.SendMessage("setUnit", Unit);
                obj.SendMessage("setName", 1);
				HeroSlotDic[Unit.UNIT_SEQ] = obj;
                d_idx++;
            }
        }
        HeroGrid.Reposition();
		HeroGrid.COMPLETE();
	}

    void selectHero(UnitInfo Unit) {
        if (SelectedSlotDic.ContainsKey(Unit.UNIT_SEQ)) {
            SelectedSlotDic[Unit.UNIT_SEQ].SendMessage("selectCheck", false);
            SelectedSlotDic.Remove(Unit.UNIT_SEQ);
        } else {
            // The unit must have been drawn, because its card is taken from HeroSlotDic.
            SelectedSlotDic[Unit.UNIT_SEQ] = HeroSlotDic[Unit.UNIT_SEQ];
            SelectedSlotDic[Unit.UNIT_SEQ].SendMessage("selectCheck", true);
        }
        setAPTLabel();
    }


    void setAPTLabel() {
        APtLabel.text = string.Format("{0:#,0}", MainDataManager.instance.getUserInfo().A_PT);
        int add_apt = 0;
        if (SelectedSlotDic != null) {
            foreach (KeyValuePair<long, GameObject> KVP in SelectedSlotDic) {
                // Adds gly for each selected unit to A_PT. Example: A_PT 1200 with selected units
                // worth 150 and 300 shows 1,650 in AfterLabel. The format adds group separators.
                add_apt += MainDataManager.GetBattleManager().gly(KVP.Key);
            }
        }
        AfterLabel.text = string.Format("{0:#,0}", MainDataManager.instance.getUserInfo().A_PT + add_apt);
    }


    void exchangeApt() {
        List<long> exchangeUnitSeqs = new List<long>(SelectedSlotDic.Keys);
        // An empty selection only shows a localized toast. Otherwise the sequence numbers go to C,
        // and the callback redraws whatever ret holds.
        if (exchangeUnitSeqs.Count == 0) {
            MainViewController.ToastAlert("영웅을 선택하세요.".localize());
        } else {
            MainDataManager.GetBattleManager().C(exchangeUnitSeqs, delegate (A.VLB ret) {
                drawList();
            });
        }
    }

}
