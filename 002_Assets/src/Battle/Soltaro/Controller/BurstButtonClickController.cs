/*
 * When started, clears battleStart, turns on one slot layer per gmd entry, subscribes burstCheck
 * to the team's OnBurstChanged and calls QB. The first amount below team.ajg.ahy.B hides the guide
 * and unsubscribes. It then sends BTN_next after 4 seconds.
 */
using UnityEngine;
using Util;

public partial class BurstButtonClickController : MonoBehaviour {
	public GameObject guideLayer;
	public GameObject[] slotLayers;
	public UIGrid grid;

	private BattleScript battleScript;

	// Use this for initialization
	void Start () {
		BattleScript.instance.battleStart = false;
		
		var li = MainDataManager.GetBattleManager().gmd();

		for (int i = 0; i < li.Count; ++i) {
			slotLayers[i].SetActive(true);				
		}

		grid.Reposition();
		
		battleScript = BattleScript.instance;
		team = battleScript.ftc();
		team.OnBurstChanged += burstCheck;

		battleScript.QB();
	}

	void burstCheck(int amount) {
		bool f = amount < team.ajg.ahy.B;

		if (f) {
			guideLayer.SetActive(false);			
			team.OnBurstChanged -= burstCheck;
			GameExtensions.InvokeDelayed(this, delegate() {
				gameObject.SendMessage("BTN_next");
			}, 4.0f);
		}		
	}

	void buh() {
		gameObject.SendMessage("BTN_next");		
	}	
}
