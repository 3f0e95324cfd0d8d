/*
 * Start calls ftm(false) and RB, subscribes runeCheck to team.ajt.Changed, and calls gak through
 * fullBurst 1 s later. When team.ajt.C() returns true, it sends BTN_next and calls QB 1 s later.
 */
using UnityEngine;
using Util;

public partial class WaitFullRuneController : MonoBehaviour {
	BattleScript battleScript;

	// Use this for initialization
	void Start () {
		BattleScript.instance.ftm (false);
		battleScript = BattleScript.instance;
		battleScript.RB ();
		team = battleScript.ftc ();
		team.ajt.Changed += runeCheck;
		
		GameExtensions.InvokeDelayed (MainDataManager.instance, fullBurst, 1f);
	}

	void runeCheck(){
		bool check = team.ajt.C ();
		// Check condition
		
		if(check){
			GameExtensions.InvokeDelayed (this, ()=> {
				gameObject.SendMessage ("BTN_next");
				pauseScene();
			}, 1f);
			// Unsubscribing right away keeps later Changed events from queueing a second BTN_next.
			team.ajt.Changed -= runeCheck;
		}
	}
	
	void fullBurst(){
		GameLog.Print("============= fullBurst");
		battleScript.ftc ().gak ();
	}
	
	// 게임 진행을 멈춤
	void pauseScene(){
		battleScript.QB ();
	}
}
