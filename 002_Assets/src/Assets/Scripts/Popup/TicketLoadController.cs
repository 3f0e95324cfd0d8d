/*
 * On enable, requests data through the manager's C and D. Each callback activates every object in
 * slotList or slotList2. On disable, both lists are deactivated so the slots start hidden the next
 * time the panel is enabled.
 */
using UnityEngine;

using A;

public class TicketLoadController : MonoBehaviour {
	public GameObject[] slotList;
	public GameObject[] slotList2;

	void OnEnable(){
		MainDataManager.GetEquipCharManager().C((System.Action<VLB>)setResult);
		MainDataManager.GetEquipCharManager().D((System.Action<VLB>)setResult2);
	}

	void OnDisable(){
		setHide();
	}

	void Update () {
	}

	private void setResult(VLB data){
		foreach(GameObject go in this.slotList){
		   go.SetActive(true);
		}
	}

	private void setResult2(VLB data){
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
