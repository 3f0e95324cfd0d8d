/*
 * Shows one boss reward: it switches between the hero, item and summon layers by REWARD_TYPE and
 * picks the sprite through stage-manager lookups keyed by REWARD_VALUE. showRewardDetail then
 * opens the detail view for any reward except a summon.
 */
using System;
using UnityEngine;


public class BossRewardController : MonoBehaviour
{
    public GameObject HeroLayer;
    public UISprite heroSprite;

    public GameObject ItemLayer;
    public UISprite ItemSprite;

    public GameObject SummonLayer;

    private A.RewardInfo reward = null;

    /// <summary>
    /// Item, accessory and essence rewards share the item layer and differ only in which lookup
    /// turns REWARD_VALUE into a sprite name. A type matching none of the five checks leaves the
    /// layers as they were; reward must not be null.
    /// </summary>
    public void setReward(A.RewardInfo reward)
    {
        this.reward = reward;


        if (reward.REWARD_TYPE.Equals("ITEM"))
        {
            ItemLayer.SetActive(true);
            HeroLayer.SetActive(false);
            SummonLayer.SetActive(false);

            Item item = MainDataManager.GetStageManager().ghb(reward.REWARD_VALUE);
            ItemSprite.spriteName = item.B;
        }

        if (reward.REWARD_TYPE.Equals("ACCESSORY"))
        {
            ItemLayer.SetActive(true);
            HeroLayer.SetActive(false);
            SummonLayer.SetActive(false);

            A.BMB accessory = MainDataManager.GetStageManager().ghg(reward.REWARD_VALUE);
            ItemSprite.spriteName = accessory.D;
        }

        if (reward.REWARD_TYPE.Equals("ESSENCE"))
        {
            ItemLayer.SetActive(true);
            HeroLayer.SetActive(false);
            SummonLayer.SetActive(false);

            A.VMB essence = MainDataManager.GetStageManager().ghi(reward.REWARD_VALUE);
            ItemSprite.spriteName = essence.B;
        }

        if (reward.REWARD_TYPE == "HERO")
        {
            ItemLayer.SetActive(false);
            HeroLayer.SetActive(true);
            SummonLayer.SetActive(false);

            A.KNB hero = MainDataManager.GetStageManager().ghw(reward.REWARD_VALUE);
            heroSprite.spriteName = hero.HeroSpriteName;
        }

        if (reward.REWARD_TYPE == "SUMMON")
        {
            ItemLayer.SetActive(false);
            HeroLayer.SetActive(false);
            SummonLayer.SetActive(true);
        }
    }

    /// <summary>
    /// Requires a prior setReward, since reward starts out null.
    /// </summary>
    public void showRewardDetail()
    {
        if (reward.REWARD_TYPE != "SUMMON")
        {
            MainViewController.RewardInfo(reward);
        }
    }
}
