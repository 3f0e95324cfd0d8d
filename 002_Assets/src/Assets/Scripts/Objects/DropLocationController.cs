/*
 * Builds a scrollable list of the places where the thing keyed by type and idx can be obtained.
 * setData stores the key. Inside the quest manager's callback, it records which daily themes
 * appear in the clear list, runs each search method to append A.TMB entries to drop_list, and then
 * draws them. The search order fixes the display order: stage rewards, boss rewards, league,
 * infinite dungeon, achievement, the two markets, then the store. drawGrid makes an instance of
 * LocationPrefab under LocationGrid for each entry and hands the entry to that instance's
 * DropInfoController.
 */
using UnityEngine;
using System.Collections.Generic;
using GameCore;

public class DropLocationController : MonoBehaviour {
	public UIGrid LocationGrid;
	public GameObject LocationPrefab;
	public GameObject EmptyLayer;
	public GameObject StageInfoParent;
	public float LocationScale = 1f;
	public int StageInfoZindex = -50000;
	/// <summary>
	/// Key set by setData and copied into every entry; a type of HERO also gates the
	/// infinite-dungeon and achievement searches.
	/// </summary>
	private string type = string.Empty;
	private List<A.TMB> drop_list;
	private int idx;
	/// <summary>
	/// Theme numbers seen in the clear list; only the keys matter, and they decide ENTERABLE for
	/// daily-dungeon stage entries.
	/// </summary>
	private Dictionary<int, bool> dailyThemeDic;
	/// <summary>
	/// Running suffix for row names; clearGrid resets it, so names restart at ITEM_0 on every
	/// redraw.
	/// </summary>
	private int drop_idx;
	public void setData(string type, int idx) {
		this.type = type;
		this.idx = idx;
		// Each call starts from an empty list before the callback fills it.
		drop_list = new List<A.TMB> ();
		// All searches and the draw run inside this callback, because searchStageReward reads
		// dailyThemeDic, which is filled only here.
		MainDataManager.GetQuestManager().B((List<A.StageClearInfo> dailyList) => {
			dailyThemeDic = new Dictionary<int, bool> ();
			foreach(A.StageClearInfo daily in dailyList) {
				dailyThemeDic[daily.THEME] = true;
			}
			searchStageReward();
			searchBossReward();
			searchLeagueReward();
			searchInfiniteReward();
			searchAchievement();
			searchMarketProduct("BADGE");
			searchMarketProduct("MARKET");
			searchStore();
			drawGrid();
		});
	}
	private void clearGrid() {
		drop_idx = 0;
		ZH.NGUITools.DestroyChildren (LocationGrid);
	}
	private void drawGrid() {
		clearGrid ();
		// With no entries, the empty layer is shown and the grid stays cleared.
		if (drop_list.Count == 0) {
			if(EmptyLayer != null) {
				EmptyLayer.SetActive(true);
			}
			return;
		}

		int i = 0;
		foreach (A.TMB Drop in drop_list) {
			// At most 100 rows are created (i from 0 to 99); at the 101st entry a log line is
			// written and the rest are dropped.
			if(i < 100) {
				if(EmptyLayer != null) {
					EmptyLayer.SetActive(false);
				}
				GameObject Location = (GameObject)Instantiate(LocationPrefab);
				Location.transform.parent = LocationGrid.transform;
				Location.transform.localScale = new Vector3(1f * this.LocationScale, 1f * this.LocationScale, 1f);
				// Rows stack downward one cell height apart: with cellHeight 80, row i = 3 sits at
				// y = -240.
				Location.transform.localPosition = new Vector3(0, i * LocationGrid.cellHeight * -1, -10);
				Location.name = "ITEM_" + drop_idx++;
				
				Location.GetComponent<DropInfoController>().setDropInfo(Drop, this.getStageInfoParent(), this.StageInfoZindex);
			} else {
				if(EmptyLayer != null) {
					EmptyLayer.SetActive(false);
				}
				GameLog.Print("보상을 너무 많은 곳에서 주고 있음 정리해야함");
				break;
			}
			
			i++;
		}
		// The grid lays out the new children first, then the parent draggable panel, if there is
		// one, is scrolled back to its start.
		LocationGrid.Reposition();
		UIDraggablePanel Panel = LocationGrid.transform.parent.GetComponent<UIDraggablePanel>();
		if (Panel != null) {
			Panel.ResetPosition();
		}
	}
	private void searchStageReward() {
		List<CT.DropInfo> list = MainDataManager.GetMapDropData (type, idx);
		Dictionary<int, bool> dic = new Dictionary<int, bool> ();
		foreach (CT.DropInfo DROP in list) {
			// Drops with grade 5 are skipped before any stage lookup.
			if(DROP.GRADE == 5) {
				continue;
			}

			A.StageInfo STAGE = MainDataManager.GetQuestManager().git(DROP.STAGE_SEQ);
			
			A.TMB location = new A.TMB ();
			location.TYPE = type;
			location.IDX = idx;
			// Daily-dungeon stages get their own drop type and an ENTERABLE flag that is true only
			// when the stage's theme was in the clear list.
			if(STAGE.GetTheme().THEME_TYPE == "DAILY_DUNGEON") {
				location.DROP_TYPE = "DAILY_STAGE_REWARD";
				location.DROP_TYPE_NAME = "스테이지 보상";
				location.THUMBNAIL = STAGE.ThemeSpriteName;
				location.DROP1_NAME = STAGE.ThemeTitle;
				location.DROP2_NAME = STAGE.STAGE_NAME;
				location.DROP_IDX = STAGE.STAGE_SEQ;
				location.DROP_PARENT_IDX = STAGE.THEME;
				location.ENTERABLE = dailyThemeDic.ContainsKey(STAGE.THEME);
			}
			else {
				location.DROP_TYPE = "STAGE_REWARD";
				location.DROP_TYPE_NAME = "스테이지 보상";
				location.THUMBNAIL = STAGE.ThemeSpriteName;
				location.DROP1_NAME = STAGE.ThemeTitle;
				location.DROP2_NAME = STAGE.STAGE_NAME;
				location.DROP_IDX = STAGE.STAGE_SEQ;
				location.DROP_PARENT_IDX = STAGE.THEME;
			}
			// 중복 이슈가 있음
			if(!dic.ContainsKey(STAGE.STAGE_SEQ)) {
				drop_list.Add(location);
				dic[STAGE.STAGE_SEQ] = true;
			}
		}
	}
	private void searchBossReward() {
		List<CT.StageBossDrop> DROP_LIST = MainDataManager.GetStageBossDropData (type, idx);
		Dictionary<int, bool> dic = new Dictionary<int, bool> ();
		foreach (CT.StageBossDrop DROP in DROP_LIST) {
			
			A.StageInfo STAGE = MainDataManager.GetQuestManager().git(DROP.STAGE);
			
			A.TMB location = new A.TMB ();
			location.TYPE = type;
			location.IDX = idx;
			location.DROP_TYPE = "BOSS_REWARD";
			location.DROP_TYPE_NAME = "보스 보상";
			location.THUMBNAIL = STAGE.ThemeSpriteName;
			location.DROP1_NAME = STAGE.ThemeTitle;
			location.DROP2_NAME = STAGE.STAGE_NAME;
			location.DROP_IDX = STAGE.STAGE_SEQ;
			
			// Same per-stage dedupe as searchStageReward; DROP_PARENT_IDX is left unset here.
			if(!dic.ContainsKey(STAGE.STAGE_SEQ)) {
				drop_list.Add (location);
				dic[STAGE.STAGE_SEQ] = true;
			}
		}
	}
	private void searchStore() {
		A.StoreFlags info = MainDataManager.GetStoreInfo(type, idx);
		string sub_type = string.Empty;
		// Flags are checked in a fixed priority and the first one equal to "Y" wins, so this adds
		// at most one store entry, and none if no flag matches.
		if(info.STORE_HERO == "Y") {
			sub_type = "STORE_HERO";
			setGachaLocation(sub_type);
			return;
		}
		if(info.STORE_HERO_ITEM == "Y") {
			sub_type = "STORE_HERO_ITEM";
			setGachaLocation(sub_type);
			return;
		}
		if(info.STORE_HIGH == "Y") {
			sub_type = "STORE_HIGH";
			setGachaLocation(sub_type);
			return;
		}
		if(info.STORE_HIGH_ITEM == "Y") {
			sub_type = "STORE_HIGH_ITEM";
			setGachaLocation(sub_type);
			return;
		}
		if(info.STORE_FRIEND == "Y") {
			sub_type = "STORE_FRIEND";
			setGachaLocation(sub_type);
			return;
		}
		if(info.STORE_FRIEND_ITEM == "Y") {
			sub_type = "STORE_FRIEND_ITEM";
			setGachaLocation(sub_type);
			return;
		}
		if(info.STORE_FRIEND_JOB == "Y") {
			sub_type = "STORE_FRIEND_JOB";
			setGachaLocation(sub_type);
			return;
		}
		if(info.STORE_GEM_JOB == "Y") {
			sub_type = "STORE_GEM_JOB";
			setGachaLocation(sub_type);
			return;
		}
	}
	private void setGachaLocation (string store_key) {
		if ( store_key == string.Empty ) {
			return;
		}

		A.TMB location = new A.TMB ();
		location.TYPE = type;
		location.IDX = idx;
		location.DROP_TYPE = "STORE_SUMMON";
		location.DROP_TYPE_NAME = string.Empty;
		location.THUMBNAIL = "icon_gacha2";
		location.DROP1_NAME = Localizer.Translate("뽑기");
		A.SummonProductInfo store = MainDataManager.GetEquipCharManager().gne(store_key);
		// When no summon product exists for the key, the half-built entry is discarded.
		if(store == null) {
			return;
		}
		location.DROP2_NAME = store.PRODUCT_NAME;
		location.DROP_IDX = 0;
		
		drop_list.Add (location);
	}

	private void searchInfiniteReward() {
		if (type != "HERO") {
			return;
		}
		
		A.KNB info = MainDataManager.GetStageManager().ghw(idx);
		if(info.DROP_INFINITE == "Y") {
			// DROP_IDX takes the sequence of the stage looked up with the fixed number 20000.
			A.StageInfo stage = MainDataManager.GetQuestManager().git(20000);
			A.TMB location = new A.TMB ();
			location.TYPE = type;
			location.IDX = idx;
			location.DROP_TYPE = "INFINITE";
			location.DROP_TYPE_NAME = string.Empty;
			location.THUMBNAIL = "GuildEmblem_04";
			location.DROP1_NAME = Localizer.Translate("무한던전");
			location.DROP2_NAME = Localizer.Translate("무한던전 보상 뽑기권");
			location.DROP_IDX = stage.STAGE_SEQ;
			
			drop_list.Add (location);
		}
	}

	private void searchLeagueReward() {
		// 리그 보상뽑기권이 있는 경우
		if (MainDataManager.HasLeagueReward (type, idx)) {
			A.TMB location = new A.TMB ();
			location.TYPE = type;
			location.IDX = idx;
			location.DROP_TYPE = "LEAGUE_REWARD";
			location.DROP_TYPE_NAME = string.Empty;
			location.THUMBNAIL = "Arena";
			location.DROP1_NAME = Localizer.Translate("아레나");
			location.DROP2_NAME = Localizer.Translate("아레나 보상");
			location.DROP_IDX = 0;
			drop_list.Add (location);
		}
	}
	private void searchAchievement() {
		if (type != "HERO") {
			return;
		}
		
		A.KNB info = MainDataManager.GetStageManager().ghw(idx);
		if(info.DROP_ACHIEVEMENT == "Y") {
			A.TMB location = new A.TMB ();
			location.TYPE = type;
			location.IDX = idx;
			location.DROP_TYPE = "ACHIEVEMENT";
			location.DROP_TYPE_NAME = string.Empty;
			location.THUMBNAIL = "Icon_Archieve";
			location.DROP1_NAME = Localizer.Translate("업적");
			location.DROP2_NAME = Localizer.Translate("업적 보상 뽑기권");
			location.DROP_IDX = 0;
			
			drop_list.Add (location);
		}
	}
	private void searchMarketProduct(string market_type) {
		// Called once for BADGE and once for MARKET; comparing with BADGE_MARKET picks the
		// thumbnail and title, and the item key is repeated in DROP_ITEM_TYPE and DROP_ITEM_IDX.
		if (MainDataManager.GetEquipCharManager().B(market_type, type, idx)) {
			A.TMB location = new A.TMB ();
			location.TYPE = type;
			location.IDX = idx;
			location.DROP_TYPE = market_type;
			location.DROP_TYPE_NAME = string.Empty;
			location.THUMBNAIL = market_type == A.MarketInfo.BADGE_MARKET ? "Icon_Shop2" : "Icon_Shop";
			location.DROP1_NAME = market_type == A.MarketInfo.BADGE_MARKET ? Localizer.Translate("보스상점") : Localizer.Translate("상점");
			location.DROP2_NAME = string.Empty;
			location.DROP_IDX = 0;
			location.DROP_PARENT_IDX = 0;
			location.DROP_ITEM_TYPE = type;
			location.DROP_ITEM_IDX = idx;
			
			drop_list.Add (location);
		}
	}

	/// <summary>
	/// Returns StageInfoParent when it is assigned, else the object three levels up, which requires
	/// that many ancestors.
	/// </summary>
	public GameObject getStageInfoParent() {
		if (this.StageInfoParent != null) {
			return this.StageInfoParent;
		} else {
			return this.gameObject.transform.parent.parent.parent.gameObject;
		}
	}
}
