/*
 * Turns each unit in a grid into a button that advances the tutorial. Start registers
 * nextTutoLayer, and Update looks for grid_path until it finds it. unlockGrid then sets the
 * NGUIUnlockDrag flag and gives each child a lock button and a NextTutorial message, both added to
 * the TutorialManager's destroy list. OnDisable deletes the flag again.
 */
using UnityEngine;

public class TutorialWaitUnitSelection : MonoBehaviour {

	public GameObject nextTutoLayer;
	public string grid_path = string.Empty;
	private GameObject grid = null;


	// Use this for initialization
	void Start () {
		GameObject.Find ("TutorialManager").SendMessage("setNextTutorial",nextTutoLayer);	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Once grid is set the lookup stops, so the children are set up only once.
		if (grid == null) {
			grid = GameObject.Find (grid_path);

			if( grid != null ){
				unlockGrid();
			}
		}
	}


	private void unlockGrid(){
		GameCore.PlayerPrefsUtil.SetString ( "NGUIUnlockDrag" , "Y" , false, false );

		UIGrid uiGrid = grid.GetComponent <UIGrid>();
		
		if (uiGrid != null) {
			// Only the children present at this moment get the components; any added to the grid
			// later do not.
			foreach(Transform gridChild in uiGrid.transform.C()) {
				
				NGUILockButton unitBtn = gridChild.gameObject.AddComponent<NGUILockButton>();	//임시 락 버튼
				UIButtonMessage buttonMsg =  gridChild.gameObject.AddComponent<UIButtonMessage>();	//다음 버튼
				buttonMsg.target = GameObject.Find("TutorialManager");
				buttonMsg.functionName = "NextTutorial";

				GameObject.Find ("TutorialManager").GetComponent<TutorialManager>().addDestroy(unitBtn);
				GameObject.Find ("TutorialManager").GetComponent<TutorialManager>().addDestroy(buttonMsg);
			}

		} 

	}

	void OnDisable(){
		GameCore.PlayerPrefsUtil.DeleteKey ( "NGUIUnlockDrag" , false );
	}
}
