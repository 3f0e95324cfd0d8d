/*
 * Detail panel for one job in the tree, opened by JobInfoController.showDetailInfo with the job
 * and a preview unit. setJobInfo fills the texts and the skill, then chooses which button layer to
 * show. The job may be the unit's current one, its level may be too low, or the character manager
 * is asked for the change cost and setJobCost enables the button. changeJob checks gold against
 * that cost, fills bUnit from the unit and sends the request. Its callback opens the job change
 * result screen with bUnit and hides this panel.
 */
using UnityEngine;
using System;
using A;
using GameCore;

public class JobDescriptionController : MonoBehaviour {
	
	public UILabel tierLabel;
	public UISprite jobIconSprite;
	public UILabel jobNameLabel;
	public UILabel jobDescriptionLabel;
	public UILabel requireLevelLabel;
	
	public UILabel staminaLabel;
	public UILabel strengthLabel;
	public UILabel intelligenceLabel;
	public UILabel agilityLabel;
	
	public UISprite jobSKillIconSprite;
	public UILabel jobSkillNameLabel;
	
	public GameObject unitLayer;
	public UILabel costLabel;
	
	public GameObject jobChangeBtnLayer;
	public GameObject disableBtnLayer;
	public GameObject lastJobBtnLayer;
	
	public JobChangeController jobChgCtrl;
	
	private TBB unitDataMgr;
	private ZV jobSkillDataMgr;

	SNB job;
	UnitInfo unit;
	int chg_gold = 0;
	UnitInfo bUnit;
	System.Action tuto_cb;
	
	
	private void OnEnable()
	{
	}
	
	// Use this for initialization
	void Start () {
		unitDataMgr = MainDataManager.GetBattleManager();
		jobSkillDataMgr = MainDataManager.GetCharManager();
	}
	
	public UnitInfo getUnit() {
		return unit;
	}
	
	public void setJobInfo(SNB job, UnitInfo unit) {
		this.job = job;
		this.unit = unit;
		
		tierLabel.text = "TIER " + job.TIER;
		jobNameLabel.text = job.JOB_NAME;
		jobDescriptionLabel.text = job.DESCRIPTION;
		requireLevelLabel.text = job.REQUIRE_HERO_RANK + "";
		setJobIcon(job.JOB_TYPE);
		setJobSkillInfo(job.ACTIVE_SKILL_IDX);
		
		// The preview unit's ORIGINAL_JOB_IDX holds the unit's real current job as text (set in
		// JobInfoController.setUnitCharacter), so it is parsed back to compare with the shown job.
		// A non-numeric string makes Convert.ToInt32 throw.
		string tmpJobIdx = unit.ORIGINAL_JOB_IDX;
		int originalJobIdx = Convert.ToInt32(tmpJobIdx);
		// Reset first so the marker appears only in the branch that turns it on again.
		lastJobBtnLayer.SetActive(false);
	
		if(originalJobIdx == job.JOB_IDX) {
			// All three follow-ups being zero is treated as the end of the tree, so only the
			// last-job layer is shown.
			if(job.NEXT_JOB_1 == 0 &&
				job.NEXT_JOB_2 == 0 &&
				job.NEXT_JOB_3 == 0)
			{
				jobChangeBtnLayer.SetActive(false);
				disableBtnLayer.SetActive(false);
				lastJobBtnLayer.SetActive(true);
			}
			else
			{
				jobChangeBtnLayer.SetActive(false);
				disableBtnLayer.SetActive(false);
				lastJobBtnLayer.SetActive(false);
			}
			
		}
		else if(unit.LEVEL >= job.REQUIRE_HERO_RANK) {
			// The cost arrives through a callback. Until setJobCost runs, the change and disabled
			// layers stay as they were.
			MainDataManager.GetCharManager().B(unit.UNIT_SEQ, job.JOB_IDX, setJobCost);
		} 
		else {
			jobChangeBtnLayer.SetActive(false);
			disableBtnLayer.SetActive(true);
		}
		
		Debug.Log("job.JOB_IDX : " + job.JOB_IDX);
		KR.C(jobSKillIconSprite, job.JOB_IDX);
		
		SR.B(unitLayer);
		HL heroInfoUnit = SR.B(unit, unitLayer, true);
	}
	
	private void setJobCost(int gold) {
		jobChangeBtnLayer.SetActive(true);
		disableBtnLayer.SetActive(false);
		// Formats with thousands separators and no decimals, e.g. 12500 shows as 12,500 (the
		// separator follows the current culture).
		costLabel.text = string.Format("{0:#,0}", gold);
		chg_gold = gold;
	}
	
	private void setJobIcon(int jobType) {
		KR.B(jobIconSprite, jobType);
	}
	
	private void setJobSkillInfo(int jobSkillIdx) {
		XNB sInfo = MainDataManager.GetCharManager().B(jobSkillIdx);
		if(sInfo.SKILL_IDX == 0) {
			jobSKillIconSprite.gameObject.SetActive(false);
			jobSkillNameLabel.text = Localizer.Translate("기술없음");
		}
		else {
			jobSKillIconSprite.gameObject.SetActive(true);
			jobSkillNameLabel.text = sInfo.SKILL_NAME;
		}
		
	}
	
	public void changeJob() {
		
		int gold = MainDataManager.GetEquipCharManager().gns();
		// Equal gold is enough. On a shortfall an alert is shown, and closing it hides this panel.
		if(gold >= chg_gold)
		{
			long u = unitDataMgr.gll();
			bUnit = new UnitInfo();
			UnitInfo unit = MainDataManager.GetBattleManager().glv(u);
			// bUnit is filled before the request and is later passed to
			// JobChangeScreenController.setUnit as the "before" unit, which the screen compares
			// against the new job index.
			MainDataManager.GetBattleManager().C(bUnit, unit);
			jobSkillDataMgr.B(u, job.JOB_IDX, cbChangeJob);
		}
		else
		{
			GameObject.Find("00_Common").GetComponent<MainViewController>().alert(Localizer.Translate("골드가 부족합니다."), 
				_closeThis
			);
		}
	}
	
	/// <summary>
	/// Same flow as changeJob but with no gold check. It goes through the manager's C request and
	/// stores a caller-supplied action that cbChangeJob2 runs.
	/// </summary>
	public void changeJob2(System.Action cb) {
		tuto_cb = cb;
		long u = unitDataMgr.gll();
		bUnit = new UnitInfo();
		UnitInfo unit = MainDataManager.GetBattleManager().glv(u);
		MainDataManager.GetBattleManager().C(bUnit, unit);
		jobSkillDataMgr.C(u, job.JOB_IDX, cbChangeJob2);
	}
	
	public void _closeThis() {
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Loads the job change result prefab from Resources and passes it the unit from before the
	/// change and the chosen job index, then hides this panel.
	/// </summary>
	public void cbChangeJob(VLB noerror) {
		GameObject obj = (GameObject)Instantiate(Resources.Load("Screen/Screen_Jobchange", typeof(GameObject)));	
		
		obj.GetComponent<JobChangeScreenController>().setUnit(bUnit, job.JOB_IDX);
		
		this.gameObject.SetActive(false);
	}
	
	public void cbChangeJob2(VLB noerror) {
		// The stored action runs first, before the result screen is created.
		tuto_cb();
		
		GameObject obj = (GameObject)Instantiate(Resources.Load("Screen/Screen_Jobchange", typeof(GameObject)));	
		
		obj.GetComponent<JobChangeScreenController>().setUnit(bUnit, job.JOB_IDX);
		
		this.gameObject.SetActive(false);
	}

	
	public void showSkillInfo() {
	}
}
