using UnityEngine;

/*
 * 만약 start_fadein 이 true를 체크한다면 튜크리얼 배틀BGM으로 바꾸고 실행한다
 */
public class TutorialBgmController : MonoBehaviour {
	public bool start_fadein;
	public bool start_fadeout;
	public bool is_tutorial_bgm;
	
	// Use this for initialization
	void Start () {
		// Both flags are checked separately, so with both set the fade-in runs first and the
		// fade-out follows.
		if(start_fadein){
			setMuteFalse();
		}
		if(start_fadeout){
			setMuteTrue();
		}
	}
	
	private void setMuteTrue(){
		WorldBgmConfig.G ();
	}
	
	private void setMuteFalse(){
		WorldBgmConfig.B ( is_tutorial_bgm );
		WorldBgmConfig.H ();
	}
}
