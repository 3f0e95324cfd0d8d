/*
 * Backs a sound toggle button. ToggleSound plays the button sound, calls A.SO.C, refreshes the
 * ON/OFF label from A.SO.gbf and asks GameConfig to reapply the background music. The label is
 * also refreshed on every enable.
 */
using UnityEngine;

public class TutorialSoundController : MonoBehaviour {

	public UILabel soundStatusLabel;

	// Use this for initialization
	void Start () {
	
	}


	void OnEnable(){
		setLabel ();
	}

	private void setLabel() {
		if( soundStatusLabel != null) {
			soundStatusLabel.text = A.SO.gbf ()?"♬ ON":"♬ OFF";
		}
	}

	public void ToggleSound() {
		SoundMgr.PlayBtnSound();
		A.SO.C();
		setLabel ();
		
		GameConfig gameConfig = GameObject.Find("World").GetComponent<GameConfig>();
		
		if(gameConfig != null){
			gameConfig.setBgm ();
		}
	}
}
