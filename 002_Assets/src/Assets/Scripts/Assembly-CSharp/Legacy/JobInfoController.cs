/*
 * One node of the job tree. It shows a job's name and a unit model in that job, draws a connector
 * bar from a parent node, and opens the job detail panel on request. setJobInfo activates the node
 * only for a non-null job. The actual filling waits for the next Update once a load is pending and
 * a job is set, so a node that is enabled again also refreshes.
 */
using UnityEngine;
using A;

public class JobInfoController : MonoBehaviour {
	
	public UILabel requireLevelLabel;
	public UILabel tierLabel;
	public UILabel jobNameLabel;
	
	public GameObject unitLayer;
	public GameObject nodeObject;
	
	public JobDescriptionController jobDescController;
	bool load = false;
	SNB job;
	private TBB unitDataMgr;
	UnitInfo jobUnit;
	
	private void OnEnable()
	{
		load = true;
	}
	
	private void OnDisable()
	{
		// Clearing the job on disable means a node that is enabled again waits for a new
		// setJobInfo before refreshing.
		job = null;
	}
	
	// Use this for initialization
	void Start () {
		unitDataMgr = MainDataManager.GetBattleManager();

	}
	
	// Update is called once per frame
	void Update () {
		if(load) {
			if(job != null) {
				load = false;
				initJobInfo();
			}
		}
	}
	
	
	
	public void setJobInfo(SNB job) {
		gameObject.SetActive(job != null);
		if(job == null) {
			load = false;
			return;
		}
		this.job = job;
		load = true;
	}
	
	private void initJobInfo() {
		jobNameLabel.text = job.JOB_NAME;
		setUnitCharacter();
	}

	public void setUnitCharacter() {
		long unit_seq = unitDataMgr.gll();
		UnitInfo unit = unitDataMgr.glv(unit_seq);
		// The preview unit takes the selected unit's hero, level and seq but this node's job. Its
		// ORIGINAL_JOB_IDX keeps the real current job as text for JobDescriptionController to
		// compare against.
		UnitInfo jobUnit = new UnitInfo();
		jobUnit.HERO_IDX = unit.HERO_IDX;
		jobUnit.JOB_IDX = job.JOB_IDX;
		jobUnit.ORIGINAL_JOB_IDX = unit.JOB_IDX + "";
		jobUnit.LEVEL = unit.LEVEL;
		jobUnit.UNIT_SEQ = unit_seq;
		this.jobUnit = jobUnit;
		A.SR.B(unitLayer);
		HL heroInfoUnit = A.SR.B(jobUnit, unitLayer, true);
	}

	public void drawNode(GameObject p1) {
		if(nodeObject == null)
			return;
			
		// Inactive nodes, such as one given a null follow-up job, hide their connector instead of
		// drawing one.
		if(gameObject.activeSelf == false) {
			nodeObject.SetActive(false);
			return;
		}
		else {
			nodeObject.SetActive(true);
		}
		GameObject p2 = gameObject;
		float x1 = p1.transform.localPosition.x;
		float x2 = p2.transform.localPosition.x;
		float y1 = p1.transform.localPosition.y;
		float y2 = p2.transform.localPosition.y;
		
		float x = x2 - x1;
		float y = y2 - y1;
		
		
		// Atan2 gives the angle of the parent-to-node vector in radians. For example, dx 100 and
		// dy 100 give 0.785 rad, which is 45 degrees, and that becomes the bar's z rotation.
		double value = Mathf.Atan2(y, x);
		double degree = value * 180 / Mathf.PI;
		Debug.Log("x1 y1 :" + x1 + "  " + y1 + "   " + x2 + "    " + y2 + "  " + x + "   " + y + "   " + value + "   " + degree);
		
		
		float l1x = x1 + x / 2;
		float l1y = y1 + y / 2;
		
		float len = Mathf.Sqrt(x * x + y * y);
		// The length is rounded down to a multiple of 8, e.g. 141.4 gives 136. It becomes the
		// bar's x scale, with a fixed height of 8, and the bar is centred at the midpoint.
		int len2 = (int)(len / 8) *8;
		
		nodeObject.transform.localPosition = new Vector3(l1x, l1y, nodeObject.transform.localPosition.z);
		nodeObject.transform.eulerAngles = new Vector3(0, 0, (float)degree);
		nodeObject.transform.localScale = new Vector3(len2, 8, 1);
		nodeObject.SetActive(true);
	}
	
	public void showDetailInfo() {
		jobDescController.gameObject.SetActive(true);
		jobDescController.setJobInfo(job, jobUnit);
	}
}
