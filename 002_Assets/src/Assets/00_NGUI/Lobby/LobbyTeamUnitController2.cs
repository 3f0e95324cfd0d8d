/*
 * Refreshes the lobby team slots on LOBBY notifications and on enable, placing each unit by its
 * POSITION rather than by its list order.
 */
using UnityEngine;
using System.Collections.Generic;

public class LobbyTeamUnitController2 : MonoBehaviour {

	
	public LobbyTeamUnitCardController[] TeamLayers;
	

	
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
	
	public void LoadTeamUnit()
	{
		List<UnitInfo> list = MainDataManager.instance.get_lobby_team_unit_list();
		
		foreach(LobbyTeamUnitCardController card in TeamLayers)
		{
			card.setHeroLayer(false);
		}
		
		for(int i=0; i<list.Count; i++)
		{
			
			// POSITION is 1-based, so POSITION 1 fills TeamLayers[0]; slots with no unit keep
			// their hero layer off.
			TeamLayers[list[i].POSITION-1].setHeroLayer(true);
			TeamLayers[list[i].POSITION-1].setUnit(list[i], list[i].POSITION);
		}
	}
	
}
