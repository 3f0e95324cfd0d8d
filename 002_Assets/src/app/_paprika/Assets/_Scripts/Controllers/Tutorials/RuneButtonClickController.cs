/*
 * Shows a rune guide and waits for either of two signals. One is the Changed event on team.ajt
 * when ajt.C() turns false. The other is an Update poll finding KYB.C(gameInfo.D) above zero. Both
 * paths hide the guide, unsubscribe, and send BTN_next after 3 s.
 */
using UnityEngine;

using A;
using Util;
public partial class RuneButtonClickController : MonoBehaviour {
	
	public GameObject guideLayer;
	
	private BattleScript battleScript;
	private bool rc = true;
	
	#region MonoBehaviour Functions
	void Start() {
		BattleScript.instance.ftm(false);
		battleScript = BattleScript.instance;
		team = battleScript.ftc();
		team.ajt.Changed += runeCheck; 
		battleScript.QB();
	}
	#endregion
	
	#region private
	private void runeCheck() {
		if (!team.ajt.C()) {
			guideLayer.SetActive(false);
			team.ajt.Changed -= runeCheck;
			GameExtensions.InvokeDelayed(this, delegate {
				this.SendMessage("BTN_next");
			}, 3f);
		}
	}
	
	private void nnnext() {
		guideLayer.SetActive(false);
		// Removing a handler that is not attached does nothing, so this is harmless if runeCheck
		// already removed it.
		team.ajt.Changed -= runeCheck;
		GameExtensions.InvokeDelayed(this, delegate {
			this.SendMessage("BTN_next");
		}, 3f);
	}
	
	void Update() {
		if (rc) {
			FK gameInfo = BattleScript.instance.Q();
			if(KYB.C(gameInfo.D) > 0) {
				rc = false;
				nnnext();
			}
		}
	}
	#endregion
}
