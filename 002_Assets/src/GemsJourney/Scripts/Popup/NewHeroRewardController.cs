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
        DataManager.getInstance().commonClearUnitModel(UnitLayer);
        UnitInfo unit = DataManager.getInstance().getHeroUnitInfo(hero.HERO_IDX);
        DataManager.getInstance().commonMakeUnitModel(unit, UnitLayer, true);
        DataManager.getInstance().commonChangedImage(JobIconSprite, unit.JOB_TYPE);
        GrowLayer.SetActive(unit.JOB_TYPE == 10);
        HeroLayer.SetActive(unit.JOB_TYPE != 10);
    }

    public void setNewUnit(UnitInfo hero) {
        HeroNameLabel.text = hero.HERO_NAME;
        RankSlider.sliderValue = hero.RANK / 7f;
        DataManager.getInstance().commonClearUnitModel(UnitLayer);
        DataManager.getInstance().commonMakeUnitModel(hero, UnitLayer, true);
        DataManager.getInstance().commonChangedImage(JobIconSprite, hero.JOB_TYPE);
        GrowLayer.SetActive(hero.JOB_TYPE == 10);
        HeroLayer.SetActive(hero.JOB_TYPE != 10);
    }
}
