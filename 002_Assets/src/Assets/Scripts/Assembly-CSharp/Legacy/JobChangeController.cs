/*
 * Shows the selected unit's current job and its three follow-up jobs, each in a JobInfoController
 * panel, and links each follow-up panel to the current one with a connector. initJobChange runs on
 * the first Update after each enable, and again whenever the battle manager invokes the callback
 * registered in Start.
 */
using UnityEngine;
using A;

public class JobChangeController : MonoBehaviour {

	public JobDescriptionController jobDescController;
	public JobInfoController currentJobController;
	public JobInfoController[] nextJobController;
	public UIGrid gridNext;
	
	private TBB unitDataMgr;
	private ZV jobSkillDataMgr;
	
	bool load = false;
			
	private void OnEnable()
	{
		load = true;
	}
	
	// Use this for initialization
	void Start () {
		unitDataMgr = MainDataManager.GetBattleManager();
		unitDataMgr.B(TBB.HZ.K, gameObject, initJobChange );
		
		jobSkillDataMgr = MainDataManager.GetCharManager();

	}
	
	// Update is called once per frame
	void Update () {
	
		if(load) {
			load = false;
			initJobChange();
		}
	}
	
	private void initJobChange() {
		long unit_seq = unitDataMgr.gll();
		UnitInfo unit = unitDataMgr.glv(unit_seq);

		SNB currentJob = jobSkillDataMgr.gey(unit.JOB_IDX);
		currentJobController.setJobInfo(currentJob);
		Debug.Log("currentJob : " + currentJob);

		SNB nextJob1 = jobSkillDataMgr.gey(currentJob.NEXT_JOB_1);
		SNB nextJob2 = jobSkillDataMgr.gey(currentJob.NEXT_JOB_2);
		SNB nextJob3 = jobSkillDataMgr.gey(currentJob.NEXT_JOB_3);
		nextJobController[0].setJobInfo(nextJob1);
		nextJobController[1].setJobInfo(nextJob2);
		nextJobController[2].setJobInfo(nextJob3);
		// The grid must lay out the panels before drawNode runs, because drawNode measures each
		// panel's localPosition to place its connector.
		gridNext.Reposition();
		
		nextJobController[0].drawNode(currentJobController.gameObject);
		nextJobController[1].drawNode(currentJobController.gameObject);
		nextJobController[2].drawNode(currentJobController.gameObject);
	}
}
