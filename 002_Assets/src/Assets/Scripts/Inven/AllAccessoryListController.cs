/*
 * Builds a catalog of every accessory as children of this object. Start fetches all accessory
 * records and sorts them by the string form of their grade. A coroutine then lays out one header
 * and rows of up to six entries, and maps each accessory index to its entry. When layout is done,
 * loadMyAcc marks the accessories the player owns, flags those in the new-check list, and counts
 * each owned one on the header. Re-enabling the object after that first marking repeats the
 * marking 0.3 s later, and ddd keeps unloading unused resources every 3 s.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AllAccessoryListController : MonoBehaviour {
	public GameObject RowPrefab;
	public GameObject CategoryPrefab;
	List<A.BMB> accList;

	List<RowItem> rowList;

	public AccDetailInfoController accInfoController;

	Dictionary<int, ItemBookInfoController> accBookDic;

	ItemBookCategoryController categoryController;

	bool firstLoad = true;

	void OnEnable () {
		if(!firstLoad){
			// firstLoad turns false only at the end of loadAllMyAcc, so the first enable skips
			// this because the Start coroutine already calls loadMyAcc.
			Invoke("loadMyAcc", 0.3f);
		}

	}
	void Start () {
		rowList = new List<RowItem>();
		drawAllItems();
	}
	
	void drawAllItems () {
		accList = MainDataManager.instance.getAllAccData();
		accBookDic = new Dictionary<int, ItemBookInfoController>();
		// Grades compare as strings, so if GRADE is numeric, "10" sorts before "2".
		accList.Sort((acc1, acc2) => {
			
			string grade1 = acc1.GRADE.ToString();
			string grade2 = acc2.GRADE.ToString();
			return grade1.CompareTo(grade2);
		});

		Coroutine coroutine_;
		coroutine_ = StartCoroutine(lateDraw(accList));
		ddd();
	}
	void ddd(){
		AsyncOperation async = Resources.UnloadUnusedAssets();
		// Reschedules itself, so the unload repeats every 3 s until the invoke is cancelled.
		Invoke ("ddd", 3f);
	}

	void clearUnits ()
	{
	}
	IEnumerator lateDraw(List<A.BMB> accList){

		GameObject parent = null;
		RowItem rfparentRow = null;
		int y = 0;
		int categoryY=0;
		int j=0;
		int i=0;
		int count=0;
		yield return 0;


		GameObject cateObject = (GameObject)Instantiate(CategoryPrefab);
		cateObject.name = "CATEGORY_"+categoryY;
		cateObject.transform.parent = this.gameObject.transform;
		// The header sits at y = -20 and the first row at -120; each later row is 80 lower.
		categoryY -= 20;
		cateObject.transform.localPosition = new Vector3(0, categoryY, 0);
		cateObject.transform.localScale = new Vector3(1, 1, 1);
		categoryController = cateObject.GetComponent<ItemBookCategoryController>();
		// count is still 0 here; the real total is set after the loop.
		categoryController.setAllCount(count);
		categoryController.setCategoryName("장신구");
		categoryY -= 100;

		
		parent = null;
		for(i=0; i<accList.Count; i++) {
			A.BMB tmp = accList[i];
			
			if(parent == null) {
				parent = (GameObject)Instantiate(RowPrefab);
				parent.transform.parent = this.gameObject.transform;
				parent.transform.localPosition = new Vector3(0, categoryY, 0);
				parent.transform.localScale = new Vector3(1, 1, 1);
				categoryY -= 80;
				rfparentRow = parent.GetComponent<RowItem>();
				rowList.Add(rfparentRow);
			}
			
			ItemBookInfoController itemBind = rfparentRow.AddAccessoryItem(tmp, i, accInfoController);
			accBookDic[tmp.ACCESSORY_IDX] = itemBind;
			// The first accessory in sorted order is shown in the detail panel.
			if(i==0) {
				accInfoController.setAccessoryInfo (tmp);
			}
			
			// j is never reset, so a new row opens after every sixth entry: entries 0–5 share the
			// first row and entry 6 starts the second.
			if((j+1)%6==0) {
				parent = null;
			}
			count++;
			j++;
			
		}
		if(categoryController!=null){
			categoryController.setAllCount(count);
			count = 0;
		}
		DragController dragController;
		dragController = this.gameObject.GetComponent<DragController>();
		if(dragController!=null){
			// For example, 7 accessories make two rows, leaving categoryY = -120 - 160 = -280, so
			// top = 280 - 240 = 40.
			dragController.top = categoryY*-1-240;
		}
		yield return 0;
		
		setPosY(175);
		loadMyAcc();
	}
	
	public void setPosY (float y)
	{
	}


	public void loadMyAcc(){
		// The coroutine is hosted by MainDataManager, so deactivating this object does not stop
		// it.
		MainDataManager.instance.StartCoroutine(loadAllMyAcc());
	}


	IEnumerator loadAllMyAcc(){
		// The owned count is cleared before recounting, so repeated loads do not add to the old
		// total.
		categoryController.setZero();
		Dictionary<int, string> lists = MainDataManager.instance.getMyAllNewAccList();
		foreach(KeyValuePair<int, string> keyValue in lists)
		{
			checkAcc(keyValue);
		}
		yield return 0;
		firstLoad = false;
	}
	public void checkAcc(KeyValuePair<int, string> keyValue){
		int idx = keyValue.Key;
		Dictionary<int, string> lists = MainDataManager.instance.getMyAllNewCheckAcc();
		// Owned accessories that are not in the catalog are skipped and not counted.
		if(accBookDic.ContainsKey(idx)){
			accBookDic[idx].setMine();
			if(lists.ContainsKey(idx)){
				accBookDic[idx].setNew(true);
				lists.Remove(idx);
			}else{
				accBookDic[idx].setNew(false);
			}
			categoryController.addMine();
		}
	}

	public void _loadMyItem (List<int> myItemList)
	{
		foreach(int id in myItemList) {
			// The lookup is unchecked, so every id must be in the catalog.
			accBookDic[id].setMine();
			categoryController.addMine();
		}
	}

}
