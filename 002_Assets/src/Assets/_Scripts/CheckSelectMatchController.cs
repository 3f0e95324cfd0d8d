using UnityEngine;
using System;

public class CheckSelectMatchController : MonoBehaviour {

	public GameObject leagueNewIconObject;
	public GameObject arenaNewIconObject;

	void Start () {
	
	}
	
	void Update () {
		
	}
	
	void OnEnable() {
		checkLeagueNew();
		checkArenaNew();
	}
	
	private void checkLeagueNew() {
		bool isNew = false;
		var league = MainDataManager.instance.getLeague("LEAGUE");
		if (league != null) {
			isNew = MainDataManager.instance.isJoin(league);
		}
		
		leagueNewIconObject.SetActive(isNew);
	}
	
	private void checkArenaNew() {
		if (!MainDataManager.instance.isArenaEnable() || MainDataManager.instance.getArenaOpenPeriod().STRING_VALUE == "NEVER") {
			arenaNewIconObject.SetActive(false);
			return;
		}
		
		if (MainDataManager.instance.getArenaNextDate() < 0) {
			arenaNewIconObject.SetActive(true);
			return;
		}
		
		TimeSpan remainSpan = new TimeSpan(0, 0, 0, MainDataManager.instance.getArenaNextDate(), 0) - (DateTime.Now - MainDataManager.instance.lastArenaUpdate);
		
		if (remainSpan.Days < 0 || remainSpan.Hours < 0 || remainSpan.Minutes < 0 || remainSpan.Seconds < 0) {
			arenaNewIconObject.SetActive(true);
			return;
		}
		
		arenaNewIconObject.SetActive(false);
	}

}
