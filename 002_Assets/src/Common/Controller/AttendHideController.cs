/*
 * When started, hides ATTEND_NOTI_POP if an active object with that name exists.
 */
using UnityEngine;

public class AttendHideController : MonoBehaviour {
	// Use this for initialization
	void Start () {
		if(GameObject.Find("ATTEND_NOTI_POP") != null){
			GameObject.Find("ATTEND_NOTI_POP").SetActive(false);
		}
	}
}
