/*
 * When started, clears battleStart, calls QB and sends BTN_next to this object.
 */
using UnityEngine;

public class BattlePauseController : MonoBehaviour {
	// Use this for initialization
	void Start () {
		BattleScript.instance.battleStart = false;
		BattleScript.instance.QB();
		gameObject.SendMessage("BTN_next");
	}
}
