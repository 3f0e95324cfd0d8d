using UnityEngine;
using System;

public class MarketProductSlotController : MonoBehaviour
{
  public UISprite JobIcon;
  public GameObject EssenceLayer;
  public GameObject ItemLayer;
  public GameObject HeroLayer;
  public GameObject SoldLayer;
  public UISprite CostTypeSprite;
  public UILabel CostLabel;
  public bool IS_SOLD {
    get {
      return product.IS_SOLD;
    }
  }
  public GameObject ExpensiveLayer;

  MarketObjectBin.MarketProduct product;

  public void setProduct(MarketObjectBin.MarketProduct prd) {
    product = prd;

    if (product.PRODUCT_IDX != 0) {
      EssenceLayer.SetActive (product.SELL_TYPE.ToUpper () == "ESSENCE");
      ItemLayer.SetActive (product.SELL_TYPE.ToUpper () == "ITEM" || product.SELL_TYPE.ToUpper () == "ACCESSORY");
      HeroLayer.SetActive (product.SELL_TYPE.ToUpper () == "HERO");

      switch (product.SELL_TYPE.ToUpper ()) {
      case "ESSENCE":
        EssenceBin.Essence info = MainDataManager.instance.getEssenceInfo (product.SELL_IDX);
        setEssence (info, product.CNT);
        setExpensive (product.CATEGORY);
        break;

      case "ITEM":
        Item item = MainDataManager.instance.getItemInfo (product.SELL_IDX);
        setItem (item, product.CNT);
        setExpensive (product.CATEGORY);
        break;

      case "ACCESSORY":
        A.BMB acc = MainDataManager.instance.getAccessoryInfo (product.SELL_IDX);
        setItem (acc, product.CNT);
        setExpensive (product.CATEGORY);
        break;

      case "HERO":
        HeroInfoBin.Hero h = MainDataManager.instance.getHeroInfo (product.SELL_IDX);
        setHero (h); 

        break;
      }

      Util.setCostTypeSprite (CostTypeSprite, product.COST_TYPE);
      CostLabel.text = string.Format ("{0:n0}",product.get_B());

      setSold (product.IS_SOLD);
    }
  }

  void setEssence(EssenceBin.Essence e, int cnt) {
    EssenceLayer.transform.FindChild ("Label").GetComponent<UILabel> ().text = e.NAME;
    EssenceLayer.transform.FindChild ("Label_Count").GetComponent<UILabel> ().text = "x" + cnt.ToString ();
    EssenceLayer.transform.FindChild ("Icon").GetComponent<UISprite> ().spriteName = e.get_B();
    EssenceLayer.transform.FindChild ("Label_Type").GetComponent<UILabel> ().text = e.get_C();
    JobIcon.gameObject.SetActive (false);
  }

  void setItem(Item i, int cnt) {
    ItemLayer.transform.FindChild ("Label").GetComponent<UILabel> ().text = i.NAME;
    ItemLayer.transform.FindChild ("Label_Count").GetComponent<UILabel> ().text = "x" + cnt.ToString ();
    ItemLayer.transform.FindChild ("Icon_Equip").GetComponent<UISprite> ().spriteName = i.get_B();
    ItemLayer.transform.FindChild ("Rank").GetComponent<UISlider> ().sliderValue = i.RANK / 7f;

    ExerciseManager.setJob(JobIcon,i.JOB_TYPE);
  }

  void setItem(A.BMB a, int cnt) {
    ItemLayer.transform.FindChild ("Label").GetComponent<UILabel> ().text = a.NAME;
    ItemLayer.transform.FindChild ("Label_Count").GetComponent<UILabel> ().text = "x" + cnt.ToString ();
    ItemLayer.transform.FindChild ("Icon_Equip").GetComponent<UISprite> ().spriteName = a.get_D();
    ItemLayer.transform.FindChild ("Rank").GetComponent<UISlider> ().sliderValue = a.GRADE / 7f;

    JobIcon.gameObject.SetActive (false);
  }

  void setHero(HeroInfoBin.Hero h) {
    HeroLayer.transform.FindChild ("Label").GetComponent<UILabel> ().text = h.HERO_NAME;
    HeroLayer.transform.FindChild ("Icon").GetComponent<UISprite> ().spriteName = h.get_D();
    HeroLayer.transform.FindChild ("Rank").GetComponent<UISlider> ().sliderValue = product.RANK / 7f;

    BattleLockerStageController.setHeroFrame (HeroLayer.transform.FindChild("Frame").GetComponent<UISprite>(), h);
    BattleLockerStageController.setHeroRank (HeroLayer.transform.FindChild("Rank").GetComponent<UISlider>(), h);

    ExerciseManager.setJob(JobIcon, h.get_B());
  }

  void setSold(bool sold) {
    SoldLayer.SetActive (sold);

    if (sold) {
      EssenceLayer.transform.FindChild ("Icon").GetComponent<UISprite> ().color = new Color(0.5f, 0.5f, 0.5f, 1);
      EssenceLayer.transform.FindChild ("Label").GetComponent<UILabel> ().color = new Color(0.5f, 0.5f, 0.5f, 1);
      EssenceLayer.transform.FindChild ("Label_Count").GetComponent<UILabel> ().color = new Color(0.5f, 0.5f, 0.5f, 1);

      ItemLayer.transform.FindChild ("Icon_Equip").GetComponent<UISprite> ().color = new Color(0.5f, 0.5f, 0.5f, 1);
      ItemLayer.transform.FindChild ("Icon_Equip").GetComponent<UISprite> ().color = new Color(0.5f, 0.5f, 0.5f, 1);
      ItemLayer.transform.FindChild ("Label").GetComponent<UILabel> ().color = new Color(0.5f, 0.5f, 0.5f, 1);
      ItemLayer.transform.FindChild ("Label_Count").GetComponent<UILabel> ().color = new Color(0.5f, 0.5f, 0.5f, 1);

      HeroLayer.transform.FindChild ("Icon").GetComponent<UISprite> ().color = new Color(0.5f, 0.5f, 0.5f, 1);
      HeroLayer.transform.FindChild ("Label").GetComponent<UILabel> ().color = new Color(0.5f, 0.5f, 0.5f, 1);

      CostLabel.color = new Color(0.5f, 0.5f, 0.5f, 1);
    }
  }

  void setExpensive(int category) {
    if (ExpensiveLayer == null)
      return;

    ExpensiveLayer.SetActive (category > 2);
  }

  public void selectProduct() {
    if (product.IS_SOLD)
      return;

    transform.parent.parent.parent.GetComponent<MarketController> ().openPopup (product, purchaseResult);
  }

  void purchaseResult (MarketObjectBin.PurchaseResultBin r)
  {
    if (r.RESULT) {
      product.IS_SOLD = true;
      setSold(true);

      transform.parent.parent.parent.GetComponent<MarketController> ().closePopup();
    }
  }
}
