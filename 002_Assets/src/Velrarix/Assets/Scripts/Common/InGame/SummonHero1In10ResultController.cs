/*
 * Plays the hero reveal for a summon result in three animation phases, NewGachaA_1 to NewGachaA_3,
 * and fills the hero card shown during them. setHeroInfo loads the hero data and sets the rarity
 * visuals, rank visuals and stats. It then starts phase 2 for heroes with RARE above 1, or goes
 * straight to phase 3 for the rest or when is_detail is set. The other public methods advance or
 * shorten phases, and the burst sound path runs only for the Japanese language code. Afterwards,
 * setTeamPosition can place the summoned unit in a team once per TEAM_CHANGE notification.
 */
using UnityEngine;

public class SummonHero1In10ResultController : MonoBehaviour {
    public GameObject[] Circle1List;
    public GameObject[] Circle2List;
    public Table HeroJobTable;
    public UISprite HeroJobIconSprite;
    public UISprite HeroRareSprite;
    public UILabel HeroJobLabel;
    public UILabel HeroNameLabel;
    public UISlider HeroRankSlider;
    public GameObject UnitLayer;
    public GameObject GemScreenLayer;
    A.RankRewardResult summon;
    public GameObject[] Effect1List;
    public GameObject[] Effect2List;
    public GameObject BtnOkLayer;

    public GameObject GoldHeroLayer;
    public GameObject SilverHeroLayer;
    public GameObject BronzeHeroLayer;
    public GameObject MonsterHeroLayer;

    public GameObject GoldHeroLayer2;
    public GameObject SilverHeroLayer2;
    public GameObject BronzeHeroLayer2;
    public GameObject MonsterHeroLayer2;

    public UILabel StrengthLabel;
    public UILabel StaminaLabel;
    public UILabel IntelLabel;
    public UILabel AgilityLabel;
    public UISprite TalentIconSprite;
    public GameObject BtnAddTeamLayer;
    public GameObject AddTeamPopup;
    /// <summary>
    /// Makes touchScreen act only once per popup.
    /// </summary>
    bool touched = false;
    /// <summary>
    /// Speed saved by pause for resume; it starts at 0.
    /// </summary>
    float b_speed = 0;
    // Use this for initialization
    void Start() {
        // teamChanged runs on each TEAM_CHANGE notification and lets setTeamPosition act again.
        MainDataManager.instance.Subscribe(NotiKeys.TEAM_CHANGE, gameObject, teamChanged);
    }

    // Update is called once per frame
    void Update() {

    }
    void OnEnable() {
    }
    public void startB() {
        gameObject.SetActive(true);
        animation.Stop("NewGachaA_2");
        animation.Play("NewGachaA_2");
    }
    /// <summary>
    /// Forces phase 1 to its end, then restarts phase 2 from its beginning.
    /// </summary>
    public void endA() {
        gameObject.SetActive(true);
        animation["NewGachaA_1"].normalizedTime = 1f;
        animation.Stop("NewGachaA_2");
        animation.Play("NewGachaA_2");
    }
    /// <summary>
    /// startC and endB both finish phase 2 and restart phase 3.
    /// </summary>
    public void startC() {
        gameObject.SetActive(true);
        animation["NewGachaA_2"].normalizedTime = 1f; // 마지막 스테이지로간다. 
        animation.Stop("NewGachaA_3");
        animation.Play("NewGachaA_3");
    }
    public void endB() {
        gameObject.SetActive(true);
        animation["NewGachaA_2"].normalizedTime = 1f;
        animation.Stop("NewGachaA_3");
        animation.Play("NewGachaA_3");
    }
    public void checkBurst() {
        // Every language except Japanese jumps phase 2 to 3.6 seconds, which shortens the burst.
        if (MainDataManager.languageCode() != "ja") {
            animation["NewGachaA_2"].time = 3.6f;
        }
    }
    public void playBurstSound() {
        // Runs only for Japanese and heroes with RARE above 1: two temporary objects, each given a
        // Self_destroy with LifeTime 5, are passed to A.SR.C, and the returned object is put in
        // state A.FUB.B.
        if (MainDataManager.languageCode() == "ja") {

            UnitInfo hero = MainDataManager.instance.getUnit(summon.REWARD_VALUE);
            if (hero.HERO.RARE > 1) {
                GameObject _bundleLoader = new GameObject();
                GameObject _loadObject = new GameObject();
                _bundleLoader.AddComponent<Self_destroy>().LifeTime = 5;
                _loadObject.AddComponent<Self_destroy>().LifeTime = 5;
                A.HL su = A.SR.C(hero, _bundleLoader, false, new Vector3(0, 0, 0), new Vector3(0, 0, 0), _loadObject);
                su.setState(A.FUB.B);
            }

        }
    }

    public void setHeroInfo(A.RankRewardResult summon, string resourceType, bool is_detail) {

        if (resourceType == "GEM") {
            GemScreenLayer.SetActive(true);
        } else {
            GemScreenLayer.SetActive(false);
        }
        BtnOkLayer.SetActive(true);
        this.summon = summon;
        A.KNB hero = MainDataManager.instance.GetHeroData(summon.REWARD_VALUE);

        A.KR.B(HeroJobIconSprite, hero.JobType);
        HeroJobLabel.text = hero.JobName;
        HeroNameLabel.text = hero.HERO_NAME;
        // The summoned rank replaces the card's RANK before the circle choice below reads it.
        hero.RANK = summon.REWARD_RANK;

        foreach (GameObject circleGo in Circle1List) {
            circleGo.SetActive(false);
        }
        foreach (GameObject circleGo in Circle2List) {
            circleGo.SetActive(false);
        }
        // Rank 3 picks circle 1, rank 4 picks 2, ranks 5 and 6 pick 3, and any other rank picks 0;
        // both circle lists need at least four entries.
        int a0 = 0;
        switch (hero.RANK) {
            case 3:
                a0 = 1;
                break;
            case 4:
                a0 = 2;
                break;
            case 5:
            case 6: // 동급 처리 
                a0 = 3;
                break;
        }

        Circle1List[a0].SetActive(true);
        Circle2List[a0].SetActive(true);

        // Exactly one of the four tint layers is on for RARE 0 to 3; any other RARE leaves all of
        // them off.
        GoldHeroLayer.SetActive(hero.RARE == 3);
        SilverHeroLayer.SetActive(hero.RARE == 2);
        BronzeHeroLayer.SetActive(hero.RARE == 1);
        MonsterHeroLayer.SetActive(hero.RARE == 0);

        GoldHeroLayer2.SetActive(hero.RARE == 3);
        SilverHeroLayer2.SetActive(hero.RARE == 2);
        BronzeHeroLayer2.SetActive(hero.RARE == 1);
        MonsterHeroLayer2.SetActive(hero.RARE == 0);
        A.SR.B(HeroRareSprite, hero);
        A.KR.B(TalentIconSprite, (UISprite)null, hero.TALENT_IDX);
        HeroJobTable.repositionNow = true;
        A.SR.B(HeroRankSlider, hero);
        // Summoned rank divided by 7, so rank 4 sets about 0.57.
        HeroRankSlider.sliderValue = summon.REWARD_RANK / 7f;
        UnitInfo ui = MainDataManager.instance.getUnit(summon.REWARD_VALUE);
        A.SR.B(UnitLayer);
        A.HL su = A.SR.B(ui, UnitLayer, true);
        // Level 1 and the summoned rank are written before the four stat labels read the unit.
        ui.LEVEL = 1;
        ui.RANK = summon.REWARD_RANK;
        StrengthLabel.text = ui.STRENGTH.ToString();
        StaminaLabel.text = ui.STAMINA.ToString();
        IntelLabel.text = ui.INTELLIGENCE.ToString();
        AgilityLabel.text = ui.AGILITY.ToString();

        // Effects are set only when Effect2List is non-empty, and then both lists need four
        // entries; only the entry matching RARE is active.
        if (Effect2List.Length > 0) {
            for (int i = 0; i < 4; i++) {
                Effect1List[i].SetActive(hero.RARE == i);
                Effect2List[i].SetActive(hero.RARE == i);
            }
        }

        // is_detail skips the phase 2 burst; otherwise only heroes with RARE above 1 get it.
        if (is_detail) {
            startC();
        } else {
            if (ui.HERO.RARE > 1) {
                startB();
            } else {
                startC();
            }
        }

    }
    public void touchScreen() {
        if (touched) { return; }
        touched = true;
        // The first touch moves phase 1 to 30 seconds; later touches and skips do nothing.
        animation["NewGachaA_1"].time = 30f;
    }
    public void skip() {
        touchScreen();
    }
    public void close() {
        if (GameObject.Find("TutorialManager") != null) {
            if (gameObject.GetComponentsInChildren<NGUILockButton>().Length > 0) {
                GameObject.Find("TutorialManager").SendMessage("NextTutorial");
            }
        }
        Destroy(gameObject);
    }

    public void pause() {
        // Stores the clip speed and freezes it; resume restores the stored speed.
        b_speed = animation["NewGacha"].speed;
        Debug.Log("speed : " + animation["NewGacha"].speed);
        animation["NewGacha"].speed = 0;
    }
    public void resume() {
        animation["NewGacha"].speed = b_speed;
    }

    public void showAddTeam() {
        NGUITools.SetActive(AddTeamPopup, true);
    }
    bool team_set = false;
    public void setTeamPosition(string sPos) {
        if (team_set) { return; }
        // int.Parse throws on text that is not an integer, before team_set changes.
        int _pos = int.Parse(sPos);
        // Set before the unit lookup, so even when no unit is found, further calls are ignored
        // until teamChanged runs.
        team_set = true;
        // Carries only the new POSITION for updateUnitInfo.
        UnitInfo ui = new UnitInfo();
        ui.POSITION = _pos;

        UnitInfo ui2 = MainDataManager.instance.getMyUnit(summon.MY_SEQ);
        if (ui2 != null) {
            MainDataManager.instance.updateUnitInfo(ui2, ui);
        }


    }
    void teamChanged() {
        team_set = false;
    }
}
