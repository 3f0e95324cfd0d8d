/*
 * Shows one reward slot: a hero, an item, an essence, an accessory, a summon, or any other type
 * shown as a plain resource amount. Every public setReward overload copies its input into an
 * A.RewardInfo and passes it to the RewardInfo overload, which does all the drawing. That overload
 * turns off both layers, then turns on NotResourceLayer for the four typed rewards or
 * ResourceLayer for SUMMON and other types. It fills the sprite, the rank stars and the count
 * label from MainDataManager lookups keyed by REWARD_VALUE.
 */
using UnityEngine;

public class RaidRewardController : MonoBehaviour {
    public GameObject ResourceLayer;
    public GameObject NotResourceLayer;
    public GameObject[] rankStarts;
    public UISprite RankSprite;
    public UISprite heroSprite;
    public UISprite itemSprite;
    public UILabel RewardCntLabel;
    public UISprite ResourceSprite;
    public UILabel ResourceLabel;

    /// <summary>
    /// A null or empty type hides the whole slot and returns before any lookup. Any other type goes
    /// through the RewardInfo overload.
    /// </summary>
    public void setReward(string type, int value, int cnt)
    {
        if (string.IsNullOrEmpty(type))
        {
            gameObject.SetActive(false);
            return;
        }

        A.RewardInfo info = new A.RewardInfo();
        info.REWARD_TYPE = type;
        info.REWARD_VALUE = value;
        info.REWARD_CNT = cnt;
        setReward(info);
    }

    /// <summary>
    /// A positive REWARD_RANK replaces REWARD_CNT. The HERO branch reads REWARD_CNT as the rank, so
    /// with RANK 3 and CNT 1 the hero shows 3 stars. For ESSENCE or SUMMON the same number appears
    /// in the count label.
    /// </summary>
    public void setReward(A.OLB reward)
    {
        A.RewardInfo info = new A.RewardInfo();
        info.REWARD_TYPE = reward.REWARD_TYPE;
        info.REWARD_VALUE = reward.REWARD_VALUE;
        info.REWARD_CNT = reward.REWARD_CNT;

        if (reward.REWARD_RANK > 0)
        {
            info.REWARD_CNT = reward.REWARD_RANK;
        }

        setReward(info);
    }

    /// <summary>
    /// REWARD_TYPE must be non-null, because Equals is called on it. The type is matched exactly,
    /// and any string that matches no branch goes to the resource branch.
    /// </summary>
    public void setReward(A.RewardInfo reward)
    {
        // Both layers are reset first, so a reused slot does not keep the previous reward's layer
        // visible next to the new one.
        ResourceLayer.SetActive(false);
        NotResourceLayer.SetActive(false);

        if (reward.REWARD_TYPE.Equals("HERO"))
        {
            NotResourceLayer.SetActive(true);
            heroSprite.gameObject.SetActive(true);
            itemSprite.gameObject.SetActive(false);

            UnitInfo unit = MainDataManager.instance.getUnit(reward.REWARD_VALUE);
            heroSprite.spriteName = unit.SPRITE_NAME;

            // A positive REWARD_CNT wins; otherwise the unit's own rank is used. With CNT 0 and
            // unit.RANK 4, four stars show.
            int rank = (reward.REWARD_CNT > 0) ? reward.REWARD_CNT : unit.RANK;
            setRank(rank);

            // When RewardCntLabel is not assigned, ResourceLabel acts as the count label. Heroes
            // show no count either way.
            if (RewardCntLabel != null)
            {
                RewardCntLabel.gameObject.SetActive(false);
            }
            else
            {
                ResourceLabel.gameObject.SetActive(false);
            }
        }
        else if (reward.REWARD_TYPE.Equals("ITEM"))
        {
            NotResourceLayer.SetActive(true);
            heroSprite.gameObject.SetActive(false);
            itemSprite.gameObject.SetActive(true);

            Item item = MainDataManager.instance.getItem(reward.REWARD_VALUE);
            itemSprite.spriteName = item.SPRITE_NAME;
            // The item's stored RANK sets the stars, and REWARD_CNT is not read in this branch.
            setRank(item.RANK);

            if (RewardCntLabel != null)
            {
                RewardCntLabel.gameObject.SetActive(false);
            }
            else
            {
                ResourceLabel.gameObject.SetActive(false);
            }
        }
        else if (reward.REWARD_TYPE.Equals("ESSENCE"))
        {
            NotResourceLayer.SetActive(true);
            heroSprite.gameObject.SetActive(false);
            itemSprite.gameObject.SetActive(true);

            A.VMB essence = MainDataManager.instance.getJobEssenceDB(reward.REWARD_VALUE);
            itemSprite.spriteName = essence.SPRITE_NAME;
            setRank(essence.RANK);

            // Essence is the only typed reward on NotResourceLayer that shows its count.
            if (RewardCntLabel != null)
            {
                RewardCntLabel.gameObject.SetActive(true);
                RewardCntLabel.text = reward.REWARD_CNT.ToString();
            }
            else
            {
                ResourceLabel.gameObject.SetActive(true);
                ResourceLabel.text = reward.REWARD_CNT.ToString();
            }
        }
        else if (reward.REWARD_TYPE.Equals("ACCESSORY"))
        {
            NotResourceLayer.SetActive(true);
            heroSprite.gameObject.SetActive(false);
            itemSprite.gameObject.SetActive(true);

            A.BMB accessory = MainDataManager.instance.getAccessoryDB(reward.REWARD_VALUE);
            itemSprite.spriteName = accessory.SPRITE_NAME;
            // For accessories, GRADE drives the stars instead of a RANK field.
            setRank(accessory.GRADE);

            if (RewardCntLabel != null)
            {
                RewardCntLabel.gameObject.SetActive(false);
            }
            else
            {
                ResourceLabel.gameObject.SetActive(false);
            }
        }
        else if (reward.REWARD_TYPE.Equals("SUMMON"))
        {
            ResourceLayer.SetActive(true);

            A.SummonInfo summon = MainDataManager.instance.getSummonDB(reward.REWARD_VALUE);
            ResourceSprite.spriteName = summon.SpriteName;
            // ResourceLabel is cleared first. If RewardCntLabel is missing, the fallback below
            // writes the count back into it.
            ResourceLabel.text = "";

            if (RewardCntLabel != null)
            {
                RewardCntLabel.gameObject.SetActive(true);
                RewardCntLabel.text = reward.REWARD_CNT + "";
            }
            else
            {
                ResourceLabel.gameObject.SetActive(true);
                ResourceLabel.text = reward.REWARD_CNT + "";
            }
        }
        else
        {
            // Any type not matched above is treated as a resource. ResourceLabel shows
            // REWARD_VALUE (the amount, e.g. 500 shows "500"), not REWARD_CNT.
            ResourceLayer.SetActive(true);
            A.JR.B(ResourceSprite, reward.REWARD_TYPE);
            ResourceLabel.gameObject.SetActive(true);
            ResourceLabel.text = reward.REWARD_VALUE + "";

            if (RewardCntLabel != null)
            {
                RewardCntLabel.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Turns on the first rank stars and turns off the rest. With 5 stars and rank 3, indices 0 to
    /// 2 are on and 3 to 4 are off. A rank of 0 or less turns all of them off. The sprite name is
    /// plain concatenation, so rank 3 gives "Icon_Stage_03" and rank 12 gives "Icon_Stage_012".
    /// </summary>
    private void setRank(int rank)
    {
        for (int i = 0; i < rankStarts.Length; i++)
        {
            rankStarts[i].SetActive(i < rank);
        }

        if (RankSprite != null)
        {
            RankSprite.spriteName = "Icon_Stage_0" + rank;
        }
    }

    /// <summary>
    /// Uses the same rank override as the OLB overload.
    /// </summary>
    public void setReward(A.RankRewardResult reward)
    {
        A.RewardInfo info = new A.RewardInfo();
        info.REWARD_TYPE = reward.REWARD_TYPE;
        info.REWARD_VALUE = reward.REWARD_VALUE;
        info.REWARD_CNT = reward.REWARD_CNT;

        if (reward.REWARD_RANK > 0)
        {
            info.REWARD_CNT = reward.REWARD_RANK;
        }

        setReward(info);
    }

    /// <summary>
    /// There is no rank override here, so REWARD_CNT passes through unchanged.
    /// </summary>
    public void setReward(A.MLB reward)
    {
        A.RewardInfo info = new A.RewardInfo();
        info.REWARD_TYPE = reward.REWARD_TYPE;
        info.REWARD_VALUE = reward.REWARD_VALUE;
        info.REWARD_CNT = reward.REWARD_CNT;
        setReward(info);
    }
}
