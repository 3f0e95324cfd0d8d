/*
 * Fills one skill-detail panel with a unit's talent, active skill or passive skill. Each set
 * method picks the icon atlas and fills the name, level, type and current and next-level texts,
 * then toggles the burst layers. Only the active-skill view shows the burst section. All three
 * methods write the same labels, so the most recent call decides what the panel shows. On enable,
 * the panel shows the active skill of the first unit in the battle manager's list.
 */
using UnityEngine;
using System.Collections.Generic;
using GameCore;

public class SkillInfoController : MonoBehaviour
{
    public UIAtlas ActiveAtlas;
    public UIAtlas PassiveAtlas;
    public UISprite SkillIconSprite;
    public UILabel SkillNameLabel;
    public UILabel SkillLevelLabel;
    public UILabel SkillTypeLabel;
    public UILabel NowDescLabel;
    public UILabel NextDescLabel;

    public GameObject BurstLayer;
    public GameObject NoBurstLayer;

    public UILabel BurstNameLabel;
    public UILabel BurstDescLabel;

    void OnEnable()
    {
        // gkp() must return at least one unit, because indexing an empty list throws.
        List<UnitInfo> unitList = MainDataManager.GetBattleManager().gkp();
        setUnitActiveSkillInfo(unitList[0]);
    }

    public void setUnitTalentInfo(UnitInfo unit)
    {
        SkillIconSprite.atlas = ActiveAtlas;
        // The talent icon is set through A.KR.B with the talent index, not by assigning a sprite
        // name.
        A.KR.B(SkillIconSprite, (UISprite)null, unit.TALENT_IDX);
        SkillNameLabel.text = unit.TALENT_NAME;
        SkillLevelLabel.text = unit.TALENT_LV.ToString();

        NowDescLabel.text = unit.TALENT.GetDescription(unit.TALENT_LV, unit);
        // At max level, the next-level label shows a fixed localized message instead of the
        // level+1 text. For example, level 5 of max 5 shows the message, while level 4 shows level
        // 5's text.
        if (unit.TALENT_LV == unit.TALENT_MAX_LV)
        {
            NextDescLabel.text = Localizer.Translate("최고 레벨입니다.");
        }
        else
        {
            NextDescLabel.text = unit.TALENT.GetDescription(unit.TALENT_LV + 1, unit);
        }
        SkillTypeLabel.text = Localizer.Translate("재능");
        BurstLayer.SetActive(false);
        NoBurstLayer.SetActive(true);
    }

    public void setUnitActiveSkillInfo(UnitInfo unit)
    {
        SkillIconSprite.atlas = ActiveAtlas;
        A.XNB msd = MainDataManager.GetCharManager().B(unit.ACTIVE_SKILL_IDX);
        SkillIconSprite.spriteName = msd.SPRITE_NAME;
        SkillNameLabel.text = msd.SKILL_NAME;
        SkillLevelLabel.text = unit.ACTIVE_SKILL_LV.ToString();
        SkillTypeLabel.text = Localizer.Translate("액티브");
        NowDescLabel.text = msd.B(unit.ACTIVE_SKILL_LV, unit);
        // This max-level check uses the skill record's maximum, not a field on the unit.
        if (msd.SKILL_MAX_LV == unit.ACTIVE_SKILL_LV)
        {
            NextDescLabel.text = Localizer.Translate("최고 스킬 레벨입니다.");
        }
        else
        {
            NextDescLabel.text = msd.B(unit.ACTIVE_SKILL_LV + 1, unit);
        }
        // Only this view turns on the burst layer, filling it from the same skill record at the
        // current level.
        BurstLayer.SetActive(true);
        NoBurstLayer.SetActive(false);
        BurstNameLabel.text = msd.BURST_NAME;
        BurstDescLabel.text = msd.C(unit.ACTIVE_SKILL_LV, unit);
    }

    /// <summary>
    /// Passive skills take their index and level as arguments rather than from the unit, and use
    /// the passive atlas.
    /// </summary>
    public void setUnitPassiveSkillInfo(int skill_idx, int skill_lv, UnitInfo unit)
    {
        SkillIconSprite.atlas = PassiveAtlas;
        A.XNB psd = MainDataManager.GetCharManager().C(skill_idx);
        SkillIconSprite.spriteName = psd.SPRITE_NAME;
        SkillNameLabel.text = psd.SKILL_NAME;
        SkillLevelLabel.text = skill_lv.ToString();
        SkillTypeLabel.text = Localizer.Translate("패시브");
        NowDescLabel.text = psd.B(skill_lv, unit);
        if (psd.SKILL_MAX_LV == skill_lv)
        {
            NextDescLabel.text = Localizer.Translate("최고 스킬 레벨입니다.");
        }
        else
        {
            NextDescLabel.text = psd.B(skill_lv + 1, unit);
        }
        BurstLayer.SetActive(false);
        NoBurstLayer.SetActive(true);
    }
}
