using UnityEngine;

using A;

public class FirstStageInBattleController : MonoBehaviour {
	
	#region MonoBehaviour Functions
	void Start() {
		BattleScript.instance.ftm(false);
		
		EFB.B(this, delegate {
			this.SendMessage("BTN_next");
			pauseScene();
		}, 2.0f);
		
	}
	#endregion
	
	#region private
	private void pauseScene() {
		EFB.B(this, delegate {
			BattleScript.instance.QB();
		}, 1f);
	}
	#endregion
}
