using UnityEngine;

public class BurstEndController : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// This calls RB on start without clearing battleStart.
		BattleScript.instance.RB();		
	}
}
