/*
 * Manages a row of shop tab checkboxes. On enable, the Button_Block child of the second and third
 * tabs is shown when gie returns false for L_MARKET and MARKET. The setTab methods check only the
 * selected box, and the level-info methods toast the LEVEL that gif reports for those keys.
 */
using UnityEngine;
using System;

using A;

public class ShopTabController : MonoBehaviour {

	public UICheckbox[] tabCheckboxs;
	
	private int selectedIndex = 0;

	void OnEnable(){
		if(tabCheckboxs.Length > 1){
			if(tabCheckboxs[1] != null){
				GameObject go = tabCheckboxs[1].transform.FindChild("Button_Block").gameObject;
				if(go != null){
					go.SetActive((MainDataManager.GetStageManager().gie("L_MARKET",1) == false));
				}
			}
		}

		if(tabCheckboxs.Length > 2){
			if(tabCheckboxs[2] != null){
				GameObject go = tabCheckboxs[2].transform.FindChild("Button_Block").gameObject;
				if(go != null){
					go.SetActive((MainDataManager.GetStageManager().gie("MARKET",1) == false));
				}
			}
		}
	}

	public void setTab(int idx){
		// idx counts from 1, and 0 or less clamps to the first tab; e.g. setTab(3) selects index
		// 2.
		this.selectedIndex = Math.Max(idx-1,0);
		setTab();
	}

	public void setTab1(){
		this.selectedIndex = 0;
		setTab();
	}
	public void setTab2(){
		this.selectedIndex = 1;
		setTab();
	}
	public void setTab3(){
		this.selectedIndex = 2;
		setTab();
	}
	public void setTab4(){
		this.selectedIndex = 3;
		setTab();
	}
	public void setTab5(){
		this.selectedIndex = 4;
		setTab();
	}
	public void setTab6(){
		this.selectedIndex = 5;
		setTab();
	}
	public void setTab7(){
		this.selectedIndex = 6;
		setTab();
	}

	/// <summary>
	/// An index past the end of the array leaves every checkbox unchecked.
	/// </summary>
	private void setTab(){
		for(int i = 0; i<tabCheckboxs.Length; i++){
			tabCheckboxs[i].isChecked = (this.selectedIndex == i);
		}
	}

	public void showBadgeMarketLevelInfo(){
		int level = MainDataManager.GetStageManager().gif("L_MARKET",1).LEVEL;
		MainViewController.ToastAlert(GameCore.Localizer.Translate("훈장상점은 계정LV _LEVEL_OPEN_부터 이용할 수 있습니다.").Replace("_LEVEL_OPEN_", level.ToString()));
	}
	public void showBlackMarketLevelInfo(){
		int level = MainDataManager.GetStageManager().gif("MARKET",1).LEVEL;
		MainViewController.ToastAlert(GameCore.Localizer.Translate("암시장은 계정LV _LEVEL_OPEN_부터 이용할 수 있습니다.").Replace("_LEVEL_OPEN_", level.ToString()));
	}
}
