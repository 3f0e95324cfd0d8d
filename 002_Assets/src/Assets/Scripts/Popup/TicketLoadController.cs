using UnityEngine;

using A;

public class TicketLoadController : MonoBehaviour {
	public GameObject[] slotList;
	public GameObject[] slotList2;

	void OnEnable(){
		MainDataManager.instance.getTicketInfo(setResult);
		MainDataManager.instance.getExternalTicketInfo(setResult2);
	}

	void OnDisable(){
		setHide();
	}

	void Update () {
	}

	private void setResult(VLOData data){
		foreach(GameObject go in this.slotList){
		   go.SetActive(true);
		}
	}

	private void setResult2(VLOData data){
		foreach(GameObject go in this.slotList2){
			go.SetActive(true);
		}
	}

	private void setHide(){
		foreach(GameObject go in this.slotList){
			go.SetActive(false);
		}
		foreach(GameObject go in this.slotList2){
			go.SetActive(false);
		}
	}
}
