/*
 * Start calls ftm(false) on the battle instance; 2 s later it sends BTN_next and calls QB.
 * pauseScene calls QB again 1 s after it is invoked.
 */
using UnityEngine;
using Util;

public class SecondStageInBattleController : MonoBehaviour {
	public BattleScript battleScript;
	// Use this for initialization
	void Start () {
		BattleScript.instance.ftm (false);
		battleScript = BattleScript.instance;

		GameExtensions.InvokeDelayed (this , ()=> {
			gameObject.SendMessage ("BTN_next"); 
			battleScript.QB ();
		}, 2f);
	}

	void pauseScene(){
		GameExtensions.InvokeDelayed (this , ()=> {
			battleScript.QB ();
		}, 1f);
	}
}
