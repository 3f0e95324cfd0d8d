/*
 * Shows the owned unit count against capacity, plus team power. Start subscribes to owned-unit,
 * user-data and team-power events, then draws once; team power first comes from an asynchronous
 * account query and later from getTeamPower.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnitCountController : MonoBehaviour {

	public UILabel	unitLabel;
	public UILabel 	teamPowerLabel;
	public UILabel 	myUnitLabel;
	public UILabel  maxUnitLabel;
	
	// Use this for initialization
	void Start () 
	{
		MainDataManager.instance.AddEventHandler(MDTYPE.UNIT_OWNED, base.gameObject, setHeroCount);
		MainDataManager.UserInstance.AddEventHandler(UDTYPE.USER_DATA, base.gameObject, setHeroCount);
		MainDataManager.UserInstance.AddEventHandler(UDTYPE.TEAM_POWER, base.gameObject, setTeamPowerLabel);

		setHeroCount ();
		initTeamPower ();
	}
	
	void OnEnable () 
	{
	}

	/// <summary>
	/// Each label is optional; e.g. 12 owned units with UNIT_COUNT 30 give "12/30", "12" and "/30".
	/// </summary>
	void setHeroCount()
	{
		List<UnitInfo> List = MainDataManager.instance.getUnitOwnedList();
		
		UserData vpb = MainDataManager.UserInstance.getUserData ();
		
		if(unitLabel != null)
			unitLabel.text = List.Count + "/" + vpb.UNIT_COUNT;
		
		if(myUnitLabel != null)
			myUnitLabel.text = List.Count.ToString();
		
		if(maxUnitLabel != null)
			maxUnitLabel.text = "/" + vpb.UNIT_COUNT;
	}

	void initTeamPower()
	{
		// The label keeps its editor text until this callback arrives.
		MainDataManager.UserInstance.GetAccountValue(0L, delegate(A.VLB result) {
			cbInitTeamPower(result);
		});
	}

	void cbInitTeamPower(A.VLB result)
	{
		teamPowerLabel.text = result.INT_VALUE.ToString();
	}

	void setTeamPowerLabel ()
	{
		teamPowerLabel.text = MainDataManager.UserInstance.getTeamPower().ToString();
	}
}
