/*
 * Shows one job node of a job-change tree: its icon, its name, and the given unit's character
 * rendered in this job. The focus methods toggle the highlight and the up/down arrows. The arrow
 * state then decides whether showDetailInfo and back move through jobTreeController's tree or only
 * show this job's info. drawNode stretches nodeObject into a line running from another node to
 * this one.
 */
using UnityEngine;
using A;

public class HeroJobChangeInfoController : MonoBehaviour {
	public UISprite JobTypeIconSprite;
	public UILabel tierLabel;
	public UILabel jobNameLabel;
	
	public GameObject focusLayer;
	
	public GameObject unitLayer;
	
	public GameObject nodeObject;
	
	public JobChangeTreeController jobTreeController;
	
	public GameObject arrowUpLayer;
	public GameObject arrowDownLayer;
	
	public GameObject currentLayer;
	
	SNB job;
	UnitInfo unit;
	
	void OnDisable() {
	}
	
	void Start() {
	}
	
	void Update() {
	}
	
	/// <summary>
	/// currentLayer marks the node whose job index equals start_job_idx.
	/// </summary>
	public void setJobInfo(UnitInfo unit, SNB job, int start_job_idx) {
		if(currentLayer != null) {
			currentLayer.SetActive(start_job_idx == job.JOB_IDX);
		}
		
		setJobInfo(unit, job);
	}
	
	public void setJobInfo(UnitInfo unit, SNB job) {
		this.unit			= unit;
		// A null job hides the node. unit is still replaced, but job keeps its previous value.
		this.gameObject.SetActive(job != null);
		if(job == null) {
			return;
		}
		this.job			= job;
		
		initJobInfo();
	}
	
	public int getJobIdx() {
		return job.JOB_IDX;
	}
	
	// is_root : 내 리스트일때 root인지 아닌지
	public void setFocus2(int job_idx, bool is_root) {
		focusLayer.SetActive(job_idx == job.JOB_IDX);
		
		if(arrowDownLayer != null) {
			arrowDownLayer.SetActive(false);
		}
		
		if(focusLayer.activeSelf && arrowDownLayer != null) {
			arrowDownLayer.SetActive(!is_root);
		}
	}
	
	public void setFocus(int job_idx) {
		focusLayer.SetActive(job_idx == job.JOB_IDX);
		
		if(arrowUpLayer != null) {
			arrowUpLayer.SetActive(false);
		}
		
		// The up arrow appears only on the focused node, and only when at least one of its three
		// next jobs resolves through gey.
		if(focusLayer.activeSelf) {
			if(arrowUpLayer != null) {
				SNB myJob	= MainDataManager.GetCharManager().gey(job_idx);
				SNB job1	= MainDataManager.GetCharManager().gey(myJob.NEXT_JOB_1);
				SNB job2	= MainDataManager.GetCharManager().gey(myJob.NEXT_JOB_2);
				SNB job3	= MainDataManager.GetCharManager().gey(myJob.NEXT_JOB_3);
				
				if(job1 == null && job2 == null && job3 == null) {
					return;
				}
				
				arrowUpLayer.SetActive(true);
			}
		}
	}
	
	void initJobInfo() {
		// job type
		KR.B(JobTypeIconSprite, job.JOB_TYPE);
		
		// job name
		jobNameLabel.text	= job.JOB_NAME;
		
		// 캐릭터 세팅
		setUnitCharacter();
	}
	
	public void setUnitCharacter() {
		//기존 캐릭터 삭제
		SR.B(unitLayer);
		
		UnitInfo user_unit	= unit;
		
		// The character uses the unit's hero, level and rank with this node's job. The unit's own
		// job index is passed as text in ORIGINAL_JOB_IDX.
		HL NGUIPlayer	= SR.B(new UnitInfo() {
			HERO_IDX		= user_unit.HERO_IDX,
			JOB_IDX			= job.JOB_IDX,
			ORIGINAL_JOB_IDX= user_unit.JOB_IDX+string.Empty,
			LEVEL			= user_unit.LEVEL,
			RANK			= user_unit.RANK
		}, unitLayer, true);
	}
	
	void showDetailInfo() {
		if(jobTreeController != null) {
			if(arrowUpLayer != null && arrowUpLayer.activeSelf) {
				jobTreeController.setHero(job.JOB_IDX);
			}
			else {
				jobTreeController.setHeroInfo(job.JOB_IDX);
			}
		}
	}
	
	void back() {
		if(jobTreeController != null) {
			if(arrowDownLayer != null && arrowDownLayer.activeSelf) {
				jobTreeController.back();
			}
			else {
				jobTreeController.setHeroInfo(job.JOB_IDX);
			}
		}
	}
	
	public void drawNode(GameObject p1) {
		if(nodeObject == null)
			return;
			
		if(!this.gameObject.activeSelf) {
			nodeObject.SetActive(false);
			return;
		}
		
		// 기존 그림들 모두 지운다
		nodeObject.SetActive(false);
		
		// 먼저 p1 - p2 사이의 각도를 구한다.
		GameObject p2	= this.gameObject;
		
		// 각도를 구함
		float x1		= p1.transform.localPosition.x;
		float x2		= p2.transform.localPosition.x;
		float y1		= p1.transform.localPosition.y;
		float y2		= p2.transform.localPosition.y;
		
		float x_len		= x2 - x1;
		float y_len		= y2 - y1;
		
		// Gives the angle from p1 to p2 in degrees; for example, p1 (0,0) and p2 (0,40) give 90,
		// so the line stands upright.
		double atan2	= Mathf.Atan2(y_len, x_len);
		
		double ang		= atan2 * 180.0 / Mathf.PI;
		
		// 실제 center 값 구한다
		float center_x		= x1 + (x_len/2f);
		float center_y		= y1 + (y_len/2f);
		
		// 간격은 8pixel
		float dis		= Mathf.Sqrt((x_len*x_len)+(y_len*y_len));
		int count		= ((int)(dis / 8));
		
		nodeObject.transform.localPosition	= new Vector3(center_x, center_y, nodeObject.transform.localPosition.z);
		nodeObject.transform.eulerAngles	= new Vector3(0f, 0f, (float)ang);
		nodeObject.transform.localScale		= new Vector3((float)(count*8), 8f, 1f);
		
		nodeObject.SetActive(true);
	}
}
