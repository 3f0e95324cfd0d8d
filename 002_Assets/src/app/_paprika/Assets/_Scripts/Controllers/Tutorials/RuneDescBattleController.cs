/*
 * Calls ftm(false), then after 2 s sends BTN_next and calls QB().
 */
using UnityEngine;

using A;
using Util;

public class RuneDescBattleController : MonoBehaviour {

	#region MonoBehaviour Functions
	void Start() {
		BattleScript.instance.ftm(false);
		GameExtensions.InvokeDelayed(this, delegate {
			this.SendMessage("BTN_next");
			BattleScript.instance.QB();
		}, 2f);
	}
	#endregion
}
