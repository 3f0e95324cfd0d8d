/*
 * Fills a reward card for a newly obtained hero with its name, a rank bar at rank over 7 (rank 7
 * fills it), the unit display and the job icon, showing GrowLayer instead of HeroLayer when
 * JOB_TYPE is 10. setHero first looks up the UnitInfo by HERO_IDX, while setNewUnit takes the unit
 * directly.
 */
using UnityEngine;

public class NewHeroRewardController : MonoBehaviour {
    public UILabel      HeroNameLabel;
    public UISlider     RankSlider;
    public GameObject   UnitLayer;
    public UISprite     JobIconSprite;
    public UILabel      JobNameLabel;
    public GameObject   GrowLayer;
    public GameObject   HeroLayer;

    public void setHero(A.KNB hero) {
        HeroNameLabel.text = hero.HERO_NAME;
        RankSlider.sliderValue = hero.RANK / 7f;
        A.SR.B(UnitLayer);
        UnitInfo unit = MainDataManager.instance.getUnit(hero.HERO_IDX);
        A.SR.B(unit, UnitLayer, true);
        A.KR.B(JobIconSprite, unit.JOB_TYPE);
        GrowLayer.SetActive(unit.JOB_TYPE == 10);
        HeroLayer.SetActive(unit.JOB_TYPE != 10);
    }

    public void setNewUnit(UnitInfo hero) {
        HeroNameLabel.text = hero.HERO_NAME;
        RankSlider.sliderValue = hero.RANK / 7f;
        A.SR.B(UnitLayer);
        A.SR.B(hero, UnitLayer, true);
        A.KR.B(JobIconSprite, hero.JOB_TYPE);
        GrowLayer.SetActive(hero.JOB_TYPE == 10);
        HeroLayer.SetActive(hero.JOB_TYPE != 10);
    }
}
