/*
 * Calls ftm(false) at once. Two seconds later it sends BTN_next, then calls BattleScript.QB one
 * second after that.
 */
using UnityEngine;

using A;
using Util;

public class FirstStageInBattleController : MonoBehaviour {
	
	#region MonoBehaviour Functions
	void Start() {
		BattleScript.instance.ftm(false);
		
		GameExtensions.InvokeDelayed(this, delegate {
			this.SendMessage("BTN_next");
			pauseScene();
		}, 2.0f);
		
	}
	#endregion
	
	#region private
	private void pauseScene() {
		GameExtensions.InvokeDelayed(this, delegate {
			BattleScript.instance.QB();
		}, 1f);
	}
	#endregion
}
