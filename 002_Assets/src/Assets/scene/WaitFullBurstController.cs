/*
 * Start calls ftm(false) and RB, subscribes burstCheck to the team's OnBurstChanged, and calls gak
 * through fullBurst 1 s later. Once the amount reaches team.ajg.ahy.B, it sends BTN_next and calls
 * QB 1 s later.
 */
using UnityEngine;
using Util;

public partial class WaitFullBurstController : MonoBehaviour {
	BattleScript battleScript;

	// Use this for initialization
	void Start () {
		BattleScript.instance.ftm (false);
		battleScript = BattleScript.instance;
		battleScript.RB ();
		team = battleScript.ftc ();
		team.OnBurstChanged += burstCheck;
		
		GameExtensions.InvokeDelayed (MainDataManager.instance, fullBurst, 1f);
	}

	void burstCheck(int amount){
		bool check = amount >= team.ajg.ahy.B;
		// Check condition
		if(check){
			GameExtensions.InvokeDelayed (this, ()=> {
				gameObject.SendMessage ("BTN_next");
				pauseScene();
			}, 1f);
			// Unsubscribing right away keeps later burst changes from queueing a second BTN_next.
			team.OnBurstChanged -= burstCheck;
		}
	}

	void fullBurst(){
		GameLog.Print("FULL");
		battleScript.ftc ().gak ();
	}

	// 게임 진행을 멈춤
	void pauseScene(){
		battleScript.QB ();
	}
}
