/*
 * Shows the name, job, job icon and level of the unit whose sequence number MainDataManager
 * reports as selected. OnEnable only raises a flag, and the next Update does the refresh, so each
 * enable causes one refresh. Start stores the manager before that first Update. A sequence of 0 or
 * less hides infoLayer.
 */
using UnityEngine;

public class UnitSimpleInfoController : MonoBehaviour {
	public UILabel HeroName;
	public UILabel HeroJob;
	public UISprite JobIcon;
	public UILabel Level;

	public GameObject unitLayer;
	public GameObject infoLayer;

	MainDataManager unitDataMgr;

	bool loadInfo = false;
	UnitInfo selectedUnit;
	long selectedUnitSeq = 0;

	void OnEnable () {
		loadInfo = true;
	}

	void Start () {
		unitDataMgr = MainDataManager.instance;
	}

	void Update () {
		if (loadInfo) {
			loadInfo = false;
			setHero();
		}
	}

	void setHero () {
		selectedUnitSeq = unitDataMgr.getSelectUnitSeq ();
		if (selectedUnitSeq > 0) {
			infoLayer.SetActive (true);
			selectedUnit = unitDataMgr.getUnitInfo (selectedUnitSeq);
			// MODIFY_UNIT_INFO runs after selectedUnit is read, and setUnit then fetches the unit
			// again by the same sequence.
			unitDataMgr.MODIFY_UNIT_INFO(selectedUnitSeq);
			HeroName.text = selectedUnit.HERO_NAME;
			HeroJob.text = selectedUnit.JOB_NAME;
			setJobIcon (selectedUnit.JOB_TYPE);
			Level.text = selectedUnit.LEVEL + "";
			setUnit ();
		}else{
			infoLayer.SetActive (false);
		}
	}

	void setUnit () {
		UnitInfo currentUnit = unitDataMgr.getUnitInfo(selectedUnitSeq);
		A.SR.B (unitLayer);

		A.HL selectToShow = A.SR.B (
			currentUnit, unitLayer, true
		);

	}

	void setJobIcon (int jobType){
		A.KR.B (JobIcon, jobType);
	}

}
