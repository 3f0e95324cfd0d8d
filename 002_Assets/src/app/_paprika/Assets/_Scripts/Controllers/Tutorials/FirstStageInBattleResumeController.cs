/*
 * Calls ftm(false) and RB(), then checks every frame until the victory result's button row is
 * active. It then sends BTN_next exactly once.
 */
using UnityEngine;

using A;

public class FirstStageInBattleResumeController : MonoBehaviour {
	
	#region private field
	private bool check;
	#endregion
	
	#region MonoBehaviour Functions
	void Start() {
		BattleScript.instance.ftm(false);
		BattleScript.instance.RB();
		check = true;
	}
	
	void Update() {
		if (check) {
			// Unity adds "(Clone)" to the name of instantiated objects, so this matches a spawned
			// result screen.
			GameObject result = GameObject.Find("New_Result_Victory(Clone)");
			
			if (result != null) {
				if (RR.B("New_Result_Victory(Clone)/02_Summon_Card/01_Buttons").activeSelf) {
					check = false;
					this.SendMessage("BTN_next");
				}
			}
		}
	}
	#endregion
}
