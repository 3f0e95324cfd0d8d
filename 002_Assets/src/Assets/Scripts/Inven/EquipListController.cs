/*
 * Sets the two dropdowns to fixed selections and repositions the list slots 0.5 s after each
 * re-enable; the first enable runs before Start and is skipped.
 */
using UnityEngine;

public class EquipListController : MonoBehaviour {
	public UIPopupList list1;
	public UIPopupList list2;
	public ItemListController itemListController;
	private bool started;
	public GameObject emptyLayer;
	public GameObject listLayer;
	// Use this for initialization
	void Start () {
		started = true;
	}

	void OnEnable(){
		if(started){
			Invoke("InitTeam", 0.5f);
		}
		checkLayer();
	}

	void InitTeam(){
		list1.selection = "전체";
		list2.selection = "등급 높은 순";
		itemListController.repositionSlot();
	}

	void checkLayer ()
	{
		emptyLayer.SetActive(false);
		listLayer.SetActive(true);
	}
}
