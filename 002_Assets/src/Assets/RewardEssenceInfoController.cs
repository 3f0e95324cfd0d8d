using UnityEngine;

public class RewardEssenceInfoController : MonoBehaviour {
    public UILabel NameLabel;
    public UISprite EssenceSprite;
    public UILabel DescLabel;
    public UILabel TypeLabel;

    public void setReward(RewardData reward)
    {
        Essence essence = MainDataManager.instance.getEssence(reward.REWARD_VALUE);
        NameLabel.text = essence.NAME;
        EssenceSprite.spriteName = essence.getIconImageName();
        DescLabel.text = essence.DESCRIPTION;
        TypeLabel.text = (essence.TYPE == 1) ? Localization.Get("장비제작재료") : Localization.Get("전직재료");
    }
}
