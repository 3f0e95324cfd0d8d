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
		MainDataManager.GetGachaData().GetUnitGachaResult( request_key, 
                                                   (A.VLB r) => {
			if(r.RESULT){
				if(r.RESULT_CODE == "UNIT"){
					MainDataManager.GetUnitData().MyUnitInfoUpdate( UnitData.UnitGetType.GACHA);
				}
				
				if(r.RESULT_CODE == "ESSENCE"){
					MainDataManager.GetPlayerData().PlayerInfoUpdate( PlayerData.UpdateType.ESSENCE);
				}
			}
			
			GameObject.Find ("TutorialManager").SendMessage("NextTutorial");
			

		}
		);
	}
}
