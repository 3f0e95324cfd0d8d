/*
 * Shows a purchase popup for one market product. openPopup stores the product and callback, shows
 * only the info layer matching SELL_TYPE and fills it. buyProduct checks free hero or item slots,
 * then asks for confirmation, and buyConfirm sends the request with the stored callback. close
 * clears both fields, so buyProduct and buyConfirm rely on an earlier openPopup.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using GameCore;

public class MarketPopupController : MonoBehaviour
{
  public GameObject EquipInfoLayer;
  public GameObject EssenceInfoLayer;
  public GameObject HeroInfoLayer;
  public GameObject AccessoryInfoLayer;

  A.MarketProductInfo product;

  private Action<A.VLB> purchase_cb;


  public void openPopup (A.MarketProductInfo mp, Action<A.VLB> cb)
  {
    product = mp;

    purchase_cb = cb;

    // A null product still overwrites both stored fields but leaves the popup's active state as it
    // was.
    if (mp != null) {
      gameObject.SetActive (true);

      EquipInfoLayer.SetActive (mp.SELL_TYPE == "ITEM");
      EssenceInfoLayer.SetActive (mp.SELL_TYPE == "ESSENCE");
      HeroInfoLayer.SetActive (mp.SELL_TYPE == "HERO");
      AccessoryInfoLayer.SetActive (mp.SELL_TYPE == "ACCESSORY");


      // A SELL_TYPE outside these four cases leaves every layer hidden and nothing filled.
      switch (mp.SELL_TYPE) {
       case "ITEM":
        EquipInfoLayer.GetComponent<MarketPopupProductController> ().SetProduct (mp);
        break;
      case "ACCESSORY":
        AccessoryInfoLayer.GetComponent<MarketPopupProductController> ().SetProduct (mp);
        break;
      case "ESSENCE":
        EssenceInfoLayer.GetComponent<MarketPopupProductController> ().SetProduct (mp);
        break;
      case "HERO":
        HeroInfoLayer.GetComponent<MarketPopupProductController> ().SetProduct(mp);
        break;
      }
    }
  }


  public void buyProduct() {
    if (product.SELL_TYPE == "HERO") {
        A.UserInfo up = MainDataManager.GetEquipCharManager().gmp();
        List<UnitInfo> units= MainDataManager.GetBattleManager().gkp();

        // Free slots are UNIT_COUNT minus the units counted. For example, a count of 50 with 48
        // units and a CNT of 3 leaves 2 free, so this popup closes and the inventory popup opens
        // instead.
        if (up.UNIT_COUNT - units.Count < product.CNT) {
          gameObject.SetActive(false);   
          GameObject.Find ("00_Common").GetComponent<MainViewController> ().showCheckHeroInvenPopup (null, null, product.CNT);

          return;
        }
    }

    if (product.SELL_TYPE == "ITEM" || product.SELL_TYPE == "ACCESSORY") {
      A.UserInfo up = MainDataManager.GetEquipCharManager().gmp();
      int items= MainDataManager.GetBattleManager().gjq().Count;
      // The same rule as for heroes, with ITEM_COUNT and the item list size, covers both items and
      // accessories.
      if (up.ITEM_COUNT - items < product.CNT) {
        gameObject.SetActive(false);   
        GameObject.Find ("00_Common").GetComponent<MainViewController> ().showCheckItemInvenPopup (null, null, product.CNT);

        return;
      }
    }

  // The translated prompt fills _COST_TYPE_ and _COST_, with the cost in group-separated form, and
  // passes buyConfirm as the callback.
  GameObject.Find ("00_Common").GetComponent<MainViewController> ().confirm(Localizer.Translate("이 상품을 _COST_TYPE_ _COST_개로 구매하시겠습니까?").Replace ("_COST_TYPE_", A.JR.C(product.COST_TYPE)).Replace ("_COST_", string.Format ("{0:n0}", product.FinalCost))  , buyConfirm);
  }

  public void close() {
    product = null;
    purchase_cb = null;
    gameObject.SetActive(false);
  }


  private void buyConfirm() {
    // When A.JR.B returns false for the cost type and final cost, a toast is shown after 0.2
    // seconds and no purchase call is made.
    if(!A.JR.B(product.COST_TYPE, product.FinalCost)) {
      Util.GameExtensions.InvokeDelayed (this, () => { 
        MainViewController.ToastAlert(A.JR.B(product.COST_TYPE));
      }, 0.2f);
      return;
    }

    MainDataManager.GetEquipCharManager().B(product.MARKET_TYPE, product.PRODUCT_IDX, purchase_cb); 
  }
}
