using UnityEngine;

using A;

public class RuneDescBattleController : MonoBehaviour {

	#region MonoBehaviour Functions
	void Start() {
		BattleScript.instance.ftm(false);
		EFB.B(this, delegate {
			this.SendMessage("BTN_next");
			BattleScript.instance.QB();
		}, 2f);
	}
	#endregion
}
