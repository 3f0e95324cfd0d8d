/*
 * Renders one market product slot and handles taps on it. setProduct picks the essence,
 * item-or-accessory or hero layer from the upper-cased SELL_TYPE, fills it, and then sets the cost
 * and sold state. selectProduct opens the popup through a MarketController three parents up,
 * handing over purchaseResult. On a successful result, purchaseResult marks the product sold,
 * greys the slot and closes the popup. IS_SOLD reads the stored product, so it needs setProduct
 * first.
 */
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

  A.MarketProductInfo product;

  public void setProduct(A.MarketProductInfo prd) {
    product = prd;

    // With a PRODUCT_IDX of 0, no layer, cost or sold state is changed, so the slot keeps what it
    // showed before.
    if (product.PRODUCT_IDX != 0) {
      // SELL_TYPE is upper-cased before each comparison, so "hero" and "HERO" both match.
      EssenceLayer.SetActive (product.SELL_TYPE.ToUpper () == "ESSENCE");
      ItemLayer.SetActive (product.SELL_TYPE.ToUpper () == "ITEM" || product.SELL_TYPE.ToUpper () == "ACCESSORY");
      HeroLayer.SetActive (product.SELL_TYPE.ToUpper () == "HERO");

      switch (product.SELL_TYPE.ToUpper ()) {
      case "ESSENCE":
        A.VMB info = MainDataManager.instance.getJobEssenceDB (product.SELL_IDX);
        setEssence (info, product.CNT);
        setExpensive (product.CATEGORY);
        break;

      case "ITEM":
        Item item = MainDataManager.instance.getItem (product.SELL_IDX);
        setItem (item, product.CNT);
        setExpensive (product.CATEGORY);
        break;

      case "ACCESSORY":
        A.BMB acc = MainDataManager.instance.getAccessoryDB (product.SELL_IDX);
        setItem (acc, product.CNT);
        setExpensive (product.CATEGORY);
        break;

      // Heroes skip setExpensive, so ExpensiveLayer keeps whatever state it had.
      case "HERO":
        A.KNB h = MainDataManager.instance.GetHeroData (product.SELL_IDX);
        setHero (h); 

        break;
      }

      A.JR.B (CostTypeSprite, product.COST_TYPE);
      CostLabel.text = string.Format ("{0:n0}",product.FinalCost);

      setSold (product.IS_SOLD);
    }
  }

  void setEssence(A.VMB e, int cnt) {
    EssenceLayer.transform.FindChild ("Label").GetComponent<UILabel> ().text = e.NAME;
    EssenceLayer.transform.FindChild ("Label_Count").GetComponent<UILabel> ().text = "x" + cnt.ToString ();
    EssenceLayer.transform.FindChild ("Icon").GetComponent<UISprite> ().spriteName = e.B;
    EssenceLayer.transform.FindChild ("Label_Type").GetComponent<UILabel> ().text = e.C;
    JobIcon.gameObject.SetActive (false);
  }

  /// <summary>
  /// The item overload shows the job icon for the item's JOB_TYPE, while the accessory overload
  /// below hides that icon.
  /// </summary>
  void setItem(Item i, int cnt) {
    ItemLayer.transform.FindChild ("Label").GetComponent<UILabel> ().text = i.NAME;
    ItemLayer.transform.FindChild ("Label_Count").GetComponent<UILabel> ().text = "x" + cnt.ToString ();
    ItemLayer.transform.FindChild ("Icon_Equip").GetComponent<UISprite> ().spriteName = i.B;
    // Rank 7 fills the slider, and rank 1 gives about 0.14.
    ItemLayer.transform.FindChild ("Rank").GetComponent<UISlider> ().sliderValue = i.RANK / 7f;

    A.KR.B(JobIcon,i.JOB_TYPE);
  }

  void setItem(A.BMB a, int cnt) {
    ItemLayer.transform.FindChild ("Label").GetComponent<UILabel> ().text = a.NAME;
    ItemLayer.transform.FindChild ("Label_Count").GetComponent<UILabel> ().text = "x" + cnt.ToString ();
    ItemLayer.transform.FindChild ("Icon_Equip").GetComponent<UISprite> ().spriteName = a.D;
    ItemLayer.transform.FindChild ("Rank").GetComponent<UISlider> ().sliderValue = a.GRADE / 7f;

    JobIcon.gameObject.SetActive (false);
  }

  void setHero(A.KNB h) {
    HeroLayer.transform.FindChild ("Label").GetComponent<UILabel> ().text = h.HERO_NAME;
    HeroLayer.transform.FindChild ("Icon").GetComponent<UISprite> ().spriteName = h.HeroSpriteName;
    // The slider uses the product's RANK, and A.SR.B then receives the same slider.
    HeroLayer.transform.FindChild ("Rank").GetComponent<UISlider> ().sliderValue = product.RANK / 7f;

    A.SR.C (HeroLayer.transform.FindChild("Frame").GetComponent<UISprite>(), h);
    A.SR.B (HeroLayer.transform.FindChild("Rank").GetComponent<UISlider>(), h);

    A.KR.B(JobIcon, h.JobType);
  }

  /// <summary>
  /// Passing false only hides SoldLayer; colors set by an earlier true call stay as they are.
  /// </summary>
  void setSold(bool sold) {
    SoldLayer.SetActive (sold);

    if (sold) {
      // Widgets in all three layers are greyed to half intensity with full alpha, whichever layer
      // is visible.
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

    // Categories above 2 show the layer, so 3 shows it and 2 hides it. A missing ExpensiveLayer is
    // allowed.
    ExpensiveLayer.SetActive (category > 2);
  }

  public void selectProduct() {
    if (product.IS_SOLD)
      return;

    // This relies on the slot sitting exactly three levels below the MarketController in the
    // hierarchy.
    transform.parent.parent.parent.GetComponent<MarketController> ().openPopup (product, purchaseResult);
  }

  void purchaseResult (A.VLB r)
  {
    // A failed result leaves the product unsold and the popup open.
    if (r.RESULT) {
      product.IS_SOLD = true;
      setSold(true);

      transform.parent.parent.parent.GetComponent<MarketController> ().closePopup();
    }
  }
}
