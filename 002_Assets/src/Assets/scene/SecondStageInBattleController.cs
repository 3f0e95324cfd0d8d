using UnityEngine;

public class SecondStageInBattleController : MonoBehaviour {
	public BattleScript battleScript;
	// Use this for initialization
	void Start () {
		BattleScript.instance.ftm (false);
		battleScript = BattleScript.instance;

		EFB.B (this , ()=> {
			gameObject.SendMessage ("BTN_next"); 
			battleScript.QB ();
		}, 2f);
	}

	void pauseScene(){
		EFB.B (this , ()=> {
			battleScript.QB ();
		}, 1f);
	}
}
