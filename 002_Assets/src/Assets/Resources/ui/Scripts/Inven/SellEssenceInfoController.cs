/*
 * Lets the player choose how many of one essence to sell, shows the gold total and sells after a
 * confirm. setUserEssence must run first. It stores the essence and asks the battle manager for
 * the per-unit price, which the callback stores in cost; calcSellCost and sellEssence read
 * cost.GOLD from it.
 */
using UnityEngine;
using GameCore;

public class SellEssenceInfoController : MonoBehaviour {

	public UILabel NameLabel;
	public UISprite EssenceSprite;
	public UILabel CountLabel;
	
	public UIInput SellCountLabel;
	public UILabel SellCostLabel;
	
	A.UserEssence ess_info;
	
	A.SMB cost;

	public void setUserEssence(A.UserEssence ess){
		ess_info = ess;

		MainDataManager.GetBattleManager().B(ess_info.ESSENCE_IDX,
		                                                                     delegate (A.SMB cost) {
												this.cost = cost;
		});

		NameLabel.text = ess.NAME;
		EssenceSprite.spriteName = ess.SPRITE_NAME;
		CountLabel.text = Localizer.Translate("보유")+" : "+ess.CNT;
		
		SellCostLabel.text="0";
		SellCountLabel.text="0";
		ess_info=ess;
	}
	
	void calcSellCost(){
		// The input text is parsed with Convert.ToInt32 and capped at the owned count. For
		// example, typing 50 with 30 owned shows 30 and a cost of 30 times GOLD.
		int cnt = System.Convert.ToInt32(SellCountLabel.text);
		if(cnt > ess_info.CNT){
			cnt = ess_info.CNT;
		}
		SellCountLabel.text = cnt+"";
		int cost = cnt * this.cost.GOLD;
		
		SellCostLabel.text = string.Format("{0:#,0}", cost);
	}
	
	void minusEssence(){
		int cnt = System.Convert.ToInt32(SellCountLabel.text);
		// The count steps down by 10 and stops at 0. plusEssence has no cap of its own, so
		// calcSellCost applies the owned limit after either step.
		cnt-=10;
		if(cnt<0){
			cnt=0;
		}
		SellCountLabel.text = cnt+"";

		calcSellCost();
	}
	
	void plusEssence(){
		int cnt = System.Convert.ToInt32(SellCountLabel.text);
		cnt+=10;
		SellCountLabel.text = cnt+"";
		
		calcSellCost();
	}
	
	void sellEssence(){
		int cnt = System.Convert.ToInt32(SellCountLabel.text);
		// The same owned cap is applied again here, so a stale input value cannot sell more than
		// CNT.
		if(cnt > ess_info.CNT){
			cnt = ess_info.CNT;
		}
		if(cnt<1){
			MainViewController.ToastAlert(Localizer.Translate("판매할 재료의 갯수를 확인하세요."));
			return;
		}
		int cost = cnt*this.cost.GOLD;
		UnityEngine.GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(
			Localizer.Translate("_COST_골드에 판매하시겠습니까?").Replace("_COST_",cost+""),
			delegate() {
				MainDataManager.GetBattleManager().G(ess_info.ESSENCE_IDX, cnt, _sellEssence);
			});
	}
	
	/// <summary>
	/// The sale result is not read; the panel just hides.
	/// </summary>
	void _sellEssence(A.VLB ret){
		gameObject.SetActive(false);
	}
}
