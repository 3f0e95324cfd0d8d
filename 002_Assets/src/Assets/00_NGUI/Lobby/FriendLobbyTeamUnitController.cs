/*
 * Shows a friend's team. Start picks the selected friend account, using 1 when it is 0. It then
 * loads the first cached friend team, or requests the team with LoadTeamUnit as the callback.
 * LoadTeamUnit keeps the list so the four showHeroInfo handlers can open a unit's details by slot.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendLobbyTeamUnitController : MonoBehaviour {
	
	
	public LobbyTeamUnitCardController[] TeamLayers;
	
	public UIGrid teamGrid;
	
	public FriendUnitInfoController friendUnitInfoController;
	
	public GameObject BattleBtnLayer;
	
	List<UnitInfo> list;

	void Start () 
	{
		long friend_account = MainDataManager.instance.getSelectFriend();


		if (friend_account == 0) { // test
			friend_account = 1;
		}

		List<List<UnitInfo>> frined_team =  MainDataManager.instance.getFriendTeam();

		if (frined_team == null) {
			MainDataManager.instance.getFriendTeamInfo(friend_account, LoadTeamUnit);
		} else {
			LoadTeamUnit (frined_team[0]);
		}



	}
	
	void Update () {
		
	}



	void LoadTeamUnit(List<UnitInfo> unitList)
	{
		
		list = unitList;

		// The battle button is shown only when the team has at least one unit.
		BattleBtnLayer.SetActive(unitList.Count > 0);

		
		foreach (LobbyTeamUnitCardController card in TeamLayers) {
			card.gameObject.SetActive(false);
		}


		
		// Units fill the cards in list order with 1-based slot numbers, so TeamLayers needs at
		// least as many cards as there are units.
		for(int i=0; i<unitList.Count; i++)
		{
			TeamLayers[i].gameObject.SetActive(true);
			TeamLayers[i].setUnit(unitList[i], i+1);
		}
		
		teamGrid.Reposition();
		

		
	}




	void showHeroInfo1()
	{
		selectSlot(0);
	}
	
	void showHeroInfo2()
	{
		selectSlot(1);
	}
	
	void showHeroInfo3()
	{
		selectSlot(2);
	}
	
	void showHeroInfo4()
	{
		selectSlot(3);
	}	


	public void selectSlot(int pos)
	{
		friendUnitInfoController.gameObject.SetActive(true);
		friendUnitInfoController.setUnit(list[pos]);
	}
}
