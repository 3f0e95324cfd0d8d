/*
 * Drives a job-change panel for one unit. It lays out a selected job with up to three open
 * follow-up jobs, fills a detail pane for whichever job is focused, and shows the one action
 * button that fits that job. setFirstHero starts a session and records the starting job; setHero
 * moves the tree to another job and pushes it onto jobIdxList, which back() pops. setJobInfo
 * stores the focused record in job and sel_job_idx. The change, reset, material and skill-popup
 * handlers all read those fields, so setJobInfo must run before them. Change and reset requests
 * finish in callbacks that open a result screen or close the panel.
 */
using A;
using System.Collections.Generic;
using UnityEngine;

public class JobChangeTreeController : MonoBehaviour
{
	public HeroJobChangeInfoController currentJobController;
	public HeroJobChangeInfoController[] nextJobController;
	public UILabel TierLabel;
	public UISprite JobIconSprite;
	public UILabel JobNameLabel;
	public UILabel JobDescriptionLabel;
	public UISlider RequireRankSlider;
	public UILabel RequireLevelLabel;
	public UILabel UnitLevelLabel;
	public GameObject RequireEssenceLayer;
	public UISprite RequireEssenceSprite;
	public UILabel RequireEssenceCntLabel;
	public UILabel RequireEssenceOwnCntLabel;
	public UISprite ActiveSKillIconSprite;
	public UILabel ActiveSkillNameLabel;
	public UISprite PassiveSKillIconSprite;
	public UILabel PassiveSkillNameLabel;
	public UISprite TalentSKillIconSprite;
	public UILabel TalentSkillNameLabel;
	public GameObject RankLayer;
	public GameObject LevelLayer;
	public UILabel jobChangeCostLabel;
	public UILabel jobResetCostLabel;
	public UILabel instantCostLabel;
	public UIGrid gridNext;
	public GameObject DisableBtnLayer;
	public GameObject CurrentBtnLayer;
	public GameObject ChangeBtnLayer;
	public GameObject ResetBtnLayer;
	public GameObject InstantBtnLayer;
	public GameObject MaterialPopupLayer;
	/// <summary>
	/// False when the panel was opened for a hero index read from PlayerPrefs; setButton then shows
	/// no action buttons at all.
	/// </summary>
	private bool is_unit = true;
	public JobTreeAllController TreeAllController;
	public GameObject[] NodeList;
	/// <summary>
	/// History of jobs the tree has been centred on. initJobChange pushes to it and back() pops two
	/// entries at a time.
	/// </summary>
	private List<int> jobIdxList;
	private bool isFirst;
	/// <summary>
	/// Job the unit held when the session began; it decides which buttons setButton offers and how
	/// the current card is laid out.
	/// </summary>
	private int start_job_idx;
	/// <summary>
	/// job_unit is the unit passed in. unit is a separate UnitInfo passed to C together with it and
	/// is used for display, while setButton checks rank and level against job_unit.
	/// </summary>
	private UnitInfo job_unit;
	private UnitInfo unit;
	private A.SNB job;
	/// <summary>
	/// Gold cost reported by the cost callback in setButton; changeJob checks against this value.
	/// </summary>
	private int chg_gold;
	private int inst_gem;
	private int sel_job_idx;
	private int passive_skill_idx;
	/// <summary>
	/// Filled just before a change request is sent and later handed to the result screen.
	/// </summary>
	private UnitInfo bUnit;
	private System.Action tuto_cb;
	/// <summary>
	/// Last skill popup opened; closeSkillInfo destroys only this one, so opening another replaces
	/// the reference.
	/// </summary>
	private GameObject skillInfoLayer;

	public void OnEnable()
	{
	}

	private void Start()
	{
	}

	private void startLoad()
	{
		// Nothing loads while this object is inactive.
		if (base.gameObject.activeSelf)
		{
			string changeType = PlayerPrefs.GetString("JOB_CHANGE_TYPE");
			// "UNIT" selects the battle-manager path. Any other stored value, including none,
			// takes the hero-index path.
			if (changeType == "UNIT")
			{
				this.is_unit = true;
				long sel_unit_no = MainDataManager.GetBattleManager().gll();
				UnitInfo unitInfo = MainDataManager.GetBattleManager().glv(sel_unit_no);
				// A lookup that returns null leaves the panel unchanged.
				if (unitInfo != null)
				{
					this.setFirstHero(unitInfo, unitInfo.JOB_IDX);
				}
			}
			else
			{
				this.is_unit = false;
				int heroIdx = PlayerPrefs.GetInt("JOB_CHANGE_HERO");
				UnitInfo unitInfo2 = MainDataManager.GetStageManager().ggz(heroIdx);
				if (unitInfo2 != null)
				{
					this.setFirstHero(unitInfo2, unitInfo2.JOB_IDX);
				}
			}
		}
	}

	public void setFirstHero(UnitInfo job_unit, int job_idx)
	{
		// isFirst lets initJobChange draw the tree even when the start job has no open follow-ups.
		this.isFirst = true;
		this.start_job_idx = job_idx;
		// Each session gets a new history list, so back() cannot return to a previous unit's jobs.
		this.jobIdxList = new List<int>();
		this.unit = new UnitInfo();
		this.job_unit = job_unit;
		MainDataManager.GetBattleManager().C(this.unit, job_unit);
		this.initJobChange(job_idx);
		this.setJobInfo(job_idx);
		this.TreeAllController.setUnit(job_unit);
	}

	public void setHero(int job_idx)
	{
		this.isFirst = false;
		this.initJobChange(job_idx);
		this.setJobInfo(job_idx);
	}

	/// <summary>
	/// Refreshes only the detail pane and buttons; the tree and jobIdxList stay as they are.
	/// </summary>
	public void setHeroInfo(int job_idx)
	{
		this.isFirst = false;
		this.setJobInfo(job_idx);
	}

	private void initJobChange(int job_idx)
	{
		A.SNB currentJob = MainDataManager.GetCharManager().gey(job_idx);
		A.SNB nextJob1 = MainDataManager.GetCharManager().gey(currentJob.NEXT_JOB_1);
		A.SNB nextJob2 = MainDataManager.GetCharManager().gey(currentJob.NEXT_JOB_2);
		A.SNB nextJob3 = MainDataManager.GetCharManager().gey(currentJob.NEXT_JOB_3);
		// Follow-up jobs marked OPEN_YN "N" are handled the same as missing ones.
		if (nextJob1 != null)
		{
			if (nextJob1.OPEN_YN == "N")
			{
				nextJob1 = null;
			}
		}
		if (nextJob2 != null)
		{
			if (nextJob2.OPEN_YN == "N")
			{
				nextJob2 = null;
			}
		}
		if (nextJob3 != null)
		{
			if (nextJob3.OPEN_YN == "N")
			{
				nextJob3 = null;
			}
		}
		// When no follow-up remains after the first draw, the tree is left as it is and nothing is
		// pushed, so focusing a final job keeps the current view.
		if (nextJob1 == null && nextJob2 == null && nextJob3 == null && !this.isFirst)
		{
			return;
		}
		// Example: NEXT_JOB_1 open, NEXT_JOB_2 marked "N" and NEXT_JOB_3 not found give nextCount
		// 1.
		int nextCount = 0;
		if (nextJob1 != null)
		{
			nextCount++;
		}
		if (nextJob2 != null)
		{
			nextCount++;
		}
		if (nextJob3 != null)
		{
			nextCount++;
		}
		this.jobIdxList.Add(job_idx);
		this.currentJobController.setJobInfo(this.unit, currentJob, this.start_job_idx);
		// Each of the three slots receives its job or null, so all three controllers must be
		// assigned.
		this.nextJobController[0].setJobInfo(this.unit, nextJob1);
		this.nextJobController[1].setJobInfo(this.unit, nextJob2);
		this.nextJobController[2].setJobInfo(this.unit, nextJob3);
		this.gridNext.Reposition();
		this.drawNodes(nextCount);
		// A start job with no follow-ups is shown alone, lower and at 1.3 scale; every other case
		// uses the standard position and scale.
		if (job_idx == this.start_job_idx && nextJob1 == null && nextJob2 == null && nextJob3 == null)
		{
			this.currentJobController.gameObject.transform.localPosition = new Vector3(0f, -125f, 0f);
			this.currentJobController.gameObject.transform.localScale = new Vector3(1.3f, 1.3f, 1f);
		}
		else
		{
			this.currentJobController.gameObject.transform.localPosition = new Vector3(0f, -250f, 0f);
			this.currentJobController.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		}
	}

	private void drawNodes(int next_cnt)
	{
		// Shows only the connector for the given count: next_cnt 2 activates NodeList[1] alone,
		// and 0 hides all three.
		for (int i = 0; i < 3; i++)
		{
			this.NodeList[i].SetActive(i + 1 == next_cnt);
		}
	}

	public void back()
	{
		// Example: history [10, 20, 30] removes 30 and 20 and redraws the tree on 20, which pushes
		// it back to give [10, 20]. It then focuses 30, so the view steps up one level while the
		// job shown before stays highlighted.
		if (this.jobIdxList.Count > 1)
		{
			GameLog.Print("BACK!!");
			int lastJobIdx = this.jobIdxList[this.jobIdxList.Count - 1];
			this.jobIdxList.RemoveAt(this.jobIdxList.Count - 1);
			int job_idx = this.jobIdxList[this.jobIdxList.Count - 1];
			this.jobIdxList.RemoveAt(this.jobIdxList.Count - 1);
			this.setHero(job_idx);
			this.setJobInfo(lastJobIdx);
		}
		else if (this.jobIdxList.Count == 1)
		{
			this.setJobInfo(this.jobIdxList[0]);
		}
	}

	public void setJobInfo(int job_idx)
	{
		this.job = MainDataManager.GetCharManager().gey(job_idx);
		this.sel_job_idx = job_idx;
		this.TierLabel.text = "TIER " + this.job.TIER;
		this.JobNameLabel.text = this.job.JOB_NAME;
		this.JobDescriptionLabel.text = this.job.DESCRIPTION;
		// The rank requirement is shown as a fraction of 6, so rank 3 gives 0.5.
		this.RequireRankSlider.sliderValue = this.job.REQUIRE_HERO_RANK / 6f;
		this.RequireLevelLabel.text = "/" + this.job.REQUIRE_HERO_LEVEL.ToString();
		UILabel levelLabel = this.UnitLevelLabel;
		string levelText;
		// A level below the requirement is wrapped in red colour markup: level 8 against a
		// requirement of 10 gives "[FF0000]8[-]".
		if (this.unit.LEVEL < this.job.REQUIRE_HERO_LEVEL)
		{
			levelText = "[FF0000]" + this.unit.LEVEL + "[-]";
		}
		else
		{
			levelText = this.unit.LEVEL.ToString();
		}
		levelLabel.text = levelText;
		// Shown again here because setButton hides it for a start job that has no follow-ups.
		this.RankLayer.SetActive(true);
		// The essence row appears only when both the essence index and the count are above zero.
		if (this.job.REQUIRE_ESSENCE_IDX > 0 && this.job.REQUIRE_ESSENCE_CNT > 0)
		{
			A.VMB essence = MainDataManager.GetStageManager().ghi(this.job.REQUIRE_ESSENCE_IDX);
			int oriCnt = MainDataManager.GetEquipCharManager().gox(this.job.REQUIRE_ESSENCE_IDX);
			this.RequireEssenceLayer.SetActive(true);
			this.RequireEssenceSprite.spriteName = essence.B;
			this.RequireEssenceCntLabel.text = "/" + this.job.REQUIRE_ESSENCE_CNT;
			UILabel ownCntLabel = this.RequireEssenceOwnCntLabel;
			string ownCntText;
			if (oriCnt < this.job.REQUIRE_ESSENCE_CNT)
			{
				ownCntText = "[FF0000]" + oriCnt + "[-]";
			}
			else
			{
				ownCntText = oriCnt.ToString();
			}
			ownCntLabel.text = ownCntText;
		}
		else
		{
			this.RequireEssenceLayer.SetActive(false);
		}
		this.setJobIcon(this.job.JOB_TYPE, this.job.JOB_IDX);
		this.currentJobController.setFocus2(job_idx, this.start_job_idx == job_idx);
		// Only follow-up cards that are currently active receive the focus.
		if (this.nextJobController[0].gameObject.activeSelf)
		{
			this.nextJobController[0].setFocus(job_idx);
		}
		if (this.nextJobController[1].gameObject.activeSelf)
		{
			this.nextJobController[1].setFocus(job_idx);
		}
		if (this.nextJobController[2].gameObject.activeSelf)
		{
			this.nextJobController[2].setFocus(job_idx);
		}
		// Runs last, once job holds the focused record, because the button logic reads it.
		this.setButton(job_idx);
	}

	private void setButton(int job_idx)
	{
		// Every button layer is hidden first, so at most one ends up visible.
		this.DisableBtnLayer.SetActive(false);
		this.ChangeBtnLayer.SetActive(false);
		this.CurrentBtnLayer.SetActive(false);
		this.ResetBtnLayer.SetActive(false);
		this.InstantBtnLayer.SetActive(false);
		if (!this.is_unit)
		{
			return;
		}
		// When the focused job differs from the start job, buttons appear only if it is a direct
		// follow-up of the start job; any other job leaves every button hidden.
		if (this.start_job_idx != job_idx)
		{
			A.SNB startJob = MainDataManager.GetCharManager().gey(this.start_job_idx);
			if (startJob.NEXT_JOB_1 == job_idx || startJob.NEXT_JOB_2 == job_idx || startJob.NEXT_JOB_3 == job_idx)
			{
				A.SNB nextJob = MainDataManager.GetCharManager().gey(job_idx);
				if (nextJob.OPEN_YN == "N")
				{
					return;
				}
				bool isEssence;
				if (nextJob.REQUIRE_ESSENCE_IDX > 0 && nextJob.REQUIRE_ESSENCE_CNT > 0)
				{
					int oriCnt = MainDataManager.GetEquipCharManager().gox(this.job.REQUIRE_ESSENCE_IDX);
					isEssence = (oriCnt >= nextJob.REQUIRE_ESSENCE_CNT);
				}
				else
				{
					isEssence = true;
				}
				// Rank and level are checked against job_unit; any failed requirement falls
				// through to the disabled button.
				if (nextJob.REQUIRE_HERO_RANK <= this.job_unit.RANK)
				{
					if (nextJob.REQUIRE_HERO_LEVEL <= this.job_unit.LEVEL)
					{
						if (nextJob.OPEN_YN == "Y" && isEssence)
						{
							// The change layer is shown only after the callback reports the gold
							// cost. The cost is stored for changeJob and formatted with grouping,
							// so 12500 becomes "12,500".
							MainDataManager.GetCharManager().B(this.job_unit.UNIT_SEQ, job_idx, delegate(int gold)
							{
								this.chg_gold = gold;
								this.jobChangeCostLabel.text = string.Format("{0:#,0}", gold);
								this.ChangeBtnLayer.SetActive(true);
							});
							return;
						}
					}
				}
				this.DisableBtnLayer.SetActive(true);
			}
		}
		else if (this.unit.HERO_TYPE == "HERO")
		{
			// When the start job itself is focused, a hero whose start job has no follow-ups (all
			// three zero) gets the reset button with the requirement rows hidden; otherwise the
			// current-job marker is shown.
			A.SNB currentJob = MainDataManager.GetCharManager().gey(this.start_job_idx);
			if (currentJob.NEXT_JOB_1 == 0 && currentJob.NEXT_JOB_2 == 0 && currentJob.NEXT_JOB_3 == 0)
			{
				this.RequireEssenceLayer.SetActive(false);
				this.LevelLayer.SetActive(false);
				this.RankLayer.SetActive(false);
				this.jobResetCostLabel.text = MainDataManager.GetStageManager().cjf.jobResetCost.ToString("n0");
				this.ResetBtnLayer.SetActive(true);
			}
			else
			{
				this.CurrentBtnLayer.SetActive(true);
			}
		}
		else
		{
			this.CurrentBtnLayer.SetActive(true);
		}
	}

	private void setJobIcon(int jobType, int jobIndex)
	{
		KR.B(this.JobIconSprite, jobType);
		this.setActiveSkillInfo(jobIndex);
		this.setPassiveSkillInfo(jobIndex);
		// Talent info comes from this.unit, not from the focused job, and is skipped when no
		// talent sprite is assigned.
		if (this.TalentSKillIconSprite != null)
		{
			this.TalentSkillNameLabel.text = this.unit.TALENT_NAME;
			KR.B(this.TalentSKillIconSprite, (UISprite)null, this.unit.TALENT_IDX);
		}
	}

	private void setActiveSkillInfo(int jobIndex)
	{
		A.SNB jobInfo = MainDataManager.GetCharManager().gey(jobIndex);
		A.XNB skill = MainDataManager.GetCharManager().B(jobInfo.ACTIVE_SKILL_IDX);
		KR.C(this.ActiveSKillIconSprite, jobIndex);
		// A skill whose SKILL_IDX is 0 hides its icon and shows a fixed placeholder name.
		if (skill.SKILL_IDX == 0)
		{
			this.ActiveSKillIconSprite.gameObject.SetActive(false);
			this.ActiveSkillNameLabel.text = MR.B("기술없음");
		}
		else
		{
			this.ActiveSKillIconSprite.gameObject.SetActive(true);
			this.ActiveSkillNameLabel.text = skill.SKILL_NAME;
		}
	}

	private void setPassiveSkillInfo(int jobIndex)
	{
		A.SNB jobInfo = MainDataManager.GetCharManager().gey(jobIndex);
		A.XNB skill = MainDataManager.GetCharManager().C(jobInfo.PASSIVE_SKILL_IDX);
		KR.D(this.PassiveSKillIconSprite, jobIndex);
		// Kept for showPassiveSkillInfo, which opens the popup for this index.
		this.passive_skill_idx = jobInfo.PASSIVE_SKILL_IDX;
		if (skill.SKILL_IDX == 0)
		{
			this.PassiveSKillIconSprite.gameObject.SetActive(false);
			this.PassiveSkillNameLabel.text = MR.B("기술없음");
		}
		else
		{
			this.PassiveSKillIconSprite.gameObject.SetActive(true);
			this.PassiveSkillNameLabel.text = skill.SKILL_NAME;
		}
	}

	public void showSkillInfo()
	{
	}

	public void changeJob()
	{
		// Returns with a toast when JR.B rejects chg_gold. chg_gold comes from the cost callback
		// in setButton, so the change button must have been shown first.
		if (!JR.B("GOLD", this.chg_gold))
		{
			MainViewController.ToastAlert(JR.B("GOLD"));
			return;
		}
		long sel_unit_no = MainDataManager.GetBattleManager().gll();
		// bUnit is filled before the request and later passed to the result screen along with the
		// new job index.
		this.bUnit = new UnitInfo();
		UnitInfo unitInfo = MainDataManager.GetBattleManager().glv(sel_unit_no);
		MainDataManager.GetBattleManager().C(this.bUnit, unitInfo);
		MainDataManager.GetCharManager().B(sel_unit_no, this.job.JOB_IDX, new System.Action<VLB>(this.cbChangeJob));
	}

	public void instantChangeJob()
	{
		string text = MR.B("전직재료 대신 보석을 사용하여 전직하시겠습니까?");
		GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(text, new MainViewController.confirmCallBack(this.confirmInstantChangeJob));
	}

	/// <summary>
	/// Same flow as changeJob but without the gold check and through a different request; the
	/// stored callback runs when the reply arrives.
	/// </summary>
	public void changeJob2(System.Action cb)
	{
		this.tuto_cb = cb;
		long sel_unit_no = MainDataManager.GetBattleManager().gll();
		this.bUnit = new UnitInfo();
		UnitInfo unitInfo = MainDataManager.GetBattleManager().glv(sel_unit_no);
		MainDataManager.GetBattleManager().C(this.bUnit, unitInfo);
		MainDataManager.GetCharManager().C(sel_unit_no, this.job.JOB_IDX, new System.Action<VLB>(this.cbChangeJob2));
	}

	public void cbChangeJob(VLB ret)
	{
		// On success the result screen is created and unit data is requested again, and
		// cbLoadUnits then refreshes the hero popup.
		if (ret.RESULT)
		{
			GameObject original = (GameObject)Object.Instantiate(Resources.Load("Screen/Screen_Jobchange", typeof(GameObject)));
			original.GetComponent<JobChangeScreenController>().setUnit(this.bUnit, this.job.JOB_IDX);
			MainDataManager.GetBattleManager().B(new System.Action<VLB>(this.cbLoadUnits));
		}
		else if (!ret.RESULT)
		{
			// Only a NET_ERROR failure is followed up, by fetching the selected unit again; other
			// failures end here.
			if (ret.RESULT_CODE == "NET_ERROR")
			{
				long no = MainDataManager.GetBattleManager().gll();
				MainDataManager.GetBattleManager().B(no, new System.Action<UnitInfo>(this.cbReloadUnit));
			}
		}
	}

	public void cbChangeJob2(VLB ret)
	{
		// tuto_cb runs before the shared handling, whatever the result.
		this.tuto_cb();
		this.cbChangeJob(ret);
	}

	public void cbLoadUnits(VLB ret)
	{
		// Tells the hero popup objects to reload their unit and rebuild their layers.
		RR.B("Camera/04_Team/99_Popup/Popup_Hero").SendMessage("reloadUnit");
		RR.B("Popup_Hero").SendMessage("initLayer");
	}

	private void showActiveSkillInfo()
	{
		// Each skill popup is created under Camera at z -100000 and tracked in skillInfoLayer so
		// closeSkillInfo can remove it.
		this.skillInfoLayer = (GameObject)Object.Instantiate(Resources.Load("Skill/Popup_Skill", typeof(GameObject)));
		this.skillInfoLayer.transform.parent = GameObject.Find("Camera").transform;
		this.skillInfoLayer.transform.localPosition = new Vector3(0f, 0f, -100000f);
		this.skillInfoLayer.transform.localScale = new Vector3(1f, 1f, 1f);
		SkillInfoController component = this.skillInfoLayer.GetComponent<SkillInfoController>();
		UnitInfo unitInfo = new UnitInfo();
		MainDataManager.GetBattleManager().C(unitInfo, this.unit);
		// The preview unit takes the focused job and a level-1 active skill, so the popup
		// describes that job and not the unit's own.
		unitInfo.JOB_IDX = this.sel_job_idx;
		unitInfo.ACTIVE_SKILL_IDX = unitInfo.JOB.ACTIVE_SKILL_IDX;
		unitInfo.ACTIVE_SKILL_LV = 1;
		component.setUnitActiveSkillInfo(unitInfo);
	}

	private void showPassiveSkillInfo()
	{
		this.skillInfoLayer = (GameObject)Object.Instantiate(Resources.Load("Skill/Popup_Skill", typeof(GameObject)));
		this.skillInfoLayer.transform.parent = GameObject.Find("Camera").transform;
		this.skillInfoLayer.transform.localPosition = new Vector3(0f, 0f, -100000f);
		this.skillInfoLayer.transform.localScale = new Vector3(1f, 1f, 1f);
		SkillInfoController component = this.skillInfoLayer.GetComponent<SkillInfoController>();
		UnitInfo unitInfo = new UnitInfo();
		MainDataManager.GetBattleManager().C(unitInfo, this.unit);
		unitInfo.JOB_IDX = this.sel_job_idx;
		// Uses passive_skill_idx, saved by setPassiveSkillInfo, at level 1.
		component.setUnitPassiveSkillInfo(this.passive_skill_idx, 1, unitInfo);
	}

	private void showTalentSkillInfo()
	{
		this.skillInfoLayer = (GameObject)Object.Instantiate(Resources.Load("Skill/Popup_Skill", typeof(GameObject)));
		this.skillInfoLayer.transform.parent = GameObject.Find("Camera").transform;
		this.skillInfoLayer.transform.localPosition = new Vector3(0f, 0f, -100000f);
		this.skillInfoLayer.transform.localScale = new Vector3(1f, 1f, 1f);
		this.skillInfoLayer.GetComponent<SkillInfoController>().setUnitTalentInfo(this.unit);
	}

	public void closeSkillInfo()
	{
		Object.Destroy(this.skillInfoLayer);
	}

	public void showMaterial()
	{
		// Describes the focused job's essence requirement as an ESSENCE reward for the material
		// popup.
		RewardInfo material = new RewardInfo();
		material.REWARD_TYPE = "ESSENCE";
		material.REWARD_VALUE = this.job.REQUIRE_ESSENCE_IDX;
		material.REWARD_CNT = this.job.REQUIRE_ESSENCE_CNT;
		this.MaterialPopupLayer.SetActive(true);
		this.MaterialPopupLayer.SendMessage("setMaterial", material);
	}

	private void resetJob()
	{
		int cost = MainDataManager.GetStageManager().cjf.jobResetCost;
		// The _CNT_ placeholder in the prompt is replaced by the current reset cost.
		string text = MR.B("보석 _CNT_개를 사용하여 직업을 초기 직업으로 리셋하겠습니까?").Replace("_CNT_", cost.ToString());
		GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(text, delegate
		{
			// The gem check happens after confirmation; a shortfall shows a toast and sends no
			// request.
			if (!JR.B("GEM", cost))
			{
				MainViewController.ToastAlert(MR.B("보석이 부족합니다."));
				return;
			}
			MainDataManager.GetCharManager().B(this.unit.UNIT_SEQ, new System.Action<VLB>(this.cbResetJob));
		});
	}

	private void cbResetJob(VLB r)
	{
		// A failed reset only shows a toast; on success both this panel and the hero popup are
		// hidden.
		if (!r.RESULT)
		{
			MainViewController.ToastAlert(MR.B("직업 초기화 중 오류가 발생하였습니다."));
			return;
		}
		base.gameObject.SetActive(false);
		GameObject.Find("Camera/04_Team/99_Popup/Popup_Hero").gameObject.SetActive(false);
	}

	private void closePopup()
	{
		base.gameObject.SetActive(false);
	}

	private void confirmInstantChangeJob()
	{
		// Mirrors changeJob, but checks inst_gem against GEM and sends the request through D;
		// results go to cbChangeJob.
		if (!JR.B("GEM", this.inst_gem))
		{
			MainViewController.ToastAlert(JR.B("GEM"));
			return;
		}
		long sel_unit_no = MainDataManager.GetBattleManager().gll();
		this.bUnit = new UnitInfo();
		UnitInfo unitInfo = MainDataManager.GetBattleManager().glv(sel_unit_no);
		MainDataManager.GetBattleManager().C(this.bUnit, unitInfo);
		MainDataManager.GetCharManager().D(sel_unit_no, this.job.JOB_IDX, new System.Action<VLB>(this.cbChangeJob));
	}

	private void cbReloadUnit(UnitInfo unitInfo)
	{
		MainDataManager.GetEquipCharManager().B(MEB.VBB.C);
		// If the reloaded unit already holds the requested job, the change took effect despite the
		// network error, so the success screen is shown.
		if (unitInfo.JOB_IDX == this.job.JOB_IDX)
		{
			GameObject original = (GameObject)Object.Instantiate(Resources.Load("Screen/Screen_Jobchange", typeof(GameObject)));
			original.GetComponent<JobChangeScreenController>().setUnit(this.bUnit, this.job.JOB_IDX);
			MainDataManager.GetBattleManager().B(new System.Action<VLB>(this.cbLoadUnits));
		}
	}
}
