/*
 * Sends one tutorial request keyed by request_key on the first Update. When the reply comes in, it
 * advances the TutorialManager whatever the result. A successful reply with code UNIT or ESSENCE
 * first triggers the matching call on the battle manager or the equip manager.
 */
using UnityEngine;

public class TutorialSendUnitController : MonoBehaviour {

	public GameObject nextTutoLayer;
	public string request_key = string.Empty;

	private bool flag = false;

	// Use this for initialization
	void Start () {
		GameObject.Find ("TutorialManager").SendMessage("setNextTutorial",nextTutoLayer);
	}
	
	// Update is called once per frame
	void Update () {

		if(!flag){
			flag = true;
			sendRequest();
		}

	}

	private void sendRequest(){
		MainDataManager.GetToolManager().D( request_key, 
                                                   (A.VLB r) => {
			if(r.RESULT){
				if(r.RESULT_CODE == "UNIT"){
					MainDataManager.GetBattleManager().B( A.TBB.GZ.B);
				}
				
				if(r.RESULT_CODE == "ESSENCE"){
					MainDataManager.GetEquipCharManager().B( A.MEB.VBB.D);
				}
			}
			
			GameObject.Find ("TutorialManager").SendMessage("NextTutorial");
			

		}
		);
	}
}
