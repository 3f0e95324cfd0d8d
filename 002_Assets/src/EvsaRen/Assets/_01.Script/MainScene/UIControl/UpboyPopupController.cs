/*
 * A popup that shows one hero and lets the player sell it. setUnit stores the unit and fills the
 * name, rank bar, card and description. sellHero calls the battle manager's B with the unit's
 * UNIT_SEQ, and _sellHero puts the returned GOLD into a confirm message. doSellHero then calls G,
 * whose callback closes the popup. isPop follows whether the component is enabled.
 */
using UnityEngine;
using GameCore;

public class UpboyPopupController : MonoBehaviour
{
    public UILabel HeroNameLabel;
    public UISlider RankSlider;
    public GameObject UnitLayer;
    public UILabel DescLabel;

    public bool isPop = false;

    private UnitInfo unit;

    void OnEnable()
    {
        isPop = true;
    }

    void OnDisable()
    {
        isPop = false;
    }

    // Use this for initialization
    void Start()
    {
    }

    public void setUnit(UnitInfo unit)
    {
        this.unit = unit;

        HeroNameLabel.text = unit.HERO_NAME;
        // RANK is divided by 7, so rank 7 fills the bar and rank 3 gives about 0.43.
        RankSlider.sliderValue = unit.RANK / 7f;

        // Old children are destroyed before A.SR.B builds a new card under UnitLayer, so repeated
        // calls do not stack cards.
        ZH.NGUITools.DestroyChildren(UnitLayer);
        A.HL cardBase = A.SR.B(unit, UnitLayer, true);
        DescLabel.text = unit.HERO.StartJob.DESCRIPTION;
    }

    public void sellHero()
    {
        MainDataManager.GetBattleManager().B(unit.UNIT_SEQ, _sellHero);
    }

    public void _sellHero(A.SMB br)
    {
        GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(Localizer.Translate("<_HERO_NAME_>\n[FFFF00]_GOLD_ 골드[-]에 판매하시겠습니까?").Replace("_HERO_NAME_", unit.HERO_NAME).Replace("_GOLD_", br.GOLD.ToString()), doSellHero);
    }

    public void doSellHero()
    {
        MainDataManager.GetBattleManager().G(unit.UNIT_SEQ, selledHero);
    }

    public void selledHero(A.VLB ret)
    {
        // Closes the popup whatever ret holds.
        gameObject.SetActive(false);
    }
}
