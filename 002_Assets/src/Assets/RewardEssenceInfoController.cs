/*
 * Fills an essence detail view with the name, sprite and description from the essence record found
 * by REWARD_VALUE, plus a translated type label chosen by whether TYPE is 1.
 */
using UnityEngine;
using GameCore;

public class RewardEssenceInfoController : MonoBehaviour {
    public UILabel NameLabel;
    public UISprite EssenceSprite;
    public UILabel DescLabel;
    public UILabel TypeLabel;

    public void setReward(A.RewardInfo reward)
    {
        A.VMB essence = MainDataManager.instance.getJobEssenceDB(reward.REWARD_VALUE);
        NameLabel.text = essence.NAME;
        EssenceSprite.spriteName = essence.SPRITE_NAME;
        DescLabel.text = essence.DESCRIPTION;
        TypeLabel.text = (essence.TYPE == 1) ? Localizer.Translate("장비제작재료") : Localizer.Translate("전직재료");
    }
}
