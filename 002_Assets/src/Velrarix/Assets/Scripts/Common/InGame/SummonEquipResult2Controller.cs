/*
 * Shows the outcome of an equipment summon one card at a time. setSummon10List stores a batch and
 * shows its first entry, each nextPlay shows the next entry and replays the card animation, and
 * the call after the last entry closes the popup; setEquipInfo instead shows one result on its
 * own. _setEquipInfo branches on REWARD_TYPE to fill either the equipment panel or the resource
 * panel, then picks a card back from the gem flag and an effect and rarity layer from a 0 to 3
 * tier. The summon, is_last and result_idx fields carry state between these calls.
 */
using UnityEngine;

public class SummonEquipResult2Controller : MonoBehaviour {
    public UISprite EquipIconSprite;
    public UISlider EquipRankSlider;
    public UILabel EquipNameLabel;
    public UILabel EquipDescLabel;
    public UISprite EquipJobIconSprite;
    public UISprite ResourceSprite;
    public UILabel ResourceValueLabel;
    public GameObject GemScreenLayer;
    public GameObject ResultEquipLayer;
    public GameObject ResultResourceLayer;
    public GameObject BtnOkLayer;
    public GameObject BtnTouchLayer;
    public GameObject BtnSkipLayer;
    public GameObject[] Effect1List;
    public GameObject[] Effect2List;
    public GameObject RareLayer;
    public GameObject SuperRareLayer;
    public GameObject UltraRareLayer;
    public GameObject RareCardBackLayer;
    public GameObject SuperRareCardBackLayer;
    public GameObject UltraRareCardBackLayer;
    /// <summary>
    /// Current result; the set*Info helpers and setRank read it, so _setEquipInfo assigns it before
    /// calling them.
    /// </summary>
    A.RankRewardResult summon;
    /// <summary>
    /// Decides which button _setEquipInfo shows: the OK button when true, the touch-to-continue
    /// button when false.
    /// </summary>
    bool is_last = false;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    A.RankRewardResult[] summon_list;
    /// <summary>
    /// Index of the next entry to show; after setSummon10List it is 1 because entry 0 is already on
    /// screen.
    /// </summary>
    int result_idx = 0;
    bool _is_gem = false;
    public void setSummon10List(A.RankRewardResult[] summon_list, bool is_gem) {
        _is_gem = is_gem;
        result_idx = 0;
        this.summon_list = summon_list;
        // Entry 0 is shown with whatever is_last already holds, which is false unless setEquipInfo
        // ran on this instance before.
        _setEquipInfo(summon_list[result_idx], is_gem);
        result_idx++;
    }
    public void nextPlay() {
        BtnSkipLayer.SetActive(true);
        // Example with 10 results: calls with result_idx 1 to 9 show entries 1 to 9, the call at 9
        // sets is_last because 9 + 1 >= 10, and the next call, at 10, closes the popup.
        if (result_idx >= summon_list.Length) {
            close();
        } else {
            if (result_idx + 1 >= summon_list.Length) {
                is_last = true;
            } else {
                is_last = false;
            }
            _setEquipInfo(summon_list[result_idx], _is_gem);
            // Stop rewinds the clip so Play runs it from the start for each new card.
            animation.Stop("NewGacha_item 2");
            animation.Play("NewGacha_item 2");
            result_idx++;
        }
    }
    public void setEquipInfo(A.RankRewardResult summon, bool is_gem) {
        // A single result is always the last one, so the OK button shows at once.
        is_last = true;
        _setEquipInfo(summon, is_gem);
    }
    public void _setEquipInfo(A.RankRewardResult summon, bool is_gem) {
        GemScreenLayer.SetActive(is_gem);
        BtnOkLayer.SetActive(is_last);
        BtnTouchLayer.SetActive(!is_last);
        this.summon = summon;

        // Tier 0 to 3 that selects the effect and rarity layers below; resource rewards keep 0.
        int rank = 0;
        if (summon.REWARD_TYPE == "ITEM") {
            setLayer(false);
            setItemInfo();
            Item _item = MainDataManager.instance.getItem(summon.REWARD_VALUE);
            int _rank;
            // RANK 5 or more maps to 3, RANK 4 to 2, RANK 3 to 1 and anything lower to 0; for
            // example, an item of RANK 4 gets the super rare layer.
            if (_item.RANK >= 5) {
                _rank = 3;
            } else if (_item.RANK >= 4) {
                _rank = 2;
            } else if (_item.RANK >= 3) {
                _rank = 1;
            } else {
                _rank = 0;
            }

            rank = _rank;
        } else if (summon.REWARD_TYPE == "ACCESSORY") {
            setLayer(false);
            setAccessoryInfo();
            A.BMB _item = MainDataManager.instance.getAccessoryDB(summon.REWARD_VALUE);
            int _rank;
            // Same thresholds as for items, applied to GRADE.
            if (_item.GRADE >= 5) {
                _rank = 3;
            } else if (_item.GRADE >= 4) {
                _rank = 2;
            } else if (_item.GRADE >= 3) {
                _rank = 1;
            } else {
                _rank = 0;
            }

            rank = _rank;
        } else if (summon.REWARD_TYPE == "ESSENCE") {
            setLayer(false);
            setEssenceInfo();
            A.VMB _item = MainDataManager.instance.getJobEssenceDB(summon.REWARD_VALUE);
            // Essence rank is shifted down by one, so RANK 1 gives tier 0 and RANK 4 gives tier 3;
            // a RANK outside 1 to 4 gives a tier that no effect or rarity layer matches.
            rank = _item.RANK - 1;
        } else {
            setLayer(true);
            setResource();
        }


        // All three backs are cleared first so only one stays on; this method never turns on the
        // rare back.
        RareCardBackLayer.SetActive(false);
        SuperRareCardBackLayer.SetActive(false);
        UltraRareCardBackLayer.SetActive(false);
        if (is_gem) {
            UltraRareCardBackLayer.SetActive(true);
        } else {
            SuperRareCardBackLayer.SetActive(true);
        }

        // Effect1List needs at least four entries, and only the one whose index equals the tier is
        // active.
        for (int i = 0; i < 4; i++) {
            Effect1List[i].SetActive(rank == i);
        }


        RareLayer.SetActive(false);
        SuperRareLayer.SetActive(false);
        UltraRareLayer.SetActive(false);
        // Tier 0 leaves all three rarity layers off.
        if (rank == 3) {
            UltraRareLayer.SetActive(true);
        } else if (rank == 2) {
            SuperRareLayer.SetActive(true);
        } else if (rank == 1) {
            RareLayer.SetActive(true);
        }
    }

    void setItemInfo() {
        Item item = MainDataManager.instance.getItem(summon.REWARD_VALUE);
        EquipIconSprite.spriteName = item.B;
        setRank(item.RANK);
        EquipNameLabel.text = item.NAME;
        EquipDescLabel.text = string.Empty;
        A.KR.B(EquipJobIconSprite, item.JOB_TYPE);
    }
    void setAccessoryInfo() {
        A.BMB item = MainDataManager.instance.getAccessoryDB(summon.REWARD_VALUE);
        EquipIconSprite.spriteName = item.D;
        setRank(item.GRADE);
        EquipNameLabel.text = item.NAME;
        EquipDescLabel.text = string.Empty;
        EquipJobIconSprite.gameObject.SetActive(false);
    }
    void setEssenceInfo() {
        A.VMB item = MainDataManager.instance.getJobEssenceDB(summon.REWARD_VALUE);
        EquipIconSprite.spriteName = item.B;
        setRank(item.RANK);
        EquipNameLabel.text = item.NAME;
        EquipDescLabel.text = "X " + summon.REWARD_CNT;
        EquipJobIconSprite.gameObject.SetActive(false);
    }

    void setResource() {
        A.JR.B(ResourceSprite, summon.REWARD_TYPE);
        // The #,0 pattern groups digits, so a numeric 12345 shows as 12,345.
        ResourceValueLabel.text = string.Format("{0:#,0}", summon.REWARD_VALUE);
    }

    void setLayer(bool isResource) {
        ResultEquipLayer.SetActive(!isResource);
        ResultResourceLayer.SetActive(isResource);
    }

    void setRank(int rank) {
        Debug.Log("rank : " + rank);
        switch (summon.REWARD_TYPE) {
            case "ITEM":
            case "ACCESSORY":
            case "ESSENCE":
                EquipRankSlider.gameObject.SetActive(true);
                // Dividing by 7f keeps float division, so rank 5 fills about 0.71 of the slider
                // instead of 0.
                EquipRankSlider.sliderValue = rank / 7f;
                rank = 0;
                break;
            default:
                EquipRankSlider.gameObject.SetActive(false);
                break;
        }
    }
    public void skip() {
        // Jumps the intro clip to 3.5 seconds; nextPlay shows the skip button again for the next
        // card.
        animation["NewGacha_item_1"].time = 3.5f;
        BtnSkipLayer.SetActive(false);
    }
    public void close() {
        // If a tutorial is running and this popup holds an active NGUILockButton, the tutorial is
        // advanced before the popup is destroyed.
        if (GameObject.Find("TutorialManager") != null) {
            if (gameObject.GetComponentsInChildren<NGUILockButton>().Length > 0) {
                GameObject.Find("TutorialManager").SendMessage("NextTutorial");
            }
        }
        Destroy(gameObject);
    }

}
