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

	private bool	   is_unit = true;
	private int		   start_job_idx;
	private UnitInfo   job_unit;
	private UnitInfo   unit;
	private A.SNB   job;
	private int		   chg_gold;
	private int		   inst_gem;
	private int		   sel_job_idx;
	private int		   passive_skill_idx;
    private UnitInfo bUnit;

    private System.Action tuto_cb;

    private GameObject skillInfoLayer;

    private string JOB_CHANGE_TYPE = string.Empty;

    public void OnEnable() {
    }

	void Start() {
        MainDataManager.instance.addEventListener(EventIDManager.UNIT_CHANGED, gameObject, new VoidCallBack(reloadInfo));
    }

    void startLoad() {
        if (gameObject.activeSelf == true) {
            JOB_CHANGE_TYPE = PlayerPrefs.GetString("JOB_CHANGE_TYPE");
            
            if (JOB_CHANGE_TYPE == "UNIT") {
                is_unit = true;

                //해당 유닛 정보 셋팅
                long index = MainDataManager.instance.getLeaderSeq();
                UnitInfo unitInfo = MainDataManager.instance.getUnitInfo(index);

                if (unitInfo != null) {
                    setFirstHero(unitInfo, unitInfo.JOB_IDX);
                }
            } else {
                is_unit = false;
                int heroIndex = PlayerPrefs.GetInt("JOB_CHANGE_HERO");
                //해당 유닛 정보 셋팅
                UnitInfo heroUnit = DataManager.getInstance().getHeroUnitInfo(heroIndex);
                if (heroUnit != null) {
                    setFirstHero(heroUnit, heroUnit.JOB_IDX);
                }
            }
        }
    }

    public void setFirstHero(UnitInfo job_unit, int job_idx) {
        start_job_idx = job_idx;
		unit = new UnitInfo();
		this.job_unit = job_unit;
		MainDataManager.instance.cloneUnitInfo (unit, job_unit);

		initJobChange(job_idx);
		setJobInfo(job_idx);
		TreeAllController.setUnit(job_unit);
    }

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
	
	public void setJobInfo(int job_idx) {
		job = DataManager.getInstance().getBaseJobData(job_idx);
		sel_job_idx = job_idx;
		JobNameLabel.text = job.JOB_NAME;
		JobDescriptionLabel.text = job.DESCRIPTION;
		
		RequireRankSlider.sliderValue = job.REQUIRE_HERO_RANK / 6f;
        DataManager.getInstance().commonChangedStar(RequireRankSlider, unit);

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


		if (job.REQUIRE_ESSENCE_IDX > 0 && job.REQUIRE_ESSENCE_CNT > 0) {
			ESSENCE_BASE essence = DataManager.getInstance().getBaseEssenceData(job.REQUIRE_ESSENCE_IDX);
			int count = MainDataManager.instance.getMaterialCount(job.REQUIRE_ESSENCE_IDX);
			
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

        if (start_job_idx != job_idx) {
			A.SNB now_job = DataManager.getInstance().getBaseJobData(start_job_idx);
			if (now_job.NEXT_JOB_1 == job_idx || now_job.NEXT_JOB_2 == job_idx || now_job.NEXT_JOB_3 == job_idx) {
				A.SNB select_job = DataManager.getInstance().getBaseJobData(job_idx);
				
				if (select_job.OPEN_YN == "N") {
					return;
				}
				
                //정예 획득 조건을 만족하면 계산하면 true, 못하면 false
				bool essence_possible = false;
				if (select_job.REQUIRE_ESSENCE_IDX > 0 && select_job.REQUIRE_ESSENCE_CNT > 0) {
					int count = MainDataManager.instance.getMaterialCount(job.REQUIRE_ESSENCE_IDX);
					essence_possible = count >= select_job.REQUIRE_ESSENCE_CNT;
				} else {
					essence_possible = true;
				}
				
                if (select_job.REQUIRE_HERO_RANK <= job_unit.RANK) {
                    if (select_job.REQUIRE_HERO_LEVEL <= job_unit.LEVEL) {
						if (select_job.OPEN_YN == "Y" && essence_possible) {
                            bool isTutorialQuest = false;
                            isTutorialQuest = checkQuest();
							if (isTutorialQuest == true) {
                                chg_gold = 0;
                                jobChangeCostLabel.text = string.Format("{0:#,0}", 0);
                                ChangeBtnLayer.SetActive(true);
                            } else {
                                MainDataManager.getAndCheckInstance().getJobChangeCostHttp (
                                    job_unit.UNIT_SEQ, job_idx,
                                    delegate(int gold) {
                                        chg_gold = gold;
                                        jobChangeCostLabel.text = string.Format("{0:#,0}", gold);
                                        ChangeBtnLayer.SetActive(true);
                                    }
                                );
                            }
						} else {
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
			if (unit.HERO_TYPE == "HERO") {
				A.SNB now_job = DataManager.getInstance().getBaseJobData(start_job_idx);
				if (now_job.NEXT_JOB_1 == 0 && now_job.NEXT_JOB_2 == 0 && now_job.NEXT_JOB_3 == 0 && now_job.TIER == 4) {
					jobResetCostLabel.text = DataManager.getInstance().tbl.jobResetCost.ToString("n0");
				} else {
					CurrentBtnLayer.SetActive(true);
				}
			} else {
				CurrentBtnLayer.SetActive(true);
			}
		}
	}

    private void setJobIcon(int jobType, int jobIndex) {
        DataManager.getInstance().commonChangedImage(JobIconSprite, jobType);
        setActiveSkillInfo(jobIndex);
		setPassiveSkillInfo (jobIndex);
    }

	void setActiveSkillInfo(int jobIndex) {
		A.SNB job = DataManager.getInstance().getBaseJobData(jobIndex);
		SKILL_BASE skill = DataManager.getInstance().getBaseActiveSkillDataByInnerId(job.ACTIVE_SKILL_IDX);
		DataManager.getInstance().commonChangedActiveSkillImage (ActiveSKillIconSprite, jobIndex);
		if (skill.SKILL_IDX == 0) {
			ActiveSKillIconSprite.gameObject.SetActive(false);
			ActiveSkillNameLabel.text = StringManager.getString("기술없음");
		} else {
			ActiveSKillIconSprite.gameObject.SetActive(true);
			ActiveSkillNameLabel.text = skill.SKILL_NAME;
		}
	}

	void setPassiveSkillInfo(int jobIndex) {
		A.SNB job = DataManager.getInstance().getBaseJobData(jobIndex);
		SKILL_BASE skill = DataManager.getInstance().getBasePassiveSkillDataByInnerId(job.PASSIVE_SKILL_IDX);
		DataManager.getInstance().commonChangedPassiveSkillImage (PassiveSKillIconSprite, jobIndex);
		passive_skill_idx = job.PASSIVE_SKILL_IDX;
		if (skill.SKILL_IDX == 0) {
			PassiveSKillIconSprite.gameObject.SetActive(false);
			PassiveSkillNameLabel.text = StringManager.getString("기술없음");
		} else {
			PassiveSKillIconSprite.gameObject.SetActive(true);
			PassiveSkillNameLabel.text = skill.SKILL_NAME;
		}
	}

	public void showSkillInfo() {
	}

	void showActiveSkillInfo() {
        skillInfoLayer = Instantiate(Resources.Load("Skill/Popup_Skill", typeof(GameObject))) as GameObject;
		skillInfoLayer.transform.parent = GameObject.Find("Camera").transform;
		skillInfoLayer.transform.localPosition = new Vector3(0f, 0f, -100000f);
		skillInfoLayer.transform.localScale = new Vector3(1f, 1f, 1f);
		SkillInfoController skillController = skillInfoLayer.GetComponent<SkillInfoController>();
		UnitInfo new_unit = new UnitInfo();
		MainDataManager.instance.cloneUnitInfo(new_unit, unit);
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
		MainDataManager.instance.cloneUnitInfo(new_unit, unit);
		new_unit.JOB_IDX = sel_job_idx;
		skillController.setUnitPassiveSkillInfo(passive_skill_idx, 1, new_unit);
	}

	void showTalentSkillInfo() {
        skillInfoLayer = Instantiate(Resources.Load("Skill/Popup_Skill", typeof(GameObject))) as GameObject;
		skillInfoLayer.transform.parent = GameObject.Find("Camera").transform;
		skillInfoLayer.transform.localPosition = new Vector3(0f, 0f, -100000f);
		skillInfoLayer.transform.localScale = new Vector3(1f, 1f, 1f);
		SkillInfoController skillController = skillInfoLayer.GetComponent<SkillInfoController>();
		skillController.setUnitTalentInfo(unit);
	}

	public void closeSkillInfo() {
		Destroy(skillInfoLayer);
	}

	public void showMaterial() {
		REWARD_BASE reward = new REWARD_BASE();
		reward.REWARD_TYPE = "ESSENCE";
		reward.REWARD_VALUE = job.REQUIRE_ESSENCE_IDX;
		reward.REWARD_CNT = job.REQUIRE_ESSENCE_CNT;
		MaterialPopupLayer.SetActive(true);
		MaterialPopupLayer.SendMessage("setMaterial", reward);
	}

	void resetJob() {
        int cost = DataManager.getInstance().tbl.jobResetCost;
		string str = StringManager.getString("보석 _CNT_개를 사용하여 직업을 초기 직업으로 리셋하겠습니까?").Replace ("_CNT_", cost.ToString());
		GameObject.Find ("00_Common").GetComponent<MainViewController> ().confirm (str, delegate() {
            if (DataManager.getInstance().isSmallEnough("GEM", cost) == false) {
                MainViewController.ToastAlert(StringManager.getString("보석이 부족합니다."));
                return;
            }
            MainDataManager.instance.getHeroJobResetHttp(unit.UNIT_SEQ, cbResetJob);
        });
    }

    void cbResetJob(ResultApi r) {
        if (r.RESULT == false) {
            MainViewController.ToastAlert(StringManager.getString("직업 초기화 중 오류가 발생하였습니다."));
            return;
        }
        gameObject.SetActive(false);
        GameObject.Find("Camera/04_Team/99_Popup/Popup_Hero").gameObject.SetActive(false);
    }

	void closePopup() {
		gameObject.SetActive(false);
	}

	void confirmInstantChangeJob() {
		if (!DataManager.getInstance().isSmallEnough("GEM", inst_gem)) {
			MainViewController.ToastAlert(DataManager.getInstance().getCommonString("GEM"));
			return;
		}
		long index = MainDataManager.instance.getLeaderSeq();
        bUnit = new UnitInfo();
        UnitInfo unitInfo = MainDataManager.instance.getUnitInfo(index);
        MainDataManager.instance.cloneUnitInfo(bUnit, unitInfo);
        MainDataManager.instance.getSkipJobChangeApi(index, job.JOB_IDX, cbChangeJob);
    }
	
	public void changeJob() {
        MAP_TRAIN train = MainDataManager.instance.getUnitTraininInfo(unit.UNIT_SEQ);

        if (train != null) {
            MainViewController.ToastAlert(StringManager.getString("훈련 중에는 이용할 수 없습니다."));
            return;
        }

        if (!DataManager.getInstance().isSmallEnough("GOLD", chg_gold)) {
            MainViewController.ToastAlert(DataManager.getInstance().getCommonString("GOLD"));
            return;
        }

        long leaderSeq = MainDataManager.instance.getLeaderSeq();
        bUnit = new UnitInfo();
        UnitInfo unitInfo1 = MainDataManager.instance.getUnitInfo(leaderSeq);
        MainDataManager.instance.cloneUnitInfo(bUnit, unitInfo1);

        if (checkQuest() == true) {
            MainDataManager.instance.getDragonCostNoneHttp(leaderSeq, job.JOB_IDX, cbChangeJob);
        } else {
            MainDataManager.instance.getDragonCostHttp(leaderSeq, job.JOB_IDX, cbChangeJob);
        }
    }

    private bool checkQuest() {
        int stageMaxIdx = MainDataManager.getAndCheckInstance().getStageMaxIndex();

        List<CHALLENGE_BASE> baseChallengeList = DataManager.getInstance().getBaseChallengesList(stageMaxIdx);
        bool isTutorialQuest = false;
        foreach (CHALLENGE_BASE item in baseChallengeList) {
            if (item.OPEN_TYPE == "JOB_CHANGE") {
                isTutorialQuest = true;
                break;
            }
        }

        return GameObject.Find("TutorialManager") != null && isTutorialQuest;
    }

    public void instantChangeJob() {
        string str = StringManager.getString("전직재료 대신 보석을 사용하여 전직하시겠습니까?");
        GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(str, confirmInstantChangeJob);
    }

    public void changeJob2(System.Action cb) {
        tuto_cb = cb;
        long leaderSeq = MainDataManager.instance.getLeaderSeq();
        bUnit = new UnitInfo();
        UnitInfo unitInfo = MainDataManager.instance.getUnitInfo(leaderSeq);
        MainDataManager.instance.cloneUnitInfo(bUnit, unitInfo);
        MainDataManager.instance.getDragonCostNoneHttp(leaderSeq, job.JOB_IDX, cbChangeJob2);
    }

    public void cbChangeJob(ResultApi ret) {
        if (ret.RESULT) {
            GameObject ob = Instantiate(Resources.Load("Screen/Screen_Jobchange", typeof(GameObject))) as GameObject;
            ob.GetComponent<JobChangeScreenController>().setUnit(bUnit, job.JOB_IDX);
            MainDataManager.instance.getRefreshUnitsAllHttp(new System.Action<ResultApi>(cbLoadUnits));
        } else {
            if (!ret.RESULT && ret.RESULT_CODE == "NET_ERROR") {
                long index = MainDataManager.instance.getLeaderSeq();
                MainDataManager.instance.getAbilityUnitHttp(index, new System.Action<UnitInfo>(cbAbilityUnit));
            } else {
                MainViewController.ToastAlert(StringManager.getString("처리 중 오류가 발생하였습니다."));
            }
		}
	}

	public void cbChangeJob2(ResultApi ret) {
        tuto_cb();
		cbChangeJob(ret);
	}

    public void cbLoadUnits(ResultApi ret) {
        RR.B("Camera/04_Team/99_Popup/Popup_Hero").SendMessage("reloadUnit");
        RR.B("Popup_Hero").SendMessage("initLayer");
    }

    void cbAbilityUnit(UnitInfo unitInfo) {
        MainDataManager.instance.dispatchEvent(EventTypeManager.REFRESH_UNITS);
        if (unitInfo.JOB_IDX == job.JOB_IDX) {
            GameObject ob = Instantiate(Resources.Load("Screen/Screen_Jobchange", typeof(GameObject))) as GameObject;
            ob.GetComponent<JobChangeScreenController>().setUnit(bUnit, job.JOB_IDX);
            MainDataManager.instance.getRefreshUnitsAllHttp(new System.Action<ResultApi>(cbLoadUnits));
        }
    }

}
