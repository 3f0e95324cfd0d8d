/*
 * Runs the hero detail tab for one unit. setTabStatus stores the unit and shows or hides the
 * level-up, build-up and rank-up buttons from its stats, so it must run before any set…Layer
 * method reads unit. Each set…Layer method checks the unit first, shows a toast and stops if the
 * action is blocked, and otherwise calls setLayer. setLayer turns on only the chosen sub-layer,
 * moves HeroInfoLayer and tells the parent whether the info layer is showing. closeLayer returns
 * true only when the info layer is current; otherwise it goes back to the info layer and returns
 * false.
 */
using UnityEngine;
using A;

public class NewHeroInfoTabController : MonoBehaviour {
	public GameObject LevelUpButtonLayer;
    public GameObject BuildUpButtonLayer;
	public GameObject RankUpButtonLayer;
    public GameObject AwakeButtonLayer;
	public GameObject JobButtonLayer;
	
	public GameObject InfoLayer;
	public GameObject LevelUpLayer;
    public GameObject BuildUpLayer;
	public GameObject RankUpLayer;
    public GameObject AwakeLayer;
	public GameObject JobLayer;

    public GameObject HeroInfoLayer;
    public GameObject HandbookLayer;

	UnitInfo unit;
	GameObject selectedLayer;

	public void setTabStatus(UnitInfo unit) {
		this.unit = unit;

		setLevelupStatusInfo();
        setBuildupStatusInfo();
		setRankUpStatusInfo();
		setJobStatusInfo();
	}

	public void initTab() {
		HeroInfoLayer.SetActive(true);
		setLayer(InfoLayer);
	}

	public bool closeLayer() {
		if (selectedLayer == InfoLayer) {
			// 탭레이어를 닫아야 함.
			return true;
		}
		// 다른레이어를 닫아주고 탭레이어는 그대로 냅둠.
		initTab();
		return false;
	}

	void setLevelupStatusInfo() {
		// The button shows only while LEVEL is below the hero's HERO_LV_MAX.
		LevelUpButtonLayer.SetActive(unit.LEVEL < unit.HERO.HERO_LV_MAX);
	}

    void setBuildupStatusInfo()
    {
        // Build-up and rank-up buttons exclude each other. At BUILDUP_PT 5 and RANK 3, build-up
        // hides and rank-up shows. Below 5, only build-up shows.
        BuildUpButtonLayer.SetActive(unit.BUILDUP_PT < 5);
	}

	void setJobStatusInfo() {
		
	}

    void setRankUpStatusInfo()
    {
        RankUpButtonLayer.SetActive(unit.BUILDUP_PT == 5 && unit.RANK < 6);
    }

	/// <summary>
	/// Each layer is active only if it is the argument, so exactly one sub-layer stays on. A layer
	/// that matches none of them hides them all.
	/// </summary>
	void setLayer(GameObject layer) {
		selectedLayer = layer;

		InfoLayer.SetActive(InfoLayer == layer);

        // HeroInfoLayer sits at (-268, 30) beside the info layer and moves to (30, 70) for every
        // other layer.
        if (layer != InfoLayer)
        {
            HeroInfoLayer.transform.localPosition = new Vector3(30, 70, -100);
        }
        else
        {
            HeroInfoLayer.transform.localPosition = new Vector3(-268, 30, -100);
        }

		LevelUpLayer.SetActive(LevelUpLayer == layer);
		BuildUpLayer.SetActive(BuildUpLayer == layer);
		RankUpLayer.SetActive(RankUpLayer == layer);
        // AwakeLayer may be left unassigned, so it is toggled only when set. The other layers are
        // dereferenced without a check.
        if (AwakeLayer != null)
        {
            AwakeLayer.SetActive(AwakeLayer == layer);
        }
		JobLayer.SetActive(JobLayer == layer);

        HandbookLayer.SetActive(HandbookLayer == layer);

		// The parent receives true only when the info layer is the one shown.
		gameObject.transform.parent.SendMessage("setInfoLayer", InfoLayer == layer);
	}

	public void setInfoLayer() {
		setLayer(InfoLayer);
	}

	public void setLevelUpLayer() {
		if (unit.LEVEL >= unit.HERO.HERO_LV_MAX) {
			MainViewController.ToastAlert(MR.B("최대 성장 영웅입니다"));
			return;
		}

		// If gob() returns 0, the level-up layer stays closed.
		int foodCount = MainDataManager.GetEquipCharManager().gob();;
		if (foodCount == 0) {
			MainViewController.ToastAlert(MR.B("성장재료를 모두 소비했습니다."));
			return;
		}

		setLayer(LevelUpLayer);
	}


    public void setBuildUpLayer()
    {
        // A non-null UserTraining for this UNIT_SEQ blocks build-up. The same check guards rank-up
        // below.
        UserTraining s_data = MainDataManager.GetBattleManager().glx(unit.UNIT_SEQ);
        if (s_data != null)
        {
            MainViewController.ToastAlert(MR.B("훈련 중에는 이용할 수 없습니다."));
            return;
        }

        // The limit here is BUILDUP_PT_MAX, while the button visibility uses a fixed 5.
        if (unit.BUILDUP_PT >= unit.BUILDUP_PT_MAX)
        {
            MainViewController.ToastAlert(MR.B("최대 강화 등급의 영웅입니다."));
            return;
        }

        if (MainDataManager.GetBattleManager().gmb() == 0)
        {
            MainViewController.ToastAlert(MR.B("강화 재료 영웅이 없습니다."));
            return;
        }

		setLayer(BuildUpLayer);
	}

	public void setRankUpLayer() {
        UserTraining s_data = MainDataManager.GetBattleManager().glx(unit.UNIT_SEQ);
        if (s_data != null)
        {
            MainViewController.ToastAlert(MR.B("훈련 중에는 이용할 수 없습니다."));
            return;
        }

        if (unit.RANK >= MainDataManager.GetBattleManager().B())
        {
            MainViewController.ToastAlert(MR.B("각성 준비 중"));
            return;
        }

        if (unit.RANK >= MainDataManager.GetBattleManager().B())
        {
            MainViewController.ToastAlert(MR.B("최대 진화 등급의 영웅입니다."));
            return;
        }

		if (unit.BUILDUP_PT < 5) {
			MainViewController.ToastAlert(MR.B("+5 강화된 영웅만 진화 가능합니다."));
			return;
		}

		setLayer(RankUpLayer);
	}

	public void setJobLayer() {
		// setLayer activates JobLayer first. Then the type is written to PlayerPrefs and startLoad
		// is sent, in that order.
		setLayer(JobLayer);

		PlayerPrefs.SetString("JOB_CHANGE_TYPE", "UNIT");
		JobLayer.SendMessage("startLoad");
	}

	public void setHandbookLayer()
    {
        // The popup is opened through the "00_Common" controller, found by name on every call. It
        // does not go through setLayer, so the current layer is left as it was.
        GameObject.Find("00_Common").GetComponent<MainViewController>().showHandbookPopup("HERO", unit.HERO_IDX);
	}
}
