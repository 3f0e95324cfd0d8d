/*
 * Handles the Escape key by asking the common MenuController to go back. When that returns false,
 * it quits the application.
 */
using UnityEngine;

public class BackController : MonoBehaviour {
	public GameObject backLayer;
	public BackController() {
	}
	
	void Start(){
	}

	
	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape) == true)
		{
			this.setBack();
		}
	}

	public void setBack(){
		MenuController comCamera = GameObject.Find("00_Common").GetComponent<MenuController>();
		bool ret = comCamera.setBack();
		if (ret == false) {
			GameLog.Print("종료");
			MainDataManager.QuitApplication();
		}
		
	}
}
