/*
 * Draws a catalog for the tab chosen by slot under DrawParentLayer, and empties that layer on
 * every tab switch. Slots 1–4 and 6 list that slot's items grouped under one header per job type.
 * Slot 5 lists all accessories under a single header. Each draw is a coroutine that lays out rows
 * of five, records the entry (and, for items, the header) of each index, then marks owned and new
 * entries and counts them on their headers. Re-enabling after the first marking repeats it for the
 * current tab after 0.3 s.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AllItemListController : MonoBehaviour {
	public GameObject RowPrefab;
	public GameObject CategoryPrefab;
	List<Item> itemList;

	List<RowItem> rowList;

	public ItemDetailInfoController itemInfoController;
	Dictionary<int, ItemBookInfoController> itemBookDic;
	Dictionary<int, ItemBookCategoryController> itemBookCateDic;

	ItemBookCategoryController categoryController;


	public UIDraggablePanel panel;

	bool firstLoad = true;

	int slot = 1;

	void OnEnable () {
		if(!firstLoad){
			// The accessory tab keeps its entries in accBookDic, so it needs its own marking
			// routine.
			if(slot == 5){
				Invoke("loadMyAcc", 0.3f);
			}else{
				Invoke("loadMyItem", 0.3f);
			}
		}

	}
	void Start () {
		setTab();
	}
	
	void drawAllItems () {
		itemList = MainDataManager.instance.getAllItemData(slot);
		itemBookDic = new Dictionary<int, ItemBookInfoController>();
		itemBookCateDic = new Dictionary<int, ItemBookCategoryController>();
		// Sorting by JOB_TYPE first keeps each job group together, which the header logic in
		// lateDraw relies on.
		itemList.Sort((item1, item2) => {
			
			int cate = item1.JOB_TYPE.CompareTo(item2.JOB_TYPE);
			if(cate!=0){
				return cate;
			}
			return item1.RANK.CompareTo(item2.RANK);
		});
		
		Coroutine coroutine_;
		coroutine_ = StartCoroutine(lateDraw(itemList));
	}
	void ddd(){
		AsyncOperation async = Resources.UnloadUnusedAssets();
		Invoke ("ddd", 3f);
	}
	IEnumerator lateDraw(List<Item> itemList){
		
		GameObject parent = null;
		RowItem rfparentRow = null;
		int categoryY = 0;
		int j=0;
		int categoryID=0;
		int count=0;
		yield return 0;
		
		// jobType starts at 0, so the first item with a nonzero JOB_TYPE opens a header, and
		// leading items with JOB_TYPE 0 get no new header.
		int jobType = 0;
		
		for(int i=0; i<itemList.Count; i++) {
			Item tmp = itemList[i];
			
			if(tmp.JOB_TYPE!=jobType){
				// Before a new group opens, the item count of the previous header is closed out.
				if(categoryController!=null){
					categoryController.setAllCount(count);
					count = 0;
				}
				categoryID++;
				GameObject cateObject = (GameObject)Instantiate(CategoryPrefab);
				cateObject.name = "CATEGORY_"+categoryID;
				cateObject.transform.parent = DrawParentLayer.transform;
				// The header sits 10 below the last row, and its first row starts 93 below it;
				// each row takes 110.
				categoryY -= 10;
				cateObject.transform.localPosition = new Vector3(0, categoryY, 0);
				cateObject.transform.localScale = new Vector3(1, 1, 1);
				categoryController = cateObject.GetComponent<ItemBookCategoryController>();
				categoryController.setCategory(tmp.JOB_TYPE, slot);
				categoryY -= 93;
				// Clearing parent and j makes each job group start on a fresh row and count its
				// five from zero.
				parent = null;
				j=0;
				jobType = tmp.JOB_TYPE;
			}
			
			if(parent == null) {
				parent = (GameObject)Instantiate(RowPrefab);
				parent.transform.parent = DrawParentLayer.transform;
				parent.transform.localPosition = new Vector3(0, categoryY, 0);
				parent.transform.localScale = new Vector3(1, 1, 1);
				categoryY -= 110;
				rfparentRow = parent.GetComponent<RowItem>();
				rowList.Add(rfparentRow);
			}
			
			ItemBookInfoController itemBind = rfparentRow.AddItem(tmp, i, itemInfoController);
			itemBookDic[tmp.ITEM_IDX] = itemBind;
			// Storing each item's header lets addMine count ownership under the right job group.
			itemBookCateDic[tmp.ITEM_IDX] = categoryController;
			if(i==0) {
				itemInfoController.setItemInfo (tmp);
			}
			
			// For example, a group of 7 items fills a row of 5 and then a row of 2.
			if((j+1)%5==0) {
				parent = null;
			}
			count++;
			j++;
			
		}
		if(categoryController!=null){
			categoryController.setAllCount(count);
			count = 0;
		}
		yield return 0;
		
		setPosY(175);
		// Ownership is marked only after every entry and header exists.
		loadMyItem();
	}

	public void loadMyItem(){
		resetPosition();
		// Headers are zeroed before the recount, so marking again after a re-enable does not
		// double the counts.
		foreach(KeyValuePair<int, ItemBookCategoryController> keyValue in itemBookCateDic)
		{
			keyValue.Value.setZero();
		}
		MainDataManager.instance.StartCoroutine(loadAllMyItem());
	}

	IEnumerator loadAllMyItem ()
	{
		Dictionary<int, string> lists = MainDataManager.instance.getMyAllNewItemList();
		foreach(KeyValuePair<int, string> keyValue in lists)
		{
			checkItem(keyValue);
		}
		yield return 0;
		// Only after this first pass does OnEnable start reloading ownership.
		firstLoad = false;

	}
	public void checkItem(KeyValuePair<int, string> keyValue){
		int idx = keyValue.Key;
		Dictionary<int, string> lists = MainDataManager.instance.getMyAllNewCheckItem();
		if(itemBookDic.ContainsKey(idx)){
			itemBookDic[idx].setMine();
			// Owned items in the new-check list are flagged as new; all other owned items have the
			// flag cleared.
			if(lists.ContainsKey(idx)){
				itemBookDic[idx].setNew(true);
				lists.Remove(idx);
			}else{
				itemBookDic[idx].setNew(false);
			}
			// The owned count goes to the item's own job header, not to the last header drawn.
			itemBookCateDic[idx].addMine();
		}
	}

	public void _loadMyItem (List<int> myItemList)
	{
		foreach(int id in myItemList) {
			// Both lookups are unchecked, so every id must have been drawn on the current item
			// tab.
			itemBookDic[id].setMine();
			itemBookCateDic[id].addMine();
		}
	}

	/// <summary>
	/// Tab handlers set slot before redrawing, because drawAllItems reads it; slot 5 takes the
	/// accessory path instead.
	/// </summary>
	void setTab1(){
		slot = 1;
		setTab();
	}
	void setTab2(){
		slot = 2;
		setTab();
	}
	void setTab3(){
		slot = 3;
		setTab();
	}
	void setTab4(){
		slot = 4;
		setTab();
	}
	void setTab5(){
		slot = 5;
		setAcc();
	}
	void setTab6(){
		slot = 6;
		setTab();
	}
	void setTab(){
		// Old entries and rows are removed before drawing, so tabs never stack their content.
		Util.GameExtensions.DestroyChildren(DrawParentLayer);
		rowList = new List<RowItem>();
		drawAllItems();
	}
	void setAcc(){
		Util.GameExtensions.DestroyChildren(DrawParentLayer);
		rowList = new List<RowItem>();
		drawAllAcc();
	}

	List<A.BMB> accList;
	public GameObject DrawParentLayer;
	Dictionary<int, ItemBookInfoController> accBookDic;
	void drawAllAcc () {
		accList = MainDataManager.instance.getAllAccData();
		accBookDic = new Dictionary<int, ItemBookInfoController>();
		// Grades compare as strings, and ties are ordered by name.
		accList.Sort((acc1, acc2) => {
			
			string grade1 = acc1.GRADE.ToString();
			string grade2 = acc2.GRADE.ToString();
			int comp = grade1.CompareTo(grade2);
			if(comp!=0){
				return comp;
			}
			return acc1.NAME.CompareTo(acc2.NAME);
		});
		
		Coroutine coroutine_;
		coroutine_ = StartCoroutine(lateDraw(accList));
	}
	
	IEnumerator lateDraw(List<A.BMB> accList){
		
		GameObject parent = null;
		RowItem rfparentRow = null;
		int y = 0;
		int categoryY = 0;
		int j=0;
		int i=0;
		int count=0;
		yield return 0;
		
		GameObject cateObject = (GameObject)Instantiate(CategoryPrefab);
		// count is 0 here, so the header is always named CATEGORY_0 and its total is set after the
		// loop.
		cateObject.name = "CATEGORY_"+count;
		cateObject.transform.parent = DrawParentLayer.transform;
		// The header sits at y = -10, and rows start at -100, each 110 lower.
		categoryY -= 10;
		cateObject.transform.localPosition = new Vector3(0, categoryY, 0);
		cateObject.transform.localScale = new Vector3(1, 1, 1);
		categoryController = cateObject.GetComponent<ItemBookCategoryController>();
		categoryController.setAllCount(count);
		categoryController.setCategoryName("장신구");
		categoryY -= 90;
		
		
		parent = null;
		for(i=0; i<accList.Count; i++) {
			A.BMB tmp = accList[i];
			
			if(parent == null) {
				parent = (GameObject)Instantiate(RowPrefab);
				parent.transform.parent = DrawParentLayer.transform;
				parent.transform.localPosition = new Vector3(0, categoryY, 0);
				parent.transform.localScale = new Vector3(1, 1, 1);
				categoryY -= 110;
				rfparentRow = parent.GetComponent<RowItem>();
				rowList.Add(rfparentRow);
			}
			
			// Accessory entries share the item detail panel; the first accessory fills it at the
			// start.
			ItemBookInfoController itemBind = rfparentRow.AddAccessoryItem(tmp, i, itemInfoController);
			accBookDic[tmp.ACCESSORY_IDX] = itemBind;
			if(i==0) {
				itemInfoController.setAccessoryInfo (tmp);
			}
			
			// j is never reset in this tab, so rows hold five accessories each.
			if((j+1)%5==0) {
				parent = null;
			}
			count++;
			j++;
			
		}
		if(categoryController!=null){
			categoryController.setAllCount(count);
			count = 0;
		}
		yield return 0;
		loadMyAcc();
	}
	
	public void setPosY (float y)
	{
	}

	private void resetPosition ()
	{
		// Without a panel assigned, the scroll position is left as it is.
		if (panel != null)
		{
			panel.ResetPosition();
		}
	}
	public void loadMyAcc(){
		resetPosition ();
		MainDataManager.instance.StartCoroutine(loadAllMyAcc());
	}
	IEnumerator loadAllMyAcc(){
		// The accessory tab has only one header, so it is the one zeroed and counted.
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
	public void _loadMyAcc (List<int> myItemList)
	{
		foreach(int id in myItemList) {
			// The lookup is unchecked, so every id must be in the accessory catalog.
			accBookDic[id].setMine();
			categoryController.addMine();
		}
	}

}
