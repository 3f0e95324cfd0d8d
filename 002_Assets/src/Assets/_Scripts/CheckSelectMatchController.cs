/*
 * Toggles two "new" badges each time the object is enabled: the league badge follows whether the
 * league content option's open condition is met, and the arena badge follows a countdown built
 * from the user manager's gfa() seconds and gfb() start time.
 */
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
		var league = MainDataManager.instance.getPossibleContentsOption("LEAGUE", 1);
		if (league != null) {
			isNew = MainDataManager.instance.checkOpenContents(league.OPEN_TYPE, league.OPEN_VALUE);
		}
		
		leagueNewIconObject.SetActive(isNew);
	}
	
	private void checkArenaNew() {
		// The arena badge stays hidden when gfc() is false or gez() holds NEVER, and a negative
		// gfa() shows it at once without any time check.
		if (!MainDataManager.GetUserManager().gfc() || MainDataManager.GetUserManager().gez().STRING_VALUE == "NEVER") {
			arenaNewIconObject.SetActive(false);
			return;
		}
		
		if (MainDataManager.GetUserManager().gfa() < 0) {
			arenaNewIconObject.SetActive(true);
			return;
		}
		
		// Remaining time is gfa() seconds minus the time elapsed since gfb(); e.g. 3600 seconds
		// with 90 minutes elapsed gives -30 minutes, a negative component, so the badge shows.
		TimeSpan remainSpan = new TimeSpan(0, 0, 0, MainDataManager.GetUserManager().gfa(), 0) - (DateTime.Now - MainDataManager.GetUserManager().gfb());
		
		if (remainSpan.Days < 0 || remainSpan.Hours < 0 || remainSpan.Minutes < 0 || remainSpan.Seconds < 0) {
			arenaNewIconObject.SetActive(true);
			return;
		}
		
		arenaNewIconObject.SetActive(false);
	}

}
