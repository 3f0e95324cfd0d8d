/*
 * Enters the arena and, while the current league is playing, checks once per frame until
 * 03_Plunder with a PlunderTabController exists. It then calls setTab5 and hides this popup. The
 * loop has no frame limit.
 */
using UnityEngine;
using System.Collections;

public class NoticeLogController : MonoBehaviour {

	void Start () {
	
	}

	public void goDefenseLogList(){

		GameObject.Find ("00_Common").GetComponent<MainViewController> ().enterArena ();

		bool isPlaying = MainDataManager.instance.IsLeaguePlaying(LeagueRuleManager.GetCurrentLeagueType());
		if (isPlaying) {
			StartCoroutine(tab());
		}
	}

	private IEnumerator tab(){
		while(true){
			GameObject plunderObj = GameObject.Find("03_Plunder");
			if(plunderObj!=null && plunderObj.GetComponent<PlunderTabController>()!=null){
				plunderObj.GetComponent<PlunderTabController>().setTab5();
				this.gameObject.SetActive(false);
				yield break;
			}
			yield return null;
		}
	}
}
