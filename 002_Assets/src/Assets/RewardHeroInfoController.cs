/*
 * Shows a hero reward: the name, job icon and job name, a rank slider, an optional altar sprite
 * and a freshly spawned preview unit in UnitLayer. The unit comes from getUnitInfo by
 * REWARD_VALUE, and its job can be replaced by the reward's JOB_IDX before anything is read.
 */
using UnityEngine;
using Util;

public class RewardHeroInfoController : MonoBehaviour {
    public UILabel HeroNameLabel;
    public UISprite JobIconSprite;
    public UISprite AltarSprite;
    public GameObject UnitLayer;
    public UISlider RankSlider;
    public Table JobTable;

    public UILabel JobNameLabel;

    public void setReward(A.NLB reward)
    {
        UnitInfo unit = MainDataManager.instance.getUnitInfo(reward.REWARD_VALUE);

        // The override happens before the labels and the preview copy are built, so both use the
        // reward's job.
        if (reward.JOB_IDX > 0)
        {
            unit.JOB_IDX = reward.JOB_IDX;
        }

		HeroNameLabel.text = unit.HERO_NAME;
		A.KR.B(JobIconSprite, unit.JOB_TYPE);
        JobNameLabel.text = unit.JOB_NAME;
        JobTable.repositionNow = true;
        A.SR.B(RankSlider, unit);
        // This assignment follows A.SR.B, so the slider ends at REWARD_RANK over 6. Rank 3 gives
        // 0.5.
        RankSlider.sliderValue = reward.REWARD_RANK / 6.0f;
        
        if (AltarSprite != null)
        {
            A.SR.B(AltarSprite, unit);
        }
        
        // The preview is a separate UnitInfo with the same hero, rank, job and active skill, with
        // its level set to the hero's START_LV.
        UnitInfo waitUnit = new UnitInfo();
        waitUnit.HERO_IDX = unit.HERO_IDX;
        waitUnit.RANK = unit.RANK;
        waitUnit.JOB_IDX = unit.JOB_IDX;
        waitUnit.ACTIVE_SKILL_IDX = unit.ACTIVE_SKILL_IDX;
        waitUnit.LEVEL = waitUnit.HERO.START_LV;

        // The old preview is destroyed first, so UnitLayer holds only the unit spawned below.
        GameExtensions.DestroyChildren(UnitLayer);
        
        A.SR.C(waitUnit, UnitLayer, true, new Vector3(100, 100, 1), new Vector3(0, -80, 0));
    }
}
