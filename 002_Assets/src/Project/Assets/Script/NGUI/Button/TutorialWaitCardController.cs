/*
 * Waits for an object to appear before it advances the tutorial. Every frame it also adds an
 * NGUILockButton to each Add_btn_path object that lacks one. By default the object waited for is
 * the victory result window; with checkOnOff it must also be active. next makes sure the advance
 * happens only once.
 */
using UnityEngine;
using A;

public class TutorialWaitCardController : MonoBehaviour {

	public GameObject nextTutoLayer;

	public string[] Add_btn_path;

	public string wait_btn_path = "New_Result_Victory(Clone)";

	private bool next = false;
	public bool checkOnOff = false;

	// Use this for initialization
	void Start () {
		GameObject.Find ("TutorialManager").SendMessage("setNextTutorial",nextTutoLayer);
	}
	
	// Update is called once per frame
	void Update () {

		foreach( string btn_path in Add_btn_path ){
		
			GameObject btn = RR.B(btn_path);
			
			if(btn!= null){	
				if(btn.GetComponent<NGUILockButton>() == null){
					NGUILockButton lb = btn.AddComponent<NGUILockButton>();
				}
			}	

		}

		if (!next) {

			if (GameObject.Find (wait_btn_path) != null) {

				// 스위치 로직
				if( checkOnOff ) {
					if( !GameObject.Find (wait_btn_path).activeInHierarchy ) {
						return;
					}
				}

				next = true;
				GameObject.Find ("TutorialManager").SendMessage("NextTutorial");
			}

		}
	}


}
