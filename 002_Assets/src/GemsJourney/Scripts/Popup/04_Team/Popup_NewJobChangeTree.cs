/*
 * Drives the job-change panel for one unit or hero: it shows the selected job's name, description,
 * rank and level requirements, required essence and skills, and decides which action button
 * appears. startLoad picks the subject from the PlayerPrefs key "JOB_CHANGE_TYPE": "UNIT" reads
 * the unit through GetBattleManager().gll, and any other value reads the hero index stored under
 * "JOB_CHANGE_HERO". setFirstHero then records the starting job, fills the panel and hands the
 * unit to TreeAllController. Every later redraw goes through setJobInfo, which stores the shown
 * job in job and sel_job_idx and ends in setButton. The change, instant-change and tutorial
 * actions copy the leader unit into bUnit before sending their request, and cbChangeJob uses that
 * pre-change copy to open the job-change screen and then reloads the hero popup.
 */
using UnityEngine;
using System.Collections.Generic;
using A;

public class NewJobChangeTreeController : MonoBehaviour {
	public UISprite		JobIconSprite;
	public UILabel		JobNameLabel;
	public UILabel		JobDescriptionLabel;

	public UISlider		RequireRankSlider;
	public UILabel		RequireLevelLabel;
	public UILabel		UnitLevelLabel;

    public GameObject   LevelLayer;
    public GameObject RankLayer;

    public GameObject   RequireEssenceLayer;
    public UISprite		RequireEssenceSprite;
	public UILabel		RequireEssenceCntLabel;
	public UILabel		RequireEssenceOwnCntLabel;

	public UISprite		ActiveSKillIconSprite;
	public UILabel		ActiveSkillNameLabel;
	public UISprite		PassiveSKillIconSprite;
	public UILabel		PassiveSkillNameLabel;

	public UILabel		jobChangeCostLabel;
    public UILabel      jobResetCostLabel;
	public UILabel		instantCostLabel;

	public UIGrid		gridNext;

	public GameObject	DisableBtnLayer;
	public GameObject	NoMaterialBtnLayer;
	public GameObject	CurrentBtnLayer;
	public GameObject	ChangeBtnLayer;
    public GameObject   ResetBtnLayer;
	public GameObject	InstantBtnLayer;

	public GameObject	MaterialPopupLayer;

	public JobTreeAllController	 TreeAllController;

	/// <summary>
	/// False in hero mode, where setButton leaves every action button hidden.
	/// </summary>
	private bool	   is_unit = true;
	/// <summary>
	/// Job the unit held when the panel opened; setButton compares each selection against it.
	/// </summary>
	private int		   start_job_idx;
	private UnitInfo   job_unit;
	private UnitInfo   unit;
	private A.SNB   job;
	/// <summary>
	/// Gold cost last delivered to setButton; changeJob checks the player's gold against it, so it
	/// stays 0 until a cost arrives or the tutorial path sets it.
	/// </summary>
	private int		   chg_gold;
	private int		   inst_gem;
	private int		   sel_job_idx;
	private int		   passive_skill_idx;
    /// <summary>
    /// Copy of the leader unit taken just before a change request, handed to the job-change screen
    /// as the state before the change.
    /// </summary>
    private UnitInfo bUnit;

    private System.Action tuto_cb;

    private GameObject skillInfoLayer;

    /// <summary>
    /// Set only by startLoad; the value "UNIT" switches the requirement labels to the
    /// owned-versus-required format.
    /// </summary>
    private string JOB_CHANGE_TYPE = string.Empty;

    public void OnEnable() {
    }

	/// <summary>
	/// Hands reloadInfo to GetBattleManager().B together with this gameObject, so each call to it
	/// redraws whichever job sel_job_idx holds.
	/// </summary>
	void Start() {
        MainDataManager.GetBattleManager().B(A.TBB.HZ.C, gameObject, new A.TBB.IZ(reloadInfo));
    }

    void startLoad() {
        // Skipped while the popup is inactive, so no labels are filled for a hidden panel.
        if (gameObject.activeSelf == true) {
            JOB_CHANGE_TYPE = PlayerPrefs.GetString("JOB_CHANGE_TYPE");
            
            if (JOB_CHANGE_TYPE == "UNIT") {
                is_unit = true;

                //해당 유닛 정보 셋팅
                long index = MainDataManager.GetBattleManager().gll();
                UnitInfo unitInfo = MainDataManager.instance.getUnitInfo(index);

                if (unitInfo != null) {
                    setFirstHero(unitInfo, unitInfo.JOB_IDX);
                }
            } else {
                is_unit = false;
                int heroIndex = PlayerPrefs.GetInt("JOB_CHANGE_HERO");
                //해당 유닛 정보 셋팅
                UnitInfo heroUnit = MainDataManager.GetStageManager().ggz(heroIndex);
                if (heroUnit != null) {
                    setFirstHero(heroUnit, heroUnit.JOB_IDX);
                }
            }
        }
    }

    /// <summary>
    /// start_job_idx must be set before setJobInfo because setButton compares the shown job with
    /// it, and unit must be filled first too, since setJobInfo reads unit.LEVEL.
    /// </summary>
    public void setFirstHero(UnitInfo job_unit, int job_idx) {
        start_job_idx = job_idx;
		// unit is a separate UnitInfo passed with job_unit to GetBattleManager().C; labels and
		// skill previews read unit, while setButton checks rank and level on job_unit.
		unit = new UnitInfo();
		this.job_unit = job_unit;
		MainDataManager.GetBattleManager().C (unit, job_unit);

		initJobChange(job_idx);
		setJobInfo(job_idx);
		TreeAllController.setUnit(job_unit);
    }

    /// <summary>
    /// setHero and setHeroInfo redraw for another job without touching start_job_idx, so buttons
    /// are still judged against the starting job.
    /// </summary>
    public void setHero(int job_idx) {
		initJobChange(job_idx);
		setJobInfo(job_idx);
    }

    public void setHeroInfo(int job_idx) {
		setJobInfo(job_idx);
    }

	void initJobChange(int job_idx) {
	}
	
	void reloadInfo() {
		setJobInfo (sel_job_idx);
	}
	
	/// <summary>
	/// job and sel_job_idx keep the shown job for reloadInfo, showMaterial, the skill previews and
	/// the change requests.
	/// </summary>
	public void setJobInfo(int job_idx) {
		job = MainDataManager.GetCharManager().gey(job_idx);
		sel_job_idx = job_idx;
		JobNameLabel.text = job.JOB_NAME;
		JobDescriptionLabel.text = job.DESCRIPTION;
		
		// The bar fills by the required rank over 6, so a required rank of 3 gives 0.5.
		RequireRankSlider.sliderValue = job.REQUIRE_HERO_RANK / 6f;
        SR.B(RequireRankSlider, unit);

        // In unit mode the requirement gets a leading slash and the unit's own level sits beside
        // it, wrapped in the NGUI color tag [FF0000]...[-] when too low: level 25 against 30 shows
        // "[FF0000]25[-]" next to "/30". In hero mode only the requirement is shown.
        if (JOB_CHANGE_TYPE == "UNIT") {
            RequireLevelLabel.text = "/" + job.REQUIRE_HERO_LEVEL;
            UILabel label = UnitLevelLabel;
            if (unit.LEVEL < job.REQUIRE_HERO_LEVEL) {
                label.text = "[FF0000]" + unit.LEVEL + "[-]";
            } else {
                label.text = unit.LEVEL.ToString();
            }
        } else {
            RequireLevelLabel.text = job.REQUIRE_HERO_LEVEL.ToString();
            UnitLevelLabel.text = string.Empty;
        }

        RankLayer.SetActive(true);


		// The essence row appears only when both the essence index and count are positive; the
		// owned count follows the same red rule as the level.
		if (job.REQUIRE_ESSENCE_IDX > 0 && job.REQUIRE_ESSENCE_CNT > 0) {
			A.VMB essence = MainDataManager.GetStageManager().ghi(job.REQUIRE_ESSENCE_IDX);
			int count = MainDataManager.GetEquipCharManager().gox(job.REQUIRE_ESSENCE_IDX);
			
			RequireEssenceLayer.SetActive(true);
			RequireEssenceSprite.spriteName = essence.ICON;

            if (JOB_CHANGE_TYPE == "UNIT") {
                RequireEssenceCntLabel.text = "/" + job.REQUIRE_ESSENCE_CNT;
                
                UILabel label = RequireEssenceOwnCntLabel;
                if (count < job.REQUIRE_ESSENCE_CNT) {
                    label.text = "[FF0000]" + count + "[-]";
                } else {
                    label.text = count.ToString();
                }
            } else {
                RequireEssenceCntLabel.text = job.REQUIRE_ESSENCE_CNT.ToString();
                RequireEssenceOwnCntLabel.text = string.Empty;
            }
		} else {
			RequireEssenceLayer.SetActive(false);
		}
		
		setJobIcon(job.JOB_TYPE, job.JOB_IDX);
		setButton(job_idx);
	}

	/// <summary>
	/// All six button layers are hidden first and each path below turns on at most one, so the
	/// previous selection's button is cleared.
	/// </summary>
	void setButton(int job_idx) {
        DisableBtnLayer.SetActive(false);
        NoMaterialBtnLayer.SetActive(false);
        ChangeBtnLayer.SetActive(false);
        CurrentBtnLayer.SetActive(false);
		ResetBtnLayer.SetActive(false);
        InstantBtnLayer.SetActive(false);

        if (is_unit == false) {
            return;
        }

        // Only jobs listed as NEXT_JOB_1, 2 or 3 of the starting job can get a button; any other
        // job, or one with OPEN_YN "N", leaves them all hidden.
        if (start_job_idx != job_idx) {
			A.SNB now_job = MainDataManager.GetCharManager().gey(start_job_idx);
			if (now_job.NEXT_JOB_1 == job_idx || now_job.NEXT_JOB_2 == job_idx || now_job.NEXT_JOB_3 == job_idx) {
				A.SNB select_job = MainDataManager.GetCharManager().gey(job_idx);
				
				if (select_job.OPEN_YN == "N") {
					return;
				}
				
                //정예 획득 조건을 만족하면 계산하면 true, 못하면 false
				bool essence_possible = false;
				// A job with no essence requirement counts as having enough.
				if (select_job.REQUIRE_ESSENCE_IDX > 0 && select_job.REQUIRE_ESSENCE_CNT > 0) {
					int count = MainDataManager.GetEquipCharManager().gox(job.REQUIRE_ESSENCE_IDX);
					essence_possible = count >= select_job.REQUIRE_ESSENCE_CNT;
				} else {
					essence_possible = true;
				}
				
                // Rank is checked first, then level, then open state together with essence;
                // failing rank or level shows DisableBtnLayer.
                if (select_job.REQUIRE_HERO_RANK <= job_unit.RANK) {
                    if (select_job.REQUIRE_HERO_LEVEL <= job_unit.LEVEL) {
						if (select_job.OPEN_YN == "Y" && essence_possible) {
                            bool isTutorialQuest = false;
                            isTutorialQuest = checkQuest();
							// On the tutorial quest the change is free and the button shows at
							// once; otherwise the cost comes from GetCharManager().B and the
							// button appears only when its callback runs, with 12500 formatted by
							// {0:#,0} as "12,500".
							if (isTutorialQuest == true) {
                                chg_gold = 0;
                                jobChangeCostLabel.text = string.Format("{0:#,0}", 0);
                                ChangeBtnLayer.SetActive(true);
                            } else {
                                MainDataManager.GetCharManager().B (
                                    job_unit.UNIT_SEQ, job_idx,
                                    delegate(int gold) {
                                        chg_gold = gold;
                                        jobChangeCostLabel.text = string.Format("{0:#,0}", gold);
                                        ChangeBtnLayer.SetActive(true);
                                    }
                                );
                            }
						} else {
							// Reached with rank and level already met, so this gives
							// NoMaterialBtnLayer when the job is open but essence is short, and
							// DisableBtnLayer for any OPEN_YN other than "Y".
							if (select_job.REQUIRE_HERO_RANK <= job_unit.RANK) {
                                if (select_job.REQUIRE_HERO_LEVEL <= job_unit.LEVEL) {
									if (select_job.OPEN_YN == "Y") {
										NoMaterialBtnLayer.SetActive(true);
									} else {
										DisableBtnLayer.SetActive(true);
									}
								} else {
									DisableBtnLayer.SetActive(true);
								}
							} else {
								DisableBtnLayer.SetActive(true);
							}
						}
					} else {
						DisableBtnLayer.SetActive(true);
					}
				} else {
					DisableBtnLayer.SetActive(true);
				}
			}
		} else {
			// On the starting job itself, a HERO-type unit whose job is tier 4 with no next jobs
			// gets the reset button, its cost from jobResetCost grouped by "n0"; every other case
			// shows the current-job layer.
			if (unit.HERO_TYPE == "HERO") {
				A.SNB now_job = MainDataManager.GetCharManager().gey(start_job_idx);
				if (now_job.NEXT_JOB_1 == 0 && now_job.NEXT_JOB_2 == 0 && now_job.NEXT_JOB_3 == 0 && now_job.TIER == 4) {
					jobResetCostLabel.text = MainDataManager.GetStageManager().cjf.jobResetCost.ToString("n0");
					ResetBtnLayer.SetActive(true);
				} else {
					CurrentBtnLayer.SetActive(true);
				}
			} else {
				CurrentBtnLayer.SetActive(true);
			}
		}
	}

    /// <summary>
    /// The job icon comes from the job type, but both skill rows are refreshed from the job index.
    /// </summary>
    private void setJobIcon(int jobType, int jobIndex) {
        KR.B(JobIconSprite, jobType);
        setActiveSkillInfo(jobIndex);
		setPassiveSkillInfo (jobIndex);
    }

	void setActiveSkillInfo(int jobIndex) {
		A.SNB job = MainDataManager.GetCharManager().gey(jobIndex);
		A.XNB skill = MainDataManager.GetCharManager().B(job.ACTIVE_SKILL_IDX);
		KR.C (ActiveSKillIconSprite, jobIndex);
		// SKILL_IDX 0 marks a job without this skill: the icon is hidden and the label takes MR.B
		// of the fixed text.
		if (skill.SKILL_IDX == 0) {
			ActiveSKillIconSprite.gameObject.SetActive(false);
			ActiveSkillNameLabel.text = MR.B("기술없음");
		} else {
			ActiveSKillIconSprite.gameObject.SetActive(true);
			ActiveSkillNameLabel.text = skill.SKILL_NAME;
		}
	}

	void setPassiveSkillInfo(int jobIndex) {
		A.SNB job = MainDataManager.GetCharManager().gey(jobIndex);
		A.XNB skill = MainDataManager.GetCharManager().C(job.PASSIVE_SKILL_IDX);
		KR.D (PassiveSKillIconSprite, jobIndex);
		// Kept for showPassiveSkillInfo, which previews this skill at level 1.
		passive_skill_idx = job.PASSIVE_SKILL_IDX;
		if (skill.SKILL_IDX == 0) {
			PassiveSKillIconSprite.gameObject.SetActive(false);
			PassiveSkillNameLabel.text = MR.B("기술없음");
		} else {
			PassiveSKillIconSprite.gameObject.SetActive(true);
			PassiveSkillNameLabel.text = skill.SKILL_NAME;
		}
	}

	public void showSkillInfo() {
	}

	void showActiveSkillInfo() {
        // Each preview instantiates the Popup_Skill prefab under the "Camera" object at z -100000
        // and scale 1; skillInfoLayer holds only the latest one, which closeSkillInfo destroys.
        skillInfoLayer = Instantiate(Resources.Load("Skill/Popup_Skill", typeof(GameObject))) as GameObject;
		skillInfoLayer.transform.parent = GameObject.Find("Camera").transform;
		skillInfoLayer.transform.localPosition = new Vector3(0f, 0f, -100000f);
		skillInfoLayer.transform.localScale = new Vector3(1f, 1f, 1f);
		SkillInfoController skillController = skillInfoLayer.GetComponent<SkillInfoController>();
		// The preview works on a copy of unit switched to the selected job, with that job's active
		// skill at level 1, so unit itself is left as it was.
		UnitInfo new_unit = new UnitInfo();
		MainDataManager.GetBattleManager().C(new_unit, unit);
		new_unit.JOB_IDX = sel_job_idx;
		new_unit.ACTIVE_SKILL_IDX = new_unit.JOB.ACTIVE_SKILL_IDX;
		new_unit.ACTIVE_SKILL_LV = 1;
		skillController.setUnitActiveSkillInfo(new_unit);
	}
	
	void showPassiveSkillInfo() {
        skillInfoLayer = Instantiate(Resources.Load("Skill/Popup_Skill", typeof(GameObject))) as GameObject;
		skillInfoLayer.transform.parent = GameObject.Find("Camera").transform;
		skillInfoLayer.transform.localPosition = new Vector3(0f, 0f, -100000f);
		skillInfoLayer.transform.localScale = new Vector3(1f, 1f, 1f);
		SkillInfoController skillController = skillInfoLayer.GetComponent<SkillInfoController>();
		UnitInfo new_unit = new UnitInfo();
		MainDataManager.GetBattleManager().C(new_unit, unit);
		new_unit.JOB_IDX = sel_job_idx;
		skillController.setUnitPassiveSkillInfo(passive_skill_idx, 1, new_unit);
	}

	void showTalentSkillInfo() {
        skillInfoLayer = Instantiate(Resources.Load("Skill/Popup_Skill", typeof(GameObject))) as GameObject;
		skillInfoLayer.transform.parent = GameObject.Find("Camera").transform;
		skillInfoLayer.transform.localPosition = new Vector3(0f, 0f, -100000f);
		skillInfoLayer.transform.localScale = new Vector3(1f, 1f, 1f);
		SkillInfoController skillController = skillInfoLayer.GetComponent<SkillInfoController>();
		// The talent preview passes unit directly rather than a copy switched to the selected job.
		skillController.setUnitTalentInfo(unit);
	}

	public void closeSkillInfo() {
		Destroy(skillInfoLayer);
	}

	/// <summary>
	/// Opens the material popup for the shown job's essence requirement, sent as an ESSENCE reward
	/// carrying the required index and count.
	/// </summary>
	public void showMaterial() {
		RewardInfo reward = new RewardInfo();
		reward.REWARD_TYPE = "ESSENCE";
		reward.REWARD_VALUE = job.REQUIRE_ESSENCE_IDX;
		reward.REWARD_CNT = job.REQUIRE_ESSENCE_CNT;
		MaterialPopupLayer.SetActive(true);
		MaterialPopupLayer.SendMessage("setMaterial", reward);
	}

	void resetJob() {
        int cost = MainDataManager.GetStageManager().cjf.jobResetCost;
		// The confirmation text has _CNT_ replaced by the reset cost; the gem check and the reset
		// request run only after the player confirms.
		string str = MR.B("보석 _CNT_개를 사용하여 직업을 초기 직업으로 리셋하겠습니까?").Replace ("_CNT_", cost.ToString());
		GameObject.Find ("00_Common").GetComponent<MainViewController> ().confirm (str, delegate() {
            if (JR.B("GEM", cost) == false) {
                MainViewController.ToastAlert(MR.B("보석이 부족합니다."));
                return;
            }
            MainDataManager.GetCharManager().B(unit.UNIT_SEQ, cbResetJob);
        });
    }

    /// <summary>
    /// On success both this panel and Popup_Hero are closed; on failure a toast is shown and both
    /// stay open.
    /// </summary>
    void cbResetJob(VLB r) {
        if (r.RESULT == false) {
            MainViewController.ToastAlert(MR.B("직업 초기화 중 오류가 발생하였습니다."));
            return;
        }
        gameObject.SetActive(false);
        GameObject.Find("Camera/04_Team/99_Popup/Popup_Hero").gameObject.SetActive(false);
    }

	void closePopup() {
		gameObject.SetActive(false);
	}

	void confirmInstantChangeJob() {
		if (!JR.B("GEM", inst_gem)) {
			MainViewController.ToastAlert(JR.B("GEM"));
			return;
		}
		// As in changeJob, bUnit is copied from the leader unit before the request so the result
		// screen can show the state before the change.
		long index = MainDataManager.GetBattleManager().gll();
        bUnit = new UnitInfo();
        UnitInfo unitInfo = MainDataManager.instance.getUnitInfo(index);
        MainDataManager.GetBattleManager().C(bUnit, unitInfo);
        MainDataManager.GetCharManager().D(index, job.JOB_IDX, cbChangeJob);
    }
	
	public void changeJob() {
        // A unit with training data cannot change jobs; the gold check then uses chg_gold from
        // setButton, which is 0 on the tutorial path.
        UserTraining train = MainDataManager.instance.getTrainingData(unit.UNIT_SEQ);

        if (train != null) {
            MainViewController.ToastAlert(MR.B("훈련 중에는 이용할 수 없습니다."));
            return;
        }

        if (!JR.B("GOLD", chg_gold)) {
            MainViewController.ToastAlert(JR.B("GOLD"));
            return;
        }

        long leaderSeq = MainDataManager.GetBattleManager().gll();
        bUnit = new UnitInfo();
        UnitInfo unitInfo1 = MainDataManager.instance.getUnitInfo(leaderSeq);
        MainDataManager.GetBattleManager().C(bUnit, unitInfo1);

        // The tutorial quest uses GetCharManager().C and the normal change uses B; both report to
        // cbChangeJob.
        if (checkQuest() == true) {
            MainDataManager.GetCharManager().C(leaderSeq, job.JOB_IDX, cbChangeJob);
        } else {
            MainDataManager.GetCharManager().B(leaderSeq, job.JOB_IDX, cbChangeJob);
        }
    }

    /// <summary>
    /// True only when a "TutorialManager" object exists and the open-content list for the highest
    /// stage index has an entry of type "JOB_CHANGE"; an empty list gives false.
    /// </summary>
    private bool checkQuest() {
        int stageMaxIdx = MainDataManager.instance.getStageMaxIndex();

        List<ContentOpenInfo> baseChallengeList = MainDataManager.GetStageManager().ghx(stageMaxIdx);
        bool isTutorialQuest = false;
        foreach (ContentOpenInfo item in baseChallengeList) {
            if (item.OPEN_TYPE == "JOB_CHANGE") {
                isTutorialQuest = true;
                break;
            }
        }

        return GameObject.Find("TutorialManager") != null && isTutorialQuest;
    }

    public void instantChangeJob() {
        string str = MR.B("전직재료 대신 보석을 사용하여 전직하시겠습니까?");
        GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(str, confirmInstantChangeJob);
    }

    /// <summary>
    /// Tutorial entry point: stores cb, skips the training and gold checks, and sends the tutorial
    /// request whose result goes to cbChangeJob2.
    /// </summary>
    public void changeJob2(System.Action cb) {
        tuto_cb = cb;
        long leaderSeq = MainDataManager.GetBattleManager().gll();
        bUnit = new UnitInfo();
        UnitInfo unitInfo = MainDataManager.instance.getUnitInfo(leaderSeq);
        MainDataManager.GetBattleManager().C(bUnit, unitInfo);
        MainDataManager.GetCharManager().C(leaderSeq, job.JOB_IDX, cbChangeJob2);
    }

    /// <summary>
    /// On success the job-change screen gets the pre-change copy bUnit and the new job index, then
    /// GetBattleManager().B is asked to run cbLoadUnits. A "NET_ERROR" result re-reads the leader
    /// unit into cbAbilityUnit; any other failure only shows a toast.
    /// </summary>
    public void cbChangeJob(VLB ret) {
        if (ret.RESULT) {
            GameObject ob = Instantiate(Resources.Load("Screen/Screen_Jobchange", typeof(GameObject))) as GameObject;
            ob.GetComponent<JobChangeScreenController>().setUnit(bUnit, job.JOB_IDX);
            MainDataManager.GetBattleManager().B(new System.Action<VLB>(cbLoadUnits));
        } else {
            if (!ret.RESULT && ret.RESULT_CODE == "NET_ERROR") {
                long index = MainDataManager.GetBattleManager().gll();
                MainDataManager.GetBattleManager().B(index, new System.Action<UnitInfo>(cbAbilityUnit));
            } else {
                MainViewController.ToastAlert(MR.B("처리 중 오류가 발생하였습니다."));
            }
		}
	}

	public void cbChangeJob2(VLB ret) {
        // tuto_cb runs before the result is handled, whether the change succeeded or not.
        tuto_cb();
		cbChangeJob(ret);
	}

    /// <summary>
    /// Sends reloadUnit and initLayer messages so the hero popup reflects the changed unit.
    /// </summary>
    public void cbLoadUnits(VLB ret) {
        RR.B("Camera/04_Team/99_Popup/Popup_Hero").SendMessage("reloadUnit");
        RR.B("Popup_Hero").SendMessage("initLayer");
    }

    /// <summary>
    /// After a network error the screen is shown only if the re-read unit already holds the target
    /// job, so a change that did go through is still displayed.
    /// </summary>
    void cbAbilityUnit(UnitInfo unitInfo) {
        MainDataManager.GetEquipCharManager().B(MEB.VBB.C);
        if (unitInfo.JOB_IDX == job.JOB_IDX) {
            GameObject ob = Instantiate(Resources.Load("Screen/Screen_Jobchange", typeof(GameObject))) as GameObject;
            ob.GetComponent<JobChangeScreenController>().setUnit(bUnit, job.JOB_IDX);
            MainDataManager.GetBattleManager().B(new System.Action<VLB>(cbLoadUnits));
        }
    }

}
