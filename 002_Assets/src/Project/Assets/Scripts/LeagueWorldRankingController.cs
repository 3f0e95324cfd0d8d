/*
 * Shows the world league top ranking one page at a time in a draggable grid. Data managers are
 * fetched on enable. The list loads on the first enable and again after the user manager fires the
 * event that Start registers. Dragging past the top or bottom edge requests the neighbouring page
 * through pageAdd, and showList rebuilds the rows from the reply. Confirming a selected row hands
 * that user to the battle manager as the league target.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class LeagueWorldRankingController : MonoBehaviour
{
	int count_per_page = 50;
	/// <summary>
	/// Starts true so that the first OnEnable, which Unity runs before Start, loads the list.
	/// </summary>
	bool isReload = true;

	public GameObject slotGrid;
	public GameObject userSlot;
	public GameObject opponentInfo;

	A.PW leagueDataMgr;
	A.EU battleDataMgr;
	A.MEB userDataMgr;

	int page = 1;

	UIPanel panel;
	UIDraggablePanel dragPanel;

	bool isEmptyList = true;

	List<A.ANB> leagueList;

	/// <summary>
	/// Page offset of a request in flight: -1 or 1 while a drag load runs, reset to 0 by
	/// checkPosition. Further drags are ignored until the reply is handled.
	/// </summary>
	int pageAdd;

	A.UserInfo ur;

	void Start()
	{
		MainDataManager.GetUserManager().B(A.PW.CW.B, this.gameObject, new A.PW.DW(setReload));
		if(panel==null){
			panel = slotGrid.transform.parent.gameObject.GetComponent<UIPanel>();
		}
		if(dragPanel==null){
			dragPanel = slotGrid.transform.parent.gameObject.GetComponent<UIDraggablePanel>();
			dragPanel.onDragFinished = OnDragFinished;
		}
	}

	void OnDragFinished()
	{
		if(pageAdd!=0)return;

		Vector3 vec = dragPanel.panel.CalculateConstrainOffset(dragPanel.bounds.min, dragPanel.bounds.max);

		// A page loads only when the panel is pulled more than half a cell past an edge: on page
		// 2, a pull at the top sets pageAdd to -1 and requests page 1.
		if(vec.y>slotGrid.GetComponent<UIGrid>().cellHeight/2){
			//상단

			if(page>1){
				pageAdd = -1;
				getList();
			}

		}else if(vec.y<(slotGrid.GetComponent<UIGrid>().cellHeight/2*-1)){
			//하단

			if(leagueList==null || leagueList.Count>count_per_page){
				// A next page is tried only when the last reply held more than count_per_page
				// entries; showList never draws the extra entry.
				pageAdd = 1;
				getList();
			}

		}
	}

	void setReload()
	{
		this.isReload = true;
	}

	void getList()
	{
		// The loading callback is stored globally, and checkPosition invokes and clears it once
		// the reply is shown.
		ConstValue.selectServerDataCallback = MainViewController.SetLoading ();
		GameUtil.TimerCall (this, loadLeagueUserList, 1f);
	}

	void OnEnable()
	{	
		if (leagueDataMgr == null) {
			leagueDataMgr = MainDataManager.GetUserManager();
		}

		if (battleDataMgr == null) {
			battleDataMgr = MainDataManager.GetLeagueManager();
		}

		if (userDataMgr == null) {
			userDataMgr = MainDataManager.GetEquipCharManager();
		}

		if (isReload) {
			isReload = false;
			loadLeagueUserList();
			setMyPosition();
		}
	}

	public void updateUserResource()
	{
		//랭킹이 바뀌기위해서는 Score(명성)이 바뀌어야함.. 
		A.UserInfo curUr = userDataMgr.gmp();
		if (curUr.HONOR != ur.HONOR) {
			//리스트 다시 로드.
			loadLeagueUserList();
		}
	}

	public void loadLeagueUserList()
	{
		ur = userDataMgr.gmp();
		leagueDataMgr.B("TOP", page+pageAdd, new A.PW.HW(showList));
	}

	float cellHeight = 0;

	float myPosition = 0;

	public void showList(A.ZNB listInfo)
	{
		this.count_per_page = listInfo.count_per_page;

		this.leagueList = listInfo.LIST;
		
		//기존에 있던 유저정보는 삭제해줌.
		GameUtil.destroyChildren(slotGrid);

		// An empty reply keeps the current page, since page is updated only after this check.
		isEmptyList = (leagueList == null || leagueList.Count == 0);

		if (isEmptyList) {
			checkPosition();
			return;
		}

		page = listInfo.page;
		
		if(cellHeight==0)cellHeight = slotGrid.GetComponent<UIGrid>().cellHeight;
		
		myPosition = 0;

		int listIndex = 0;
		foreach (A.ANB u in leagueList) {
			if(u==null)continue;

			if(listIndex>=count_per_page)continue;

			GameObject userSlotObject = (GameObject)Instantiate(userSlot);
			userSlotObject.transform.parent = slotGrid.transform;
			userSlotObject.transform.localPosition = new Vector3(0, -cellHeight*listIndex, -1);
			userSlotObject.transform.localScale = new Vector3(1, 1, 1);

			listIndex++;

			LeagueUserController leagueUserController = userSlotObject.GetComponent<LeagueUserController> ();
			leagueUserController.setUserInfo (u, "HighRank");
			// The rank is padded to 20 digits so slot names sort by rank; for example, rank 7
			// becomes 00000000000000000007.
			leagueUserController.gameObject.name = "Slot_League_User_"+fillZero(u.RANK);
			
			leagueUserController.setCheckBox(false);
		}

		if (pageAdd == 0) {
			myPosition = myPosition - 150;
			setMyPosition();
		} else {
			checkPosition();
		}

	}

	void checkPosition(){
		if(!isEmptyList){
			//최초로딩시에는 아래코드 문제 없음. 이후 PANEL 로딩시 제대로 위치를 잡지못하며 리스트가 보여지지 않음.
			//그래서 판단조건으로(위치가 벗어났으면 AUTO OFF/ON), 여기서 위치 복귀시키고 AUTO OFF/ON
			if(Mathf.Abs(panel.gameObject.transform.localPosition.y)>10){
				dragPanel.ResetPosition();
			}
		}

		slotGrid.GetComponent<UIGrid>().Reposition();

		if(ConstValue.selectServerDataCallback!=null){
			ConstValue.selectServerDataCallback();
			ConstValue.selectServerDataCallback=null;
		}

		pageAdd = 0;
	}

	public void setMyPosition()
	{
		if (myPosition < 0)
			myPosition = 0;
	}
	
	public string fillZero(int rank)
	{
		string num  = "00000000000000000000" + rank;
		return num.Substring(num.Length-20);
	}

	public void setLeagueTarget()
	{
		A.ANB aUser = getSelectedUser ();

		battleDataMgr.B(A.EU.BattleType.world_league);
		battleDataMgr.B(aUser.USER_SEQ);
		battleDataMgr.B(aUser.IMG_URL);

		battleDataMgr.B(aUser);
		
		GameLog.Print ("SET LEAGUE TARGET " + aUser.USER_SEQ);
	}

	public void checkTarget(Dictionary<string, bool> chk)
	{
		A.ANB aUser = getSelectedUser ();		
		if (aUser != null) {
			battleDataMgr.B(aUser);
			// The outcome goes back to the caller through the RESULT key of its dictionary.
			chk["RESULT"] = true;				
		} else {
			chk["RESULT"] = false;
			GameObject.Find ("00_Common").GetComponent<MainViewController>().alert(A.MR.B("공격할 대상을 선택하세요."));
		}
	}
}
