/*
 * Fills one info layer of the market popup from a MarketProductInfo. It looks up the sold essence,
 * item, accessory or hero by SELL_IDX and sets the icon, name, rank and type widgets. Items also
 * get one grid row for each positive stat. clearGrid resets the idx row counter and removes old
 * rows, then drawStat1 and drawStat2 place each new row at idx times the grid cell height and
 * advance idx.
 */
using UnityEngine;
using System;
using GameCore;

public class MarketPopupProductController : MonoBehaviour {
  public UISprite IconSprite;
  public UILabel NameLabel;

  public UISprite TypeSprite;
  public UILabel TypeLabel;
  public UILabel CountLabel;

  public UISlider RankSlider;

  public UILabel DescLabel;

  public UISprite AltarSprite;

  public UIGrid ItemOptionGrid;
  public GameObject ItemOptionPrefab;

  public GameObject HeroUnitLayer;
  public Table JobTable;
  public UILabel JobNameLabel;

  public UISprite CostTypeSprite;
  public UILabel CostLabel;


  /// <summary>
  /// Row counter shared by drawStat1 and drawStat2. Only clearGrid resets it, so the rows of one
  /// item are numbered without gaps across both helpers.
  /// </summary>
  int idx = 0;

  public void SetProduct(A.MarketProductInfo mp) {
    if (mp != null) {
      // The n0 format adds group separators and no decimals, so in an English culture 12500 shows
      // as 12,500.
      CostLabel.text = string.Format ("{0:n0}",mp.FinalCost);
      A.JR.B (CostTypeSprite, mp.COST_TYPE);

      if (mp.SELL_TYPE == "ESSENCE") {
        CountLabel.text = "수량 : " + mp.CNT.ToString ();
        A.VMB e = MainDataManager.instance.getJobEssenceDB (mp.SELL_IDX);

        IconSprite.spriteName = e.B;

        NameLabel.text = e.NAME;

        TypeLabel.text = e.DESCRIPTION;
      } else if (mp.SELL_TYPE == "ITEM") {
        Item item = MainDataManager.instance.getItem (mp.SELL_IDX);

        IconSprite.spriteName = item.B;

        NameLabel.text = item.NAME;

        // Ranks map onto the slider's 0 to 1 range by dividing by 7, so rank 7 fills it and rank 3
        // gives about 0.43.
        RankSlider.sliderValue = item.RANK / 7f;

        TypeSprite.gameObject.SetActive (true);
        A.KR.B(TypeSprite, item.JOB_TYPE);
        TypeLabel.text = A.KR.B(item.JOB_TYPE, item.SLOT);

        drawItemOptions (item);
      } else if(mp.SELL_TYPE == "ACCESSORY") {
        A.BMB accessory = MainDataManager.instance.getAccessoryDB (mp.SELL_IDX);

        IconSprite.spriteName = accessory.D;

        NameLabel.text = accessory.NAME;

        RankSlider.sliderValue = accessory.GRADE / 7f;

        DescLabel.text = accessory.C;
      } else if (mp.SELL_TYPE == "HERO") {
        A.KNB h = MainDataManager.instance.GetHeroData(mp.SELL_IDX);

        NameLabel.text = h.HERO_NAME;

        A.SR.B(RankSlider, h);  

        // This overwrites the slider value after A.SR.B has received the slider, using the
        // product's RANK rather than the hero's. For example, RANK 5 gives about 0.71.
        RankSlider.sliderValue = mp.RANK / 7f;

        A.KR.B(TypeSprite,h.JobType); 

        JobNameLabel.text = h.JobName;
        JobTable.repositionNow = true;
        
        A.SR.B(AltarSprite,h); 

        // The unit is built from the hero's starting job, starting level and active skill. It is
        // passed with HeroUnitLayer and the vectors (140,140,1) and zero to A.SR.C, after the
        // layer's old children are destroyed.
        UnitInfo info = new UnitInfo();
        info.HERO_IDX = h.HERO_IDX;
        info.RANK = h.RANK;
        info.JOB_IDX = h.START_JOB_IDX;
        info.ACTIVE_SKILL_IDX = h.ActiveSkillIdx;
        info.LEVEL = h.START_LV;

        Util.GameExtensions.DestroyChildren(HeroUnitLayer);

        A.HL hctrl = A.SR.C( info, HeroUnitLayer, true,
            new Vector3(140, 140, 1)
            ,new Vector3(0,0,0)
          );  
      }
    }
  }

  void drawItemOptions(Item i) {
    clearGrid (ItemOptionGrid);

    // The four base stats use fixed translated labels, and drawStat1 adds a row only when a value
    // is above zero.
    drawStat1 (i.STRENGTH, Localizer.Translate("힘"));
    drawStat1 (i.STAMINA, Localizer.Translate("체력"));
    drawStat1 (i.INTELLIGENCE, Localizer.Translate("지능"));
    drawStat1 (i.AGILITY, Localizer.Translate("민첩"));

    // Each pair of lambdas reads one stat value and its display name from the same item, so one
    // helper covers all sixteen of these stats.
    drawStat2 (item => {return item.S_HP;}, item => {return item.NM_HP;}, i);
    drawStat2 (item => {return item.S_PATT;}, item => {return item.NM_PATT;}, i);
    drawStat2 (item => {return item.S_MATT;}, item => {return item.NM_MATT;}, i);
    drawStat2 (item => {return item.S_PDEF;}, item => {return item.NM_PDEF;}, i);
    drawStat2 (item => {return item.S_MDEF;}, item => {return item.NM_MDEF;}, i);
    drawStat2 (item => {return item.S_HEAL_POWER;}, item => {return item.NM_HEAL_POWER;}, i);
    drawStat2 (item => {return item.S_CRI_POWER;}, item => {return item.NM_CRI_POWER;}, i);
    drawStat2 (item => {return item.S_ATT_SPEED;}, item => {return item.NM_ATT_SPEED;}, i);
    drawStat2 (item => {return item.S_HITRATE_POWER;}, item => {return item.NM_HITRATE_POWER;}, i);
    drawStat2 (item => {return item.S_DODGE_POWER;}, item => {return item.NM_DODGE_POWER;}, i);
    drawStat2 (item => {return item.S_P_PENETRATION;}, item => {return item.NM_P_PENETRATION;}, i);
    drawStat2 (item => {return item.S_M_PENETRATION;}, item => {return item.NM_M_PENETRATION;}, i);
    drawStat2 (item => {return item.S_DAMAGE_REDUCE_POWER;}, item => {return item.NM_DAMAGE_REDUCE_POWER;}, i);
    drawStat2 (item => {return item.S_SKILL_ATTACK_SPEED;}, item => {return item.NM_SKILL_ATTACK_SPEED;}, i);
    drawStat2 (item => {return item.S_REGISTCC;}, item => {return item.NM_REGISTCC;}, i);
    drawStat2 (item => {return item.S_REGISTDISEASE;}, item => {return item.NM_REGISTDISEASE;}, i);
    // Each row already has an explicit position from idx. The grid's own Reposition runs 0.2
    // seconds later through InvokeDelayed.
    Util.GameExtensions.InvokeDelayed (this, ItemOptionGrid.Reposition, 0.2f);
  }

  void drawStat1(int stat, string label) {
    if (stat > 0) {
      GameObject option = (GameObject)Instantiate (ItemOptionPrefab);
      option.transform.FindChild ("Label").GetComponent<UILabel> ().text = label;
      option.transform.FindChild ("Label_Stat").GetComponent<UILabel> ().text = stat.ToString();
      option.transform.parent = ItemOptionGrid.transform;
      option.transform.localScale = new Vector3 (1, 1, 1);
      // Rows stack downward. With a cell height of 40, idx 0 sits at y 0 and idx 2 at y -80.
      option.transform.localPosition = new Vector3(0, -idx * ItemOptionGrid.cellHeight, -10);
      option.name = "STAT1_OPTION_" + (idx < 0 ? "0" + idx : "" + idx);
      idx++;
    }
  }

  public void drawStat2(Func<Item, int> t, Func<Item, string> t2, Item i) {
    // The value getter is called twice, once for the test and once for the text.
    if (t(i) > 0) {
      GameObject option = (GameObject)Instantiate (ItemOptionPrefab);
      option.transform.FindChild ("Label").GetComponent<UILabel> ().text = t2(i);
      option.transform.FindChild ("Label_Stat").GetComponent<UILabel> ().text = t(i).ToString();
      option.transform.parent = ItemOptionGrid.transform;
      option.transform.localScale = new Vector3 (1, 1, 1);
      option.transform.localPosition = new Vector3(0, -idx * ItemOptionGrid.cellHeight, -10);
      option.name = "STAT2_OPTION_" + (idx < 0 ? "0" + idx : "" + idx);
      idx++;
    }
  }

  void clearGrid(UIGrid grid) {
    // If the grid's parent has a draggable panel, its scroll position is reset before the rows are
    // rebuilt. Without such a panel, that step is skipped.
    UIDraggablePanel panel = grid.transform.parent.GetComponent<UIDraggablePanel>();
    if(panel != null) {
      panel.ResetPosition();
    }

    idx = 0;
    Util.GameExtensions.DestroyChildren(grid.gameObject);
  }
}
