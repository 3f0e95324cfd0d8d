/*
 * Keeps the lobby team cards in sync. LoadTeamUnit is registered for LOBBY notifications and also
 * runs on enable. It hides every card, shows one card per listed unit in list order, then
 * repositions the grid.
 */
using UnityEngine;
using System.Collections.Generic;

public class LobbyTeamUnitController : MonoBehaviour {

	
	public LobbyTeamUnitCardController[] TeamLayers;
	
	public UIGrid teamGrid;

	void Awake()
	{
		MainDataManager.instance.addListener(MainDataManager.CallListType.LOBBY, gameObject, LoadTeamUnit);
	}
	// Use this for initialization
	void Start () 
	{


	}

	void OnEnable()
	{
		LoadTeamUnit();
	}


	// Update is called once per frame
	void Update () {
	
	}

	void LoadTeamUnit()
	{
		foreach(LobbyTeamUnitCardController card in TeamLayers)
		{
			card.gameObject.SetActive(false);
		}


		
		List<UnitInfo> list = MainDataManager.instance.get_lobby_team_unit_list();
		
		for(int i=0; i<list.Count; i++)
		{
			TeamLayers[i].gameObject.SetActive(true);
			TeamLayers[i].setUnit(list[i], i+1);
		}

		teamGrid.Reposition();
	}

}
