/*
 * Fills one attendance-day cell from a reward record. setAttendInfo writes the day number, chooses
 * a layer by REWARD_TYPE and activates it, then fills that layer's named children from the
 * matching table lookup. Any unlisted type uses ResourceLayer and shows a sprite and a formatted
 * amount. setRewardCheck and setTodayCheck show the received mark, and the latter also plays its
 * animation; AttendListController calls both.
 */
using A;
using System;
using UnityEngine;
using Util;

public class AttendController : MonoBehaviour
{
    /// <summary>
    /// Received mark, shown for claimed days and animated for today's claim.
    /// </summary>
    public GameObject recievedMarkLayer;
    public GameObject ResourceLayer;
    public GameObject SummonLayer;
    public GameObject HeroLayer;
    public GameObject ItemLayer;
    public UILabel DayLabel;

    private void Start()
    {
    }

    public void setAttendInfo(GMB attend_reward, int day)
    {
        this.DayLabel.text = day.ToString();
        // Default for every type not named in the switch; those types take the final else branch
        // below.
        GameObject resourceLayer = this.ResourceLayer;
        int rewardValue1;
        UnitInfo unitInfo;
        int rewardValue2;
        Item item;
        int rewardValue3;
        BMB accessory;
        int rewardValue4;
        VMB essence;
        string rewardType = attend_reward.REWARD_TYPE;
        // ITEM, ACCESSORY and ESSENCE share ItemLayer and differ only in lookup and fields used.
        switch (rewardType)
        {
            case "HERO":
                resourceLayer = this.HeroLayer;
                break;
            case "ITEM":
                resourceLayer = this.ItemLayer;
                break;
            case "ACCESSORY":
                resourceLayer = this.ItemLayer;
                break;
            case "ESSENCE":
                resourceLayer = this.ItemLayer;
                break;
            case "SUMMON":
                resourceLayer = this.SummonLayer;
                break;
        }
        // Only the chosen layer is activated here; the others keep whatever state the prefab gives
        // them.
        resourceLayer.SetActive(true);
        if (attend_reward.REWARD_TYPE == "SUMMON")
        {
            SummonInfo summon = MainDataManager.GetStageManager().ghr(attend_reward.REWARD_VALUE);
            // The count label is visible only when REWARD_CNT exceeds 1, but its text is always
            // set, e.g. "x3".
            RR.B(resourceLayer, "Label_Cnt").SetActive(attend_reward.REWARD_CNT > 1);
            RR.B(resourceLayer, "Label_Cnt").GetComponent<UILabel>().text = "x" + attend_reward.REWARD_CNT;
            GameExtensions.FindComponent<UISprite>(resourceLayer.transform, "Sprite").spriteName = summon.SpriteName;
            GameExtensions.FindComponent<UILabel>(resourceLayer.transform, "Label").text = summon.TITLE;
        }
        else if (attend_reward.REWARD_TYPE.Equals("HERO"))
        {
            rewardValue1 = attend_reward.REWARD_VALUE;
            unitInfo = MainDataManager.GetStageManager().ggz(rewardValue1);
            RR.B(resourceLayer, "Label_Cnt").SetActive(attend_reward.REWARD_CNT > 1);
            RR.B(resourceLayer, "Label_Cnt").GetComponent<UILabel>().text = "x" + attend_reward.REWARD_CNT;
            SR.C(GameExtensions.FindComponent<UISprite>(resourceLayer.transform, "Frame"), unitInfo);
            SR.B(GameExtensions.FindComponent<UISlider>(resourceLayer.transform, "Rank"), unitInfo);
            GameExtensions.FindComponent<UILabel>(resourceLayer.transform, "Label").text = unitInfo.HERO_NAME;
            // Rank becomes a 0..1 slider fill by dividing by 7 as a float: rank 7 fills it, rank 3
            // gives about 0.43.
            GameExtensions.FindComponent<UISlider>(resourceLayer.transform, "Rank").sliderValue = unitInfo.RANK / 7f;
            GameExtensions.FindComponent<UISprite>(resourceLayer.transform, "Thumbnail").spriteName = unitInfo.SPRITE_NAME;
        }
        else if (attend_reward.REWARD_TYPE.Equals("ITEM"))
        {
            rewardValue2 = attend_reward.REWARD_VALUE;
            item = MainDataManager.GetStageManager().ghb(rewardValue2);
            RR.B(resourceLayer, "Label_Cnt").SetActive(attend_reward.REWARD_CNT > 1);
            RR.B(resourceLayer, "Label_Cnt").GetComponent<UILabel>().text = "x" + attend_reward.REWARD_CNT;
            GameExtensions.FindComponent<UILabel>(resourceLayer.transform, "Label").text = item.NAME;
            GameExtensions.FindComponent<UISlider>(resourceLayer.transform, "Rank").sliderValue = item.RANK / 7f;
            GameExtensions.FindComponent<UISprite>(resourceLayer.transform, "Thumbnail").spriteName = item.B;
        }
        else if (attend_reward.REWARD_TYPE.Equals("ACCESSORY"))
        {
            rewardValue3 = attend_reward.REWARD_VALUE;
            accessory = MainDataManager.GetStageManager().ghg(rewardValue3);
            RR.B(resourceLayer, "Label_Cnt").SetActive(attend_reward.REWARD_CNT > 1);
            RR.B(resourceLayer, "Label_Cnt").GetComponent<UILabel>().text = "x" + attend_reward.REWARD_CNT;
            GameExtensions.FindComponent<UILabel>(resourceLayer.transform, "Label").text = accessory.NAME;
            // Accessories fill the slider from GRADE instead of RANK.
            GameExtensions.FindComponent<UISlider>(resourceLayer.transform, "Rank").sliderValue = accessory.GRADE / 7f;
            GameExtensions.FindComponent<UISprite>(resourceLayer.transform, "Thumbnail").spriteName = accessory.D;
        }
        else if (attend_reward.REWARD_TYPE.Equals("ESSENCE"))
        {
            rewardValue4 = attend_reward.REWARD_VALUE;
            essence = MainDataManager.GetStageManager().ghi(rewardValue4);
            RR.B(resourceLayer, "Label_Cnt").SetActive(attend_reward.REWARD_CNT > 1);
            RR.B(resourceLayer, "Label_Cnt").GetComponent<UILabel>().text = "x" + attend_reward.REWARD_CNT;
            GameExtensions.FindComponent<UILabel>(resourceLayer.transform, "Label").text = essence.NAME;
            GameExtensions.FindComponent<UISlider>(resourceLayer.transform, "Rank").sliderValue = essence.RANK / 7f;
            GameExtensions.FindComponent<UISprite>(resourceLayer.transform, "Thumbnail").spriteName = essence.B;
        }
        else
        {
            // Resource rewards show a sprite chosen from the type string and the value with digit
            // grouping, e.g. 12345 as "12,345" in English cultures; the count label is not
            // touched.
            JR.B(GameExtensions.FindComponent<UISprite>(resourceLayer.transform, "Sprite"), attend_reward.REWARD_TYPE);
            GameExtensions.FindComponent<UILabel>(resourceLayer.transform, "Label").text = string.Format("{0:#,0}", attend_reward.REWARD_VALUE);
        }
    }

    public void setRewardCheck()
    {
        this.recievedMarkLayer.SetActive(true);
    }

    /// <summary>
    /// Returns quietly when no mark layer is assigned; otherwise shows it and plays the Animation
    /// component's default clip.
    /// </summary>
    public void setTodayCheck()
    {
        if (!(this.recievedMarkLayer != null))
            return;
        this.recievedMarkLayer.SetActive(true);
        bool flag = this.recievedMarkLayer.GetComponent<Animation>().Play();
    }
}
