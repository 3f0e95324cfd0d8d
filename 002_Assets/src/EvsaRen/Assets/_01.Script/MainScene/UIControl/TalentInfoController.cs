/*
 * Fills a talent panel for a UnitInfo. Each public setter turns the talent layer on and the skill
 * layer off, looks up the talent by TALENT_IDX, sets the icon through A.KR.B and then sets the
 * name and description. setTalentInfo also stores the unit, sets the level and upgrade button and
 * shows the owner info layer. setTalentInfo2 reuses setTalentInfo and then blanks the experience
 * percent and hides both upgrade buttons. setTalentInfoNoStat leaves the level alone and hides the
 * owner info layer. upgradeTalentResult reads the stored unit and the level label text, so
 * setTalentInfo must have run before it.
 */
using UnityEngine;
using System;

public class TalentInfoController : MonoBehaviour
{
    public GameObject skillInfoLayer;
    public GameObject talentInfoLayer;
    public GameObject talentMyInfoLayer;
    public UILabel TalentName;             // 특기이름
    public UILabel TalentLevel;            // 레벨
    public UISlider TalentExpSlider;         // 특기경험치 바
    public UILabel TalentExpPercent;       // 경험치 %
    public UILabel TalentDescriptionLabel; // 특기 설명
    public UISprite TalentIconSprite;        // 특기 아이콘
    public UISprite TalentLevelSprite;       // 첫가 혹은 은 혹은 별
    public GameObject talentUpgradeBtnLayer;   // 특기강화 추가 팝업 버튼
    public GameObject skillUpgradeBtnLayer;    // 특기강화 추가 팝업 버튼
    public GameObject levelUpEffect;

    // while not in unit_list_container... 
    public void setTalentInfo2(UnitInfo unit)
    {
        // setTalentInfo turns the talent upgrade button on for units below the maximum level, so
        // the lines after this call switch it back off.
        setTalentInfo(unit);
        
        TalentExpPercent.text = string.Empty;

        if (talentUpgradeBtnLayer != null)
            talentUpgradeBtnLayer.SetActive(false);

        if (skillUpgradeBtnLayer != null)
            skillUpgradeBtnLayer.SetActive(false);
    }

    private UnitInfo unit = null;

    public void setTalentInfo(UnitInfo unit)
    {
        this.unit = unit;

        talentInfoLayer.SetActive(true);
        skillInfoLayer.SetActive(false);

        if (talentUpgradeBtnLayer != null)
            talentUpgradeBtnLayer.SetActive(false);

        // The lookup happens before the index check; when the index is 0, ta is never read.
        A.TalentInfo ta = MainDataManager.instance.getTalentByIdx(unit.TALENT_IDX);
        
        A.KR.B(TalentIconSprite, TalentLevelSprite, unit.TALENT_IDX);

        // Index 0 means the unit has no talent. The name gets the no-talent text, while the level
        // and description labels keep whatever they showed before.
        if (unit.TALENT_IDX == 0)
        {
       
            if ( TalentName != null)
                TalentName.text = "재능없음";

        }
        else
        {
            if ( TalentName != null)
                TalentName.text = ta.TALENT_NAME;

            if (TalentLevel != null)
            {
                // At or above the maximum, the label shows the maximum and the button stays off.
                // Below it, the NumberSpinner animates the label to TALENT_LV and the button is
                // shown; with a maximum of 10, level 10 shows "10" and level 7 spins to 7.
                if (ta.TALENT_MAX_LV <= unit.TALENT_LV)
                {
                    TalentLevel.text = ta.TALENT_MAX_LV.ToString();
                }
                else
                {
                    TalentLevel.GetComponent<NumberSpinner>().BeInterpolatedTo(unit.TALENT_LV);

                    if ( talentUpgradeBtnLayer != null )
                        talentUpgradeBtnLayer.SetActive(true);
                }
            }

            TalentDescriptionLabel.text = ta.DESCRIPTION;
        }

        talentMyInfoLayer.SetActive(true);

        if (skillUpgradeBtnLayer != null)
            skillUpgradeBtnLayer.SetActive(false);
    }

    public void setTalentInfoNoStat(UnitInfo unit)
    {
        talentInfoLayer.SetActive(true);
        skillInfoLayer.SetActive(false);

        A.TalentInfo ta = MainDataManager.instance.getTalentByIdx(unit.TALENT_IDX);

        A.KR.B(TalentIconSprite, TalentLevelSprite, unit.TALENT_IDX);

        if (unit.TALENT_IDX == 0)
        {

            if ( TalentName != null)
                TalentName.text = "재능없음";
        }
        else
        {
            if (TalentName != null)
                TalentName.text = ta.TALENT_NAME;

            TalentDescriptionLabel.text = ta.DESCRIPTION;
        }

        // Unlike setTalentInfo, this hides the owner-specific layer and never touches the level
        // label.
        talentMyInfoLayer.SetActive(false);

        if (talentUpgradeBtnLayer != null)
            talentUpgradeBtnLayer.SetActive(false);

        if (skillUpgradeBtnLayer != null)
            skillUpgradeBtnLayer.SetActive(false);
    }

    [Obsolete]
    private void upgradeTalentResult(A.VLB result)
    {
        if (result.RESULT)
        {
                // Parses the level back from the label, so the label must hold a plain integer.
                // With a label of 9 and a maximum of 10, the label shows 10 and the upgrade button
                // is hidden.
                int nTalentLv = System.Convert.ToInt32(TalentLevel.text);
                A.TalentInfo ta = MainDataManager.instance.getTalentByIdx(unit.TALENT_IDX);

                if ((nTalentLv + 1) == ta.TALENT_MAX_LV)
                {
                    TalentLevel.text = ta.TALENT_MAX_LV.ToString();

                    if ( talentUpgradeBtnLayer != null )
                        talentUpgradeBtnLayer.SetActive(false);
                }
                else
                {
                	TalentLevel.text = (nTalentLv + 1).ToString();
                }

                // Each successful result resets the experience bar and percent to zero.
                TalentExpSlider.sliderValue = 0f;
                TalentExpPercent.text = "0%";

                // 레벨업 효과내기..
                GameObject go = (GameObject)Instantiate(levelUpEffect);
                // The effect is placed next to the level label, in front of it at z -10.
                go.transform.parent = TalentLevel.transform.parent;
                go.transform.localPosition = new Vector3(0, 0, -10);
        }
    }
}
