using UnityEngine;

public class BattleResumeController : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// battleStart is cleared before RB, as in the pause step.
		BattleScript.instance.battleStart = false;
		BattleScript.instance.RB();
	}
}
