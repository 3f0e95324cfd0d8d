/*
 * Builds a unit's full job tree and has four tier columns draw it. setUnit walks from the hero's
 * start job through every open next job, collecting nodes by tier into job_tree_dic; each column
 * then draws its tier, columns 3, 2 and 1 are linked to their already drawn children, and the
 * cards are marked current, passed or disabled. selectJobCard tells the parent object to show the
 * chosen job and highlights it in all columns.
 */
using UnityEngine;
using System.Collections.Generic;

public class JobTreeAllController : MonoBehaviour {
    public JobTierDrawController[]	TierControllers;
    public UIGrid					TierGrid;	

    public UISprite					PrevBtnSprite;
    public UISprite					NextBtnSprite;

    private int						hero_idx;
    private UnitInfo				sel_unit;
    
    Dictionary<int, List<A.UNB>> job_tree_dic;

    void OnEnable() {
    }

    public void setUnit(UnitInfo unit) {
        sel_unit = unit;
        hero_idx = unit.HERO_IDX;
        A.KNB hero_data = MainDataManager.instance.GetHeroData(unit.HERO_IDX);
        job_tree_dic = new Dictionary<int, List<A.UNB>>();
        int tier = hero_data.StartJob.TIER;
        makeData(0, hero_data.START_JOB_IDX, tier);
        drawTree();

        TierControllers[0].setNowUnit(unit);
        TierControllers[1].setNowUnit(unit);
        TierControllers[2].setNowUnit(unit);
        TierControllers[3].setNowUnit(unit);
    }

    /// <summary>
    /// Depth first: each node records its parent (0 for the start job), itself and hero_idx, and a
    /// next job that is null or not OPEN_YN "Y" is skipped with its whole branch. A start job with
    /// two open next jobs puts two entries in tier + 1, both with the start job as parent.
    /// </summary>
    void makeData(int parent_job_idx, int job_idx, int tier) {
        if (job_tree_dic.ContainsKey(tier) == false) {
            job_tree_dic[tier] = new List<A.UNB>();
        }
        job_tree_dic[tier].Add(new A.UNB(parent_job_idx, job_idx, hero_idx));
        A.SNB job = MainDataManager.GetCharManager().gey(job_idx);
        A.SNB job1 = MainDataManager.GetCharManager().gey(job.NEXT_JOB_1);
        A.SNB job2 = MainDataManager.GetCharManager().gey(job.NEXT_JOB_2);
        A.SNB job3 = MainDataManager.GetCharManager().gey(job.NEXT_JOB_3);

        if (job1 != null) {
            if (job1.OPEN_YN == "Y") {
                makeData(job_idx, job1.JOB_IDX, tier + 1);
            }
        }
        if (job2 != null) {
            if (job2.OPEN_YN == "Y") {
                makeData(job_idx, job2.JOB_IDX, tier + 1);
            }
        }
        if (job3 != null) {
            if (job3.OPEN_YN == "Y") {
                makeData(job_idx, job3.JOB_IDX, tier + 1);
            }
        }
    }

    void drawTree() {
        // Column i - 1 draws tier i, so only tiers 1 to 4 appear; linking then runs from tier 3
        // down because each column reads the cards of the one after it.
        for (int i = 1; i < 5; i++) {
            drawTier(i);
        }
        reposition(3);
        reposition(2);
        reposition(1);

        if (sel_unit.JOB.TIER < 3) {
            showFirstJob();
        } else {
            showLastJob();
        }
    }

    void drawTier(int tier) {
        TierControllers[tier - 1].setJobInfoDic(job_tree_dic);
    }

    void reposition(int tier) {
        TierControllers[tier - 1].repositionParent();
    }

    void selectJobCard(int job_idx) {
        gameObject.transform.parent.SendMessage("setHeroInfo", job_idx);
        TierControllers[0].selectJobCard(job_idx);
        TierControllers[1].selectJobCard(job_idx);
        TierControllers[2].selectJobCard(job_idx);
        TierControllers[3].selectJobCard(job_idx);
    }

    void showFirstJob() {
    }

    void showLastJob() {
    }
}
