/*
 * Fills in a summon result panel for one reward. setAttachReward stores the RankRewardResult and
 * picks a filler by its REWARD_TYPE string. HERO, ITEM, ACCESSORY and ESSENCE look up their record
 * by REWARD_VALUE through the stage manager and show HeroLayer or ItemLayer. Any other type is
 * treated as a currency and shows ResourceLayer with REWARD_VALUE as the amount. The item,
 * accessory and essence fillers share the Equip widgets and differ in which of AccLabel and
 * EquipTypeTable they show. close sends NextTutorial to the TutorialManager when a tutorial lock
 * button sits under this panel, then destroys the panel.
 */
using A;
using System;
using UnityEngine;

public class SummonResultScreenController : MonoBehaviour
{
    public GameObject ResourceLayer;

    public GameObject HeroLayer;

    public GameObject ItemLayer;

    public Table HeroJobTable;

    public UISprite HeroJobIconSprite;

    public UISprite HeroRareSprite;

    public UISprite RareMark;

    public UILabel HeroJobLabel;

    public UILabel HeroNameLabel;

    public UISlider HeroRankSlider;

    public GameObject UnitLayer;

    public UISprite EquipIconSprite;

    public UISlider EquipRankSlider;

    public UILabel EquipNameLabel;

    public UILabel EquipDescLabel;

    public Table EquipTypeTable;

    public UISprite EquipJobIconSprite;

    public UILabel EquipJobNameLabel;

    public UILabel AccLabel;

    public UISprite ResMainSprite;

    public UISprite ResTypeSprite;

    public UILabel ResValueLabel;

    public UIGrid ReultGrid;

    /// <summary>
    /// The reward given to setAttachReward. Every filler reads it, so it must be set before any of
    /// them runs.
    /// </summary>
    private RankRewardResult summon;

    private void OnEnable()
    {
    }

    /// <summary>
    /// The comparisons are exact and case-sensitive, so an unlisted type, including a lowercase
    /// "hero", falls through to setResource and is shown as a currency amount.
    /// </summary>
    public void setAttachReward(RankRewardResult summon)
    {
        this.summon = summon;
        if (summon.REWARD_TYPE == "HERO")
        {
            this.setHeroInfo();
        }
        else if (summon.REWARD_TYPE == "ITEM")
        {
            this.setItemInfo();
        }
        else if (summon.REWARD_TYPE == "ACCESSORY")
        {
            this.setAccessoryInfo();
        }
        else if (summon.REWARD_TYPE == "ESSENCE")
        {
            this.setEssenceInfo();
        }
        else
        {
            this.setResource();
        }
    }

    private void setHeroInfo()
    {
        this.HeroLayer.SetActive(true);
        KNB heroInfo = MainDataManager.GetStageManager().ghw(this.summon.REWARD_VALUE);
        KR.B(this.HeroJobIconSprite, heroInfo.JobType);
        this.HeroJobLabel.text = heroInfo.JobName;
        this.HeroNameLabel.text = heroInfo.HERO_NAME;
        // A rarity of 1 or less keeps the sprite already on the widget. Higher values pick a frame
        // by number, e.g. RARE 3 gives BoxLine_2_Rare3.
        if (heroInfo.RARE > 1)
        {
            this.HeroRareSprite.spriteName = "BoxLine_2_Rare" + heroInfo.RARE;
        }
        // Only units whose HERO_TYPE is HERO get a rarity mark named from their rarity, e.g. RARE
        // 4 gives RareMark_4_CN. Any other type hides the mark.
        if (heroInfo.HERO_TYPE == "HERO")
        {
            this.RareMark.spriteName = "RareMark_" + heroInfo.RARE + "_CN";
            this.RareMark.gameObject.SetActive(true);
        }
        else
        {
            this.RareMark.gameObject.SetActive(false);
        }
        // Asks the job table to lay out its children again after the job icon and label above have
        // changed.
        this.HeroJobTable.repositionNow = true;
        // Rank is shown as a fraction of 7, e.g. REWARD_RANK 4 fills the slider to about 0.57. The
        // hero slider reads the reward's rank, while the item fillers read the rank of the
        // looked-up record.
        this.HeroRankSlider.sliderValue = (float)this.summon.REWARD_RANK / 7f;
        UnitInfo unitInfo = MainDataManager.GetStageManager().ggz(this.summon.REWARD_VALUE);
        // The unit view is built under UnitLayer. The returned value is not used further here.
        HL unitView = SR.B(unitInfo, this.UnitLayer, true);
    }

    private void setItemInfo()
    {
        this.ItemLayer.SetActive(true);
        Item itemInfoByKey = MainDataManager.GetStageManager().ghb(this.summon.REWARD_VALUE);
        this.EquipIconSprite.spriteName = itemInfoByKey.B;
        this.EquipRankSlider.sliderValue = (float)itemInfoByKey.RANK / 7f;
        this.EquipNameLabel.text = itemInfoByKey.NAME;
        // Item rewards show no count, so the description label is cleared.
        this.EquipDescLabel.text = string.Empty;
        KR.B(this.EquipJobIconSprite, itemInfoByKey.JOB_TYPE);
        this.EquipJobNameLabel.text = KR.B(itemInfoByKey.JOB_TYPE, itemInfoByKey.SLOT);
        // Items show the job/slot table and hide AccLabel, the reverse of the accessory and
        // essence cases.
        this.AccLabel.gameObject.SetActive(false);
        this.EquipTypeTable.gameObject.SetActive(true);
        this.EquipTypeTable.repositionNow = true;
    }

    private void setAccessoryInfo()
    {
        this.ItemLayer.SetActive(true);
        BMB accessoryInfo = MainDataManager.GetStageManager().ghg(this.summon.REWARD_VALUE);
        this.EquipIconSprite.spriteName = accessoryInfo.D;
        // Accessories fill the rank slider from GRADE out of 7 rather than from a RANK field.
        this.EquipRankSlider.sliderValue = (float)accessoryInfo.GRADE / 7f;
        this.EquipNameLabel.text = accessoryInfo.NAME;
        this.EquipDescLabel.text = string.Empty;
        this.AccLabel.gameObject.SetActive(true);
        this.AccLabel.text = MR.B("장신구");
        this.EquipTypeTable.gameObject.SetActive(false);
    }

    private void setEssenceInfo()
    {
        this.ItemLayer.SetActive(true);
        VMB essenceInfo = MainDataManager.GetStageManager().ghi(this.summon.REWARD_VALUE);
        this.EquipIconSprite.spriteName = essenceInfo.B;
        this.EquipRankSlider.sliderValue = (float)essenceInfo.RANK / 7f;
        this.EquipNameLabel.text = essenceInfo.NAME;
        // Essence is the only item-like reward that shows its count, e.g. REWARD_CNT 5 gives "X
        // 5".
        this.EquipDescLabel.text = "X " + this.summon.REWARD_CNT;
        this.EquipTypeTable.gameObject.SetActive(false);
        this.AccLabel.gameObject.SetActive(true);
        this.AccLabel.text = MR.B("재료");
    }

    private void setResource()
    {
        // Both names start empty, so a type missing from the switch below ends with blank sprites
        // but still shows its amount.
        string mainSpriteName = string.Empty;
        string typeSpriteName = string.Empty;
        this.ResourceLayer.SetActive(true);
        // For currencies REWARD_VALUE is the amount, formatted with group separators: 12500
        // becomes 12,500 under a culture that uses commas, and 0 stays 0.
        this.ResValueLabel.text = string.Format("{0:#,0}", this.summon.REWARD_VALUE);
        switch (this.summon.REWARD_TYPE)
        {
        case "GOLD":
            mainSpriteName = "Shop_Gold_01";
            typeSpriteName = "Icon_Money_Gold";
            break;
        case "TICKET":
            mainSpriteName = "Shop_ticket_01";
            typeSpriteName = "Icon_Money_Ticket";
            break;
        case "L_TICKET":
            mainSpriteName = "Shop_LeagueTicket_01";
            typeSpriteName = "Icon_Money_LeagueTicket";
            break;
        case "GEM":
            mainSpriteName = "Shop_crystal_01";
            typeSpriteName = "Icon_Money_Crystal";
            break;
        // Badge and point types use one icon name for both sprites.
        case "BADGE":
            mainSpriteName = "Icon_Money_Badge_Loot";
            typeSpriteName = "Icon_Money_Badge_Loot";
            break;
        case "A_BADGE":
            mainSpriteName = "Icon_Money_Badge";
            typeSpriteName = "Icon_Money_Badge";
            break;
        case "F_PT":
            mainSpriteName = "Icon_FPT";
            typeSpriteName = "Icon_FPT";
            break;
        case "A_PT":
            mainSpriteName = "Icon_MPT";
            typeSpriteName = "Icon_MPT";
            break;
        }
        this.ResMainSprite.spriteName = mainSpriteName;
        this.ResTypeSprite.spriteName = typeSpriteName;
    }

    private void close()
    {
        // Advances the tutorial only when a TutorialManager exists and some child carries an
        // NGUILockButton, the component the tutorial controllers add to the buttons they gate.
        if (GameObject.Find("TutorialManager") != null && base.gameObject.GetComponentsInChildren<NGUILockButton>().Length > 0)
        {
            GameObject.Find("TutorialManager").SendMessage("NextTutorial");
        }
        // The panel destroys itself in either case.
        UnityEngine.Object.Destroy(base.gameObject);
    }
}
