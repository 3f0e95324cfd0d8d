/*
 * Drives one summon slot. setSummonProduct fills its labels, icons and sprites from a
 * SummonProductInfo and works out a GachaType. While the product has a positive try limit, Update
 * refreshes the remaining-tries text or the free-summon countdown every frame. When the try-count
 * reset time passes, the summon cache is cleared and the product is fetched again until the server
 * returns a new reset stamp. A summon passes an inventory check, a confirmation message, a
 * currency check and a final bag check before MainDataManager is asked to summon. is_free and
 * is_tutorial are shared across these steps.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using A;
using Util;
using GameCore;

public class GachaHero : MonoBehaviour {
	public UILabel ProductNameLabel;
	public UILabel ShortDescLabel;
	public UILabel DescLabel;
	public UILabel FreeCountLabel;
	public UILabel FreeCooltimeLabel;
	public UISprite CostTypeIcon;
	public UILabel CostLabel;
	public GameObject PackLayer;
	public UISprite PackCostTypeIcon;
	public UILabel PackCostLabel;
	public UILabel PackNumberLabel;
	public UILabel AccumulationCountLabel;
	public GameObject RewardPrefab;
	public GameObject NewIcon;
	public UILabel LimitCountLabel;
	public UILabel VIPBonusLabel;
	public UISprite BGSprite;
	public UISprite GachaSprite;
	/// <summary>
	/// HH:MM:SS countdown rewritten by setLeftCount or setFreeSummon each frame; __doSummon places
	/// the last value in its not-yet-free message.
	/// </summary>
	private string next_free_at_str = string.Empty;
	/// <summary>
	/// Set only by __doSummon when a free try is usable; checkCostAndSummon, _doSummon and
	/// setSummonResult read it to skip the currency check and report a charge of 0.
	/// </summary>
	private bool is_free = false;
	/// <summary>
	/// True when a GameObject named TutorialManager exists at enable time; setSummonResult clears
	/// it after a successful summon so later summons are charged.
	/// </summary>
	private bool is_tutorial;
	/// <summary>
	/// Assigned by GachaListController before setSummonProduct; every reload and summon request
	/// uses this key.
	/// </summary>
	public string target_key = string.Empty;
	public GachaType gachaType;
	/// <summary>
	/// Stops the reset reload from starting again each frame; only setSummonProduct clears it, once
	/// fresh data has been applied.
	/// </summary>
	private bool is_load_summon = false;
	
	private SummonProductInfo summonProduct = null;
	private SummonInfo summonType = null;
	private GameObject Summon10Layer;

	void Start(){
		// Resource updates refresh the F_PT description, and VIP updates refresh the bonus label.
		MainDataManager.instance.addEventListener(MainDataManager.EVENT_TYPE.UPDATE_RESOURCE,this.gameObject,updateResource);
		MainDataManager.instance.addEventListener(MainDataManager.EVENT_TYPE.UPDATE_VIP,this.gameObject,updateVipBonus);
	}
	void OnEnable(){
		// Checked again on every enable because the tutorial object may come or go between
		// showings; the cost label is then rewritten to match.
		is_tutorial = GameObject.Find("TutorialManager") != null;
		if(summonProduct == null)
			return;
		if(is_tutorial && summonProduct.TARGET_KEY == "STORE_HERO"){
			this.CostLabel.text = Localizer.Translate("지금 받기");
		}else
			this.CostLabel.text = string.Format("{0:n0}", summonProduct.COST);
	}
	/// <summary>
	/// Only products whose TryLimit.CNT is above 0 tick. STORE_POINT products show the tries left,
	/// and all others show the free-summon state.
	/// </summary>
	void Update(){
		if(summonProduct != null){
			if(summonProduct.TryLimit != null){
				if(summonProduct.TryLimit.CNT > 0){
					if(summonProduct.TARGET_KEY == "STORE_POINT"){
						setLeftCount();
					}else{
						setFreeSummon();
					}
				}
			}
		}
	}
	/// <summary>
	/// Called on creation and again after each summon or reset reload. summonType is looked up
	/// first because setGachaType and the gacha sprite both read it.
	/// </summary>
	public void setSummonProduct(SummonProductInfo summon_prd){
		this.summonProduct = summon_prd;
		summonType = MainDataManager.instance.getSummonType(this.summonProduct.SUMMON_TYPE);

		setGachaType();

		ProductNameLabel.text = this.summonProduct.PRODUCT_NAME;
		ShortDescLabel.text = this.summonProduct.SHORT_DESC;
		DescLabel.text = this.summonProduct.DESCRIPTION;
		CostLabel.text = string.Format("{0:n0}", this.summonProduct.COST);

		// The pack controls are shown only when PACK_NUMBER is above 0.
		GameExtensions.SetActiveSafe(this.PackLayer, (this.summonProduct.PACK_NUMBER > 0));
		if(PackCostLabel != null){
			// When PACK_COST is 0 or less, the pack cost label keeps whatever text it already had.
			if(this.summonProduct.PACK_COST > 0){
				PackCostLabel.text = string.Format("{0:n0}", this.summonProduct.PACK_COST);
			}
		}
		if(PackNumberLabel != null && this.summonProduct.PACK_NUMBER > 0){
			this.PackNumberLabel.text = string.Format(Localizer.Translate("{0}회"),this.summonProduct.PACK_NUMBER);
		}

		// Both icons use the single COST_TYPE, because pack summons are paid in the same currency.
		JR.B(this.CostTypeIcon,this.summonProduct.COST_TYPE);
		JR.B(this.PackCostTypeIcon,this.summonProduct.COST_TYPE);

		if(this.summonProduct.TryLimit != null){
			if(this.summonProduct.TryLimit.CNT > 0){
				setTryCntInfo();
			}
		}

		if(summonProduct.TARGET_KEY == "STORE_POINT"){
			updateVipBonus();
		}

		if(AccumulationCountLabel != null){
			AccumulationCountLabel.text = string.Format("{0} : {1:n0}", Localizer.Translate("누적"),this.summonProduct.SUMMARY_CNT);
		}

		// Replaces the _F_PT_ placeholder with the user's current F_PT, e.g. 12345 becomes 12,345;
		// updateResource repeats this when resources change.
		if(this.summonProduct.COST_TYPE == "F_PT"){
			UserInfo c = MainDataManager.instance.getUserInfo();
			this.DescLabel.text = this.summonProduct.DESCRIPTION.Replace("_F_PT_",string.Format("{0:n0}", c.F_PT));
		}

		// Runs after the normal cost text is set, so the tutorial label replaces it.
		if(is_tutorial && this.summonProduct.TARGET_KEY == "STORE_HERO"){
			this.CostLabel.text = Localizer.Translate("지금 받기");
		}
		if(BGSprite != null){
			BGSprite.spriteName = (summonProduct.COST_TYPE == "GEM")?"gacha_slot":"gacha_slot2";
		}
		if(GachaSprite != null && summonType != null){
			// The sprite number is the sum of a cost part and a type part. GEM with HERO gives 0+1
			// = gacha_01, GEM with any other type gives gacha_02, non-GEM with HERO gives 2+1 =
			// gacha_03, and the rest give gacha_04.
			int type_idx = (summonProduct.COST_TYPE == "GEM")?0:2;
			int r_idx = (summonType.TYPE == "HERO")?1:2;
			GachaSprite.spriteName = string.Format("gacha_{0:D2}", type_idx+r_idx);
		}

		// Clearing the guard lets a later expired reset start a new reload.
		is_load_summon = false;
	}

	/// <summary>
	/// Unknown TYPE values fall back to ALL, and ALL makes both the hero and the item capacity
	/// checks apply. With a null summonType, gachaType keeps its earlier or inspector value.
	/// </summary>
	private void setGachaType(){
		if(summonType == null){
			return;
		}
		switch(summonType.TYPE){
		case "HERO":
			this.gachaType = GachaHero.GachaType.HERO;
			break;
		case "ITEM":
			this.gachaType = GachaHero.GachaType.ITEM;
			break;
		case "ESSENCE":
			this.gachaType = GachaHero.GachaType.ESSENCE;
			break;
		default:
			this.gachaType = GachaHero.GachaType.ALL;
			break;
		}
	}

	private void setTryCntInfo(){
		if(summonProduct.TARGET_KEY == "STORE_POINT"){
			if( LimitCountLabel != null){
				// Tries left are TryLimit.CNT - USER_TRY_CNT; e.g. CNT 5 with 2 used shows 3.
				this.LimitCountLabel.text = string.Format("{0} : {1}", Localizer.Translate("남은 횟수"),this.summonProduct.TryLimit.CNT-summonProduct.USER_TRY_CNT);
			}
		}else{
			if(FreeCountLabel != null){
				this.FreeCountLabel.text = string.Format("{0}({1})",Localizer.Translate("오늘 무료"),this.summonProduct.TryLimit.CNT-summonProduct.USER_TRY_CNT);
			}
		}
	}

	private void updateResource(){
		if(this.summonProduct.COST_TYPE == "F_PT"){
			UserInfo c = MainDataManager.instance.getUserInfo();
			this.DescLabel.text = this.summonProduct.DESCRIPTION.Replace("_F_PT_",string.Format("{0:n0}", c.F_PT));
		}
	}

	/// <summary>
	/// The bonus comes from the POINTSUMMON_0 entry of the dictionary ghn returns for the user's
	/// VIP level. VIP level 0 or a null dictionary shows +0%.
	/// </summary>
	private void updateVipBonus(){
		if(VIPBonusLabel != null){
			UserAccount myinfo = MainDataManager.instance.getUser();

			int bonus = 0;
			if(myinfo.VIP_LV > 0){
				Dictionary<string, GradeValueInfo> dic = MainDataManager.GetStageManager().ghn(myinfo.VIP_LV);
				if(dic != null){
					GradeValueInfo v = dic["POINTSUMMON_0"];
					bonus = v.INT_VALUE;
				}
			}
			VIPBonusLabel.text = string.Format("{2} ({0}: +{1}%)", Localizer.Translate("현재 혜택"), bonus, Localizer.Translate("VIP등급 상승 시 획득 상품의 최대 30%까지 추가 획득이 가능합니다."));
		}
	}
	private void setLeftCount(){
		// left_tspan is the time until the try count resets. Negative parts are clamped to 0, so
		// an expired reset shows 00:00:00 until the reload lands.
		TimeSpan left_tspan = this.summonProduct.TryCountResetTime - DateTime.Now;
		int leftCnt = (int)(summonProduct.TryLimit.CNT - summonProduct.USER_TRY_CNT);
		
		if(leftCnt > 0){
			setTryCntInfo();
		}else{
			this.next_free_at_str = string.Format("{0:D2}:{1:D2}:{2:D2}",Math.Max(0,left_tspan.Hours), Math.Max(0,left_tspan.Minutes), Math.Max(0,left_tspan.Seconds));
			this.LimitCountLabel.text = string.Format("{0} {1}",Localizer.Translate("다음 뽑기"), next_free_at_str);
		}
		// Once the reset time has passed, fresh data is requested; the is_load_summon guard keeps
		// this to one request.
		if(left_tspan.TotalSeconds < 0){
			loadSummonProduct();
		}
	}
	private void setFreeSummon(){
		TimeSpan left_tspan = this.summonProduct.TryCountResetTime - DateTime.Now;
		// RESET_FREE_AT is converted to local time so it can be compared with DateTime.Now.
		TimeSpan free_tspan = this.summonProduct.RESET_FREE_AT.ToDateTime().ToLocalTime() - DateTime.Now;

		int leftFreeCnt = (int)(summonProduct.TryLimit.CNT - summonProduct.USER_TRY_CNT);

		if(leftFreeCnt > 0){
			// Free tries remain and the free cooldown is over, so the claim text replaces the cost
			// and the new marker is shown.
			if(free_tspan.TotalSeconds < 0){
				// 무료상태.
				this.next_free_at_str = string.Empty;

				this.CostLabel.text = Localizer.Translate("지금 받기");

				GameExtensions.SetActiveSafe(NewIcon, true);
			}else{
				// The countdown shows whichever comes first, the free cooldown or the try-count
				// reset; e.g. free in 3 h but reset in 1 h shows 01:00:00.
				TimeSpan tspan = (free_tspan < left_tspan)?free_tspan:left_tspan;
				
				this.next_free_at_str = string.Format("{0:D2}:{1:D2}:{2:D2}",Math.Max(0,tspan.Hours), Math.Max(0,tspan.Minutes), Math.Max(0,tspan.Seconds)); 
				this.CostLabel.text = string.Format("{0:n0}", this.summonProduct.COST);

				GameExtensions.SetActiveSafe(NewIcon, false);
			}
		}else{
			// No free tries left, so the countdown targets the try-count reset.
			this.next_free_at_str = string.Format("{0:D2}:{1:D2}:{2:D2}",Math.Max(0,left_tspan.Hours), Math.Max(0,left_tspan.Minutes), Math.Max(0,left_tspan.Seconds)); 
			this.CostLabel.text = string.Format("{0:n0}", this.summonProduct.COST);

			GameExtensions.SetActiveSafe(NewIcon, false);
		}

		if(left_tspan.TotalSeconds < 0){
			loadSummonProduct();

			// The new marker is hidden while reloading, because the free state is out of date
			// until new data is applied.
			GameExtensions.SetActiveSafe(NewIcon, false);
		}
		FreeCooltimeLabel.text = this.next_free_at_str;
	}
	private void loadSummonProduct(){
		if(is_load_summon){return;}

		// 캐쉬초기화.
		is_load_summon = true;
		MainDataManager.instance.reset_summon_cache();
		MainDataManager.instance.getSummonProduct(this.target_key,cbLoadSummonProduct);

	}
	private void cbLoadSummonProduct(SummonProductInfo summon_prd){
		// An unchanged RESET_TRY_CNT_AT means the server has not rolled over yet. The request is
		// repeated every second until the stamp changes, and only then is the slot rebuilt and the
		// guard cleared.
		if(summonProduct.RESET_TRY_CNT_AT == summon_prd.RESET_TRY_CNT_AT){

			GameExtensions.InvokeDelayed(this, ()=>{
				MainDataManager.instance.getSummonProduct(this.target_key,cbLoadSummonProduct);
			},1.0f);
		}else{
			setSummonProduct(summon_prd);
		}
	}
	
	public void alert(){
		GameObject.Find ("00_Common").GetComponent<MainViewController> ().alert ("구현 중입니다.");
	}
	
	public void doSummon(){
		// A single summon needs room for 1.
		checkHeroInventoryCondition(1, __doSummon);
	}
	/// <summary>
	/// ret is not read. STORE_POINT products with no tries left stop here with a toast. Other
	/// limited products get a message saying a free try is usable now, how long until the next one,
	/// or that today's free tries are used.
	/// </summary>
	public void __doSummon(bool ret){
		string msg = string.Empty;
		this.is_free = false;
		TimeSpan free_tspan = this.summonProduct.RESET_FREE_AT.ToDateTime().ToLocalTime() - DateTime.Now;
		// Without a TryLimit the count is 0 and no free message is built.
		int leftFreeCnt = (this.summonProduct.TryLimit == null)?0:(int)(this.summonProduct.TryLimit.CNT - summonProduct.USER_TRY_CNT);
		
		if(this.summonProduct.TryLimit != null){
			if(this.summonProduct.TryLimit.CNT > 0){
				if(summonProduct.TARGET_KEY == "STORE_POINT"){
					if(leftFreeCnt <= 0){
						MainViewController.ToastAlert(Localizer.Translate("오늘의 시도 횟수를 모두 사용하였습니다."));
						return;
					}
				}else if(leftFreeCnt > 0){
					if(free_tspan.TotalSeconds < 0){
						this.is_free = true;

						switch(gachaType){
						case GachaType.HERO:
							msg =  Localizer.Translate("무료 기회를 이용하여 영웅을 뽑으시겠습니까?");
							break;
						case GachaType.ITEM:
							msg =  Localizer.Translate("무료 기회를 이용하여 영웅을 뽑으시겠습니까?");
							break;
						case GachaType.SUMMON:
							msg =  Localizer.Translate("무료 기회를 이용하여 뽑기권 세트를 뽑으시겠습니까?");
							break;
						case GachaType.ACCESSORY:
							msg =  Localizer.Translate("무료 기회를 이용하여 장신구를 뽑으시겠습니까?");
							break;
						default:
							msg =  Localizer.Translate("무료 기회를 이용하여 뽑으시겠습니까?");
							break;
						}
					}else{
						msg =  string.Format(Localizer.Translate("다음 무료 뽑기까지 {0} 남았습니다.\n"),this.next_free_at_str);
					}
				}else{
					msg =  Localizer.Translate("오늘의 무료 뽑기를 모두 사용하였습니다.\n");
				}
			}
		}

		if(is_tutorial){
			// The tutorial message replaces any notice built above.
			msg = Localizer.Translate("영웅을 소환하시겠습니까?");
		}

		// On the paid path, currency is compared with COST before the confirm dialog. The cost
		// sentence is appended to any earlier notice, such as the remaining wait.
		if(!is_free && !is_tutorial){
			UserInfo client_prppo = MainDataManager.instance.getUserInfo();

			int left_pay_resource = client_prppo.GetCurrency(this.summonProduct.COST_TYPE);

			if(left_pay_resource < this.summonProduct.COST){
				MainViewController.ToastAlert(Localizer.Translate("구매 비용이 부족합니다."));
				return;
			}

			switch(this.gachaType){
			case GachaType.HERO:
				msg += Localizer.Translate("_PAYMENT_TYPE_ _PAYMENT_VALUE_개를 사용하여 영웅을 뽑으시겠습니까?");
				break;
			case GachaType.ITEM:
				msg += Localizer.Translate("_PAYMENT_TYPE_ _PAYMENT_VALUE_개를 사용하여 장비를 뽑으시겠습니까?");
				break;
			case GachaType.SUMMON:
				msg += Localizer.Translate("_PAYMENT_TYPE_ _PAYMENT_VALUE_개를 사용하여 뽑기권 세트를 뽑으시겠습니까?");
				break;
			case GachaType.ACCESSORY:
				msg += Localizer.Translate("_PAYMENT_TYPE_ _PAYMENT_VALUE_개를 사용하여 장신구를 뽑으시겠습니까?");
				break;
			case GachaType.ESSENCE:
				msg += Localizer.Translate("_PAYMENT_TYPE_ _PAYMENT_VALUE_개를 사용하여 재료를 뽑으시겠습니까?");
				break;
			default:
				msg += Localizer.Translate("_PAYMENT_TYPE_ _PAYMENT_VALUE_개를 사용하여 뽑으시겠습니까?");
				break;
			}
		}
		// Placeholders are filled after every branch, so each message variant gets the currency
		// name from JR.C and the formatted COST.
		msg = msg.Replace("_PAYMENT_TYPE_", JR.C(this.summonProduct.COST_TYPE))
			.Replace("_PAYMENT_VALUE_",string.Format("{0:n0}", this.summonProduct.COST));

		GameObject.Find ("00_Common").GetComponent<MainViewController> ().confirm (msg, checkCostAndSummon);
	}
	
	
	/// <summary>
	/// Bags are checked again right before the request, with size 1; if they are full, the popup is
	/// shown and no request is sent.
	/// </summary>
	public void _doSummon(){
		checkBags(()=>{
			MainDataManager.instance.doSummon(this.target_key,this.is_free,is_tutorial,setSummonResult);
		},1);

	}

	/// <summary>
	/// Hero capacity is checked only for HERO and ALL. E.g. 48 units plus size 10 against
	/// UNIT_COUNT 50 gives 58 &gt; 50, so the popup appears; its confirm continues to the item
	/// check and its cancel does nothing.
	/// </summary>
	private void checkHeroInventoryCondition(int size, System.Action<bool> cb){
		UserInfo c = MainDataManager.instance.getUserInfo();
		List<UnitInfo> uList = MainDataManager.instance.getUnitInfoList();
		
		if(gachaType == GachaType.ALL || 
		   gachaType == GachaType.HERO){
			if(uList.Count + size > c.UNIT_COUNT){
				GameObject.Find ("00_Common").GetComponent<MainViewController> ().showCheckHeroInvenPopup(
					()=>{checkItemInventoryCondition(size,cb);},
					()=>{}, 
					size);
			}else{
				checkItemInventoryCondition(size,cb);
			}
		}else{
			checkItemInventoryCondition(size,cb);
		}
	}
	
	/// <summary>
	/// For ITEM and ALL, going over ITEM_COUNT shows a popup with no continue callback, so the flow
	/// ends there; otherwise cb(true) continues it.
	/// </summary>
	private void checkItemInventoryCondition(int size, System.Action<bool> cb){
		UserInfo c = MainDataManager.instance.getUserInfo();
		int inven_count = MainDataManager.instance.getItemInventoryCount();
		
		// 장비뽑기라면.
		if(gachaType == GachaType.ALL || 
		   gachaType == GachaType.ITEM){
			if(inven_count+size > c.ITEM_COUNT){
				GameObject.Find ("00_Common").GetComponent<MainViewController> ().showCheckItemInvenPopup(null,
					()=>{}, 
					size);
			}else{
				cb(true);
			}
		}else{
			cb(true);
		}
	}

	public void doSummonPack(){
		// Capacity is checked against PACK_NUMBER, the number of results the pack gives.
		checkHeroInventoryCondition(this.summonProduct.PACK_NUMBER,_doSummonPack);
	}
	
	/// <summary>
	/// Point products cannot be pack-summoned. Currency is compared with PACK_COST, and the confirm
	/// leads to checkBags with PACK_NUMBER and then the pack request.
	/// </summary>
	public void _doSummonPack(bool ret){
		if(summonProduct.TARGET_KEY == "STORE_POINT"){
			MainViewController.ToastAlert(Localizer.Translate("회원포인트 뽑기는 대상 아님"));
			return;
		}

		UserInfo client_prppo = MainDataManager.instance.getUserInfo();
		
		int left_pay_resource = client_prppo.GetCurrency(this.summonProduct.COST_TYPE);
		
		if(left_pay_resource < this.summonProduct.PACK_COST){
			MainViewController.ToastAlert(Localizer.Translate("구매 비용이 부족합니다."));
			return;
		}
		
		
		// Argument order matters: {0} is the currency name, {1} is PACK_COST and {2} is
		// PACK_NUMBER.
		string msg = string.Format(Localizer.Translate("{2}회 연속 뽑기 합니다. (비용: {0} {1:n0})"),
		                                  JR.C(this.summonProduct.COST_TYPE),
		                                  this.summonProduct.PACK_COST,
		                                  this.summonProduct.PACK_NUMBER);
		GameObject.Find ("00_Common").GetComponent<MainViewController> ().confirm (msg, 
		                                                                           ()=>{checkBags(()=>{MainDataManager.instance.doSummonPack(this.target_key,setSummonPackResult);},this.summonProduct.PACK_NUMBER);}
		);
	}

	/// <summary>
	/// Checks heroes and then items against size, and returns at the first overflow without calling
	/// cb; ALL runs both checks.
	/// </summary>
	private void checkBags(System.Action cb, int size){
		UserInfo c = MainDataManager.instance.getUserInfo();
		
		if(gachaType == GachaType.HERO || gachaType == GachaType.ALL){
			List<UnitInfo> uList = MainDataManager.instance.getUnitInfoList();
			if(uList.Count + size > c.UNIT_COUNT){
				GameObject.Find ("00_Common").GetComponent<MainViewController> ().showCheckHeroInvenPopup(null,
					null, 
					size);
				return;
			}
		}
		
		if(gachaType == GachaType.ITEM || gachaType == GachaType.ALL){
			int inven_count = MainDataManager.instance.getItemInventoryCount();
			if(inven_count+size > c.ITEM_COUNT){
				GameObject.Find ("00_Common").GetComponent<MainViewController> ().showCheckItemInvenPopup(null,
					null, 
					size);
				return;
			}
		}
		
		cb();
	}
	private string getFreeMessage(){
		string ret = string.Empty;

		return ret;
	}
	/// <summary>
	/// On success the tutorial flag ends and the product is fetched again to refresh the labels.
	/// The result is shown with a charged amount of 0 for free summons.
	/// </summary>
	private void setSummonResult(RankRewardResult summon){
		if(!summon.RESULT){
			MainViewController.ToastAlert(Localizer.Translate("뽑기 처리 중 오류가 발생했습니다."));
			return;
		}

		this.is_tutorial = false;
		MainDataManager.instance.getSummonProduct(this.target_key,setSummonProduct);
		MainViewController.doSummon(summon, this.summonProduct.COST_TYPE, (is_free)?0:this.summonProduct.COST);
	}
	/// <summary>
	/// An empty array counts as failure. The first result's REWARD_TYPE picks the hero or the
	/// equipment result popup, and the flag passed is true for GEM payments.
	/// </summary>
	private void setSummonPackResult(RankRewardResult[] summon){
		if(summon.Length == 0){
			MainViewController.ToastAlert(Localizer.Translate("뽑기 처리 중 오류가 발생했습니다."));
			return;
		}
		
		if(summon[0].REWARD_TYPE == "HERO"){
			this.Summon10Layer = (GameObject) Instantiate(Resources.Load("Popup/new_gacha_B", typeof(GameObject)));
			this.Summon10Layer.GetComponent<Summon10HeroResultController>().setSummon10List(summon, "GEM" == this.summonProduct.COST_TYPE);
			this.Summon10Layer.name = "RESULT_GACHA";
		}else{
			this.Summon10Layer = (GameObject) Instantiate(Resources.Load("Popup/new_gacha_ITEM10", typeof(GameObject)));
			this.Summon10Layer.GetComponent<Summon10EquipResultController>().setSummon10List(summon, "GEM" == this.summonProduct.COST_TYPE);
			this.Summon10Layer.name = "RESULT_GACHA";
		}

		MainDataManager.instance.getSummonProduct(this.target_key,setSummonProduct);
	}

	private void setSafeActive(GameObject go, bool flag){
		if(go != null){
			go.SetActive(flag);
		}
	}
	/// <summary>
	/// Confirm callback. For paid summons, if JR.B(COST_TYPE, COST) returns false, the
	/// JR.B(COST_TYPE) text is toasted and the summon stops.
	/// </summary>
	private void checkCostAndSummon(){
		if(!is_free && !is_tutorial){
			if(!JR.B(this.summonProduct.COST_TYPE, this.summonProduct.COST)){
				MainViewController.ToastAlert(JR.B(this.summonProduct.COST_TYPE));
				return;
			}
		}

		_doSummon();
	}

	/// <summary>
	/// setGachaType assigns only HERO, ITEM, ESSENCE or ALL; the message switches also handle
	/// SUMMON and ACCESSORY.
	/// </summary>
	public enum GachaType{
		HERO		=0,
		ITEM		=1,
		ACCESSORY	=2,
		SUMMON		=3,
		ALL			=4,
		POINT		=5,
		ESSENCE		=6,
	};
}
