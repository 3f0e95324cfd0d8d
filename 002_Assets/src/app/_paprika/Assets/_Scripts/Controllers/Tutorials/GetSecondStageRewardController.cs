/*
 * Calls ftm(false), then checks each frame until the victory result's button row is active. It
 * then sends BTN_next once.
 */
using UnityEngine;

using A;

public class GetSecondStageRewardController : MonoBehaviour {
	
	private bool check;
	
	#region MonoBehaviour Functions
	void Start() {
		BattleScript.instance.ftm(false);
		check = true;
	}
	
	void Update() {
		if (check) {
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
