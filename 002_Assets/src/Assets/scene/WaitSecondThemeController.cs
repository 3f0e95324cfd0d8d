using UnityEngine;

public class WaitSecondThemeController : MonoBehaviour {
	public GameObject openCampLayer;
	public GameObject bossOpenLayer;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	// 기지 설치 유도 튜토리얼 끝
	public void startTutorial2(){
		// Each call sends BTN_next; neither layer field is toggled here.
		gameObject.SendMessage ("BTN_next");
	}

}
