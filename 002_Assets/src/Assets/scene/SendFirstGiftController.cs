/*
 * Start passes _next to the tool manager's C. The callback ignores its result and sends BTN_next.
 */
using UnityEngine;

public class SendFirstGiftController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		MainDataManager.GetToolManager ().C (_next);
	}

	void _next(A.VLB result ){
		gameObject.SendMessage ("BTN_next"); 
	}
}
