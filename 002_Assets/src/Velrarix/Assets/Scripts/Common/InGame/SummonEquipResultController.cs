/*
 * Shows one summon result together with the resource spent on it. setEquipInfo stores the result,
 * fills the cost icon and count through setUseResourceInfo, and then branches on REWARD_TYPE to
 * fill either the equipment panel or the resource panel. The helpers read the stored summon, and
 * setRank chooses between a rank slider and star markers based on the reward type.
 */
using UnityEngine;

public class SummonEquipResultController : MonoBehaviour {
    public UISprite ResourceSprite;
    public UILabel ResourceValueLabel;
    public UISprite EquipIconSprite;
    public UISlider EquipRankSlider;
    public GameObject[] EquipRankStars;
    public UILabel EquipNameLabel;
    public UILabel EquipDescLabel;
    public Table EquipTypeTable;
    public UISprite EquipJobIconSprite;
    public GameObject equipRewardObject;
    public GameObject resourceRewardObject;
    public UISprite getResourceSprite;
    public UILabel getResourceValueLabel;

    A.RankRewardResult summon;
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public void setEquipInfo(A.RankRewardResult summon, string resourceType, int resourceValue) {
        this.summon = summon;

        setUseResourceInfo(resourceType, resourceValue);

        if (summon.REWARD_TYPE == "ITEM") {
            setLayer(false);
            setItemInfo();
        } else if (summon.REWARD_TYPE == "ACCESSORY") {
            setLayer(false);
            setAccessoryInfo();
        } else if (summon.REWARD_TYPE == "ESSENCE") {
            setLayer(false);
            setEssenceInfo();
        } else {
            setLayer(true);
            setResource();
        }
    }

    void setItemInfo() {
        Item item = MainDataManager.instance.getItem(summon.REWARD_VALUE);
        EquipIconSprite.spriteName = item.B;
        setRank(item.RANK);
        EquipNameLabel.text = item.NAME;
        EquipDescLabel.text = string.Empty;
        A.KR.B(EquipJobIconSprite, item.JOB_TYPE);
        // The type table is shown only for items, and repositionNow makes it lay out its children
        // again after the job icon changes.
        EquipTypeTable.gameObject.SetActive(true);
        EquipTypeTable.repositionNow = true;
    }
    void setAccessoryInfo() {
        A.BMB item = MainDataManager.instance.getAccessoryDB(summon.REWARD_VALUE);
        EquipIconSprite.spriteName = item.D;
        setRank(item.GRADE);
        EquipNameLabel.text = item.NAME;
        EquipDescLabel.text = string.Empty;
        EquipTypeTable.gameObject.SetActive(false);
    }
    void setEssenceInfo() {
        A.VMB item = MainDataManager.instance.getJobEssenceDB(summon.REWARD_VALUE);
        EquipIconSprite.spriteName = item.B;
        setRank(item.RANK);
        EquipNameLabel.text = item.NAME;
        EquipDescLabel.text = "X " + summon.REWARD_CNT;
        EquipTypeTable.gameObject.SetActive(false);
    }

    void setResource() {
        // Passing 0 hides the slider and turns every star off for resource rewards.
        setRank(0);
        A.JR.B(getResourceSprite, summon.REWARD_TYPE);
        getResourceValueLabel.text = string.Format("{0:#,0}", summon.REWARD_VALUE);
        EquipTypeTable.gameObject.SetActive(false);
    }

    void setLayer(bool isResource) {
        equipRewardObject.SetActive(!isResource);
        resourceRewardObject.SetActive(isResource);
    }


    void setRank(int rank) {
        switch (summon.REWARD_TYPE) {
            case "ITEM":
                EquipRankSlider.gameObject.SetActive(true);
                // Item RANK 7 fills the slider, and RANK 3 fills about 0.43 of it.
                EquipRankSlider.sliderValue = rank / 7f;
                rank = 0;
                break;
            default:
                EquipRankSlider.gameObject.SetActive(false);
                break;
        }
        // The star at index rank - 1 is lit, so an accessory of GRADE 3 lights star 2; items,
        // whose rank was reset to 0, and resources light none.
        for (int i = 0; i < EquipRankStars.Length; i++) {
            EquipRankStars[i].SetActive(i == rank - 1);
        }
    }

    void setUseResourceInfo(string resourceType, int resourceValue) {
        bool resourceImage = true;
        // The three gacha ticket types get fixed shop sprites; any other type goes to A.JR.B and
        // always shows its count.
        switch (resourceType) {
            case "GACHA_HERO":
                ResourceSprite.spriteName = "Shop_Hero";
                break;
            case "GACHA_EQUIP":
                ResourceSprite.spriteName = "Shop_Item";
                break;
            case "GACHA_FPT":
                ResourceSprite.spriteName = "Shop_Fpt";
                break;
            default:
                A.JR.B(ResourceSprite, resourceType);
                resourceImage = false;
                break;
        }
        // Example: a single hero ticket shows only its icon, while 10 of a currency show the icon
        // and "10".
        if (resourceImage && resourceValue <= 1) {
            ResourceValueLabel.gameObject.SetActive(false);
        } else {
            ResourceValueLabel.text = resourceValue.ToString();
            ResourceValueLabel.gameObject.SetActive(true);
        }
    }
    public void skip() {
        // Setting normalizedTime to 1 moves the Newequip clip to its end.
        animation["Newequip"].normalizedTime = 1;
    }
    public void close() {
        // Advances the tutorial when one is running and an active NGUILockButton is inside this
        // popup, then destroys the popup.
        if (GameObject.Find("TutorialManager") != null) {
            if (gameObject.GetComponentsInChildren<NGUILockButton>().Length > 0) {
                GameObject.Find("TutorialManager").SendMessage("NextTutorial");
            }
        }
        Destroy(gameObject);
    }
}
