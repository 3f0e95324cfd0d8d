/*
 * Drives one training slot card, shown as locked, open or training a hero. It asks the object
 * three levels up to open a slot, show the hero list or end training, and it feeds growth essences
 * to the trained hero. There are two feeding paths: a click in the half second after startExp
 * spends one essence at once, while a held press previews repeated uses and then sends the total
 * in one request. The doing flag lets only one such request run at a time.
 */
using UnityEngine;
using System.Collections.Generic;

using A;
using Util;

public class TrainingSlotController : MonoBehaviour 
{
    public GameObject LockedLayer;
    public GameObject OpenLayer;
	public GameObject TrainingLayer;
	
	public GameObject CostLayer;
	public UILabel CostLabel;

	LevelOpenInfo training_slot;
	
	public UILabel ExpLabel;
    public UILabel Exp2Label;
	public UILabel LockedDescLabel;

    public GameObject VIPLayer;
    public UILabel VipLabel;

	bool is_open = false;
	bool set_hero = false;
	
	void Start () 
	{
	}
	
	public void reloadInfo()
	{
		setTrainingSlot(training_slot);
	}
	
	UnitInfo unit = null;

	Dictionary<string, int> expMap = null;

	
	public void setTrainingSlot(LevelOpenInfo training_slot)
	{
		// Each call starts from locked and closed. Only the branches below and setHeroInfo change
		// that, so any other OPEN_TYPE stays locked.
		is_open = false;
		
		this.training_slot = training_slot;
		setLayer(LockedLayer);

		this.gameObject.name = "SLOT_" + training_slot.IDX.ToString("000");

		ExpLabel.text = MR.B("_LV_xp / 1시간").Replace("_LV_", training_slot.EXP.ToString());
		if (Exp2Label != null)
        {
            Exp2Label.text = ExpLabel.text;
        }
	
		if(training_slot.OPEN_TYPE == "ACCOUNT_LV")
		{
			UserAccount om = MainDataManager.GetEquipCharManager().gmn();
			// Opens once the account level reaches OPEN_VALUE; for example, level 20 opens a slot
			// whose OPEN_VALUE is 20.
			if(om.ACCOUNT_LV >= training_slot.OPEN_VALUE)
			{
				setLayer(OpenLayer);
				is_open = true;
			}
			else
				LockedDescLabel.text = MR.B("계정 레벨 _LV_이상 오픈").Replace("_LV_", training_slot.OPEN_VALUE.ToString());
		}

        VIPLayer.SetActive(training_slot.OPEN_TYPE == "VIP_LV");
        if (training_slot.OPEN_TYPE == "VIP_LV")
        {
            UserAccount om = MainDataManager.GetEquipCharManager().gmn();
            if (om.VIP_LV >= training_slot.OPEN_VALUE)
            {
                setLayer(OpenLayer);
                is_open = true;
            }
            else
			{
                LockedDescLabel.text = MR.B("VIP 레벨 _LV_이상 오픈").Replace("_LV_", training_slot.OPEN_VALUE.ToString());
                VipLabel.text = training_slot.OPEN_VALUE.ToString();
			}
        }

        CostLayer.SetActive(training_slot.OPEN_TYPE == "GEM");
        if (training_slot.OPEN_TYPE == "GEM")
        {
            CostLabel.text = training_slot.OPEN_VALUE.ToString();
            LockedDescLabel.text = MR.B("열기");

			// A GEM slot counts as open once glc returns a training record for its IDX; until then
			// it shows the price.
			UserTraining mpb = MainDataManager.GetBattleManager().glc(training_slot.IDX);
			if (mpb != null)
			{
				setLayer(OpenLayer);
				is_open = true;
			}
        }

		setHeroInfo();
		// lateReload calls reloadInfo, which comes back here, so while the card stays active and
		// no hold is running it refreshes every 5 seconds.
		if(this.gameObject.activeInHierarchy)
			GameExtensions.InvokeDelayed(this, lateReload, 5.0f) ;
	}
	
	void setHeroInfo()
	{
		set_hero = false;
		
		UserTraining mpb = MainDataManager.GetBattleManager().glc(training_slot.IDX);
		unit = null;
		if(mpb != null)
		if(mpb.UNIT_SEQ > 0)
		{
			set_hero = true;
			setLayer(TrainingLayer);
			unit = MainDataManager.GetBattleManager().glv(mpb.UNIT_SEQ);
			// Assumes glv finds the unit; a null result would throw here.
			HeroHeadSprite.spriteName = unit.SPRITE_NAME;
			HeroNameLabel.text = unit.HERO_NAME;
			KR.B(JobTypeSprite, unit.JOB_TYPE);
			JobNameLabel.text = unit.JOB_NAME;

			UnitLevelLabel.text = "LV"+unit.LEVEL.ToString();
			// Rank is shown out of 7, so rank 3 gives about 0.43; EXP_PERC is a percentage, so 45
			// gives 0.45.
			RankSlider.sliderValue = unit.RANK / 7.0f;

			ExpSlider.sliderValue = unit.EXP_PERC/100f;
			ExpPercLabel.text = unit.EXP_PERC+"%";
		}
	}
	
	void setLayer(GameObject layer)
	{
		// Only the layer passed in is shown; passing any other object hides all three.
		LockedLayer.SetActive(LockedLayer==layer);
		OpenLayer.SetActive(OpenLayer==layer);
		TrainingLayer.SetActive(TrainingLayer==layer);
	}

	void clickTraining()
	{
		// A nonzero selected essence turns the click into feeding, which takes priority over
		// ending, starting or opening training.
		int ess_idx = MainDataManager.GetEquipCharManager().gor();
		if(0 < ess_idx)
		{
			selectUnit();
			return;
		}
		
		if(set_hero)
		{
			GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(MR.B("훈련을 종료하시겠습니까?"),()=>
			{
				// The message goes three parents up, so the card must sit exactly that deep below
				// the object that handles endTraining, showHeroList and openTrainingSlot.
				transform.parent.parent.parent.gameObject.SendMessage("endTraining", training_slot.IDX);
			});
		}
		else
		{
			if(is_open)
				transform.parent.parent.parent.gameObject.SendMessage("showHeroList", training_slot.IDX);
			else if(training_slot.OPEN_TYPE == "GEM")
			{
				UserInfo om = MainDataManager.GetEquipCharManager().gmp();
				if(om.GEM < training_slot.OPEN_VALUE)
					MainViewController.ToastAlert(MR.B("보석이 부족합니다."));
				else
					GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(MR.B("보석 _VALUE_개를 사용하여 훈련 슬롯을 오픈하시겠습니까?").
                       		Replace("_VALUE_",training_slot.OPEN_VALUE.ToString()),()=>
                    {
						transform.parent.parent.parent.gameObject.SendMessage("openTrainingSlot", training_slot.IDX);
					});
			}
		}
	}

	void setExpMap(Dictionary<string, int> expMap)
    {
		this.expMap = expMap;
    }
	
	void setUpdate()
	{
		setHeroInfo();
	}
	
	bool doing = false;
	void selectUnit()
	{
		if(unit == null)
			return;
		GameLog.Print("selectUnit : ");
		
		// check_scroll is true only from startExp until checkStart runs 0.5 seconds later.
		if(!check_scroll)
			return;
		if(doing)
			return;
		doing = true;
		
		int essence_idx = MainDataManager.GetEquipCharManager().gor();
		UserEssence ue = MainDataManager.GetEquipCharManager().goy(essence_idx);
		if(0 < ue.CNT)
		{
			UseCountLabel.text = "X 1";
			// Spends exactly one essence. On success it stores the returned unit and essence and
			// refreshes this card and the grow list entry; doing is cleared on either outcome.
			MainDataManager.GetBattleManager ().B(unit.UNIT_SEQ, essence_idx, 1, delegate(EssenceResult ret) {
				if(!ret.RESULT) {
					MainViewController.ToastAlert(MR.B("영웅 성장 중 오류가 발생했습니다."));
					doing = false;
					return;
				}
				MainDataManager.GetBattleManager ().B (ret.UNIT);
				MainDataManager.GetEquipCharManager ().B (ret.USER_ESSENCE);
				setUpdate();

				UseCountLabel.text = string.Empty;
				UserEssence ue2 = MainDataManager.GetEquipCharManager().goq(essence_idx);
				GameObject.Find ("Content_PC/21_Popup/P_Training/Tab_Grow").GetComponent<TrainingGrowListController>().setUserEssence(ue2);
				doing = false;
			});
		}
		else
		{
			MainViewController.ToastAlert(MR.B("성장재료를 모두 소비했습니다."));
			doing = false;
		}
	}
	
	public UILabel UnitLevelLabel;
	public UILabel HeroNameLabel;
	public UISprite HeroHeadSprite;
	public UISprite JobTypeSprite;
	public UILabel JobNameLabel;
	public UISlider RankSlider;

	public UISlider ExpSlider;
	public UILabel ExpPercLabel;
	public UILabel UseCountLabel;
	bool continue_exp = false;
	float y;
	bool check_scroll = false;
	void startExp()
	{
		if(unit == null)
			return;
		int essence_idx = MainDataManager.GetEquipCharManager().gor();
		if(essence_idx == 0)
			return;
		GameLog.Print("startExp : ");
		// Remembers the scroll position of the grandparent so checkStart can tell a hold from a
		// drag.
		y = transform.parent.parent.localPosition.y;

		GameExtensions.InvokeDelayed(this, checkStart, 0.5f);
		continue_exp = true;
		check_scroll = true;
	}

	void checkStart()
	{
		float dy = transform.parent.parent.localPosition.y;
		// Less than 30 units of movement counts as a hold: moving from y 100 to 115 starts
		// continuous feeding, while moving to 140 does not.
		if(Mathf.Abs(y - dy) < 30)
		{
			if(continue_exp)
				_startExp();
			//오래 터치해서 경험치 추가
		}
		check_scroll = false;
	}

	UnitInfo tempUnit;
	void _startExp()
	{
		int essence_idx = MainDataManager.GetEquipCharManager().gor();
		UserEssence ue = MainDataManager.GetEquipCharManager().goq(essence_idx);
		// Continuous feeding applies only to essences whose ESSENCE.TYPE is 3.
		if(ue.ESSENCE.TYPE != 3)
			return;
		
		UnitInfo herounit = MainDataManager.GetBattleManager().glv(unit.UNIT_SEQ);
		tempUnit = new UnitInfo();
		MainDataManager.GetBattleManager().C(tempUnit, herounit);

		use_cnt = 0;
		send = false;
		_startUnitExp();
	}
	
	void endExp()
	{
		if(unit == null)
			return;
		int essence_idx = MainDataManager.GetEquipCharManager().gor();
		if(essence_idx == 0)
			return;
		GameLog.Print("endExp : ");
		// Release does not send directly; the pending _startUnitExp tick sees send and calls
		// sendExp.
		send = true;
		continue_exp = false;
	}

	int use_cnt = 0;
	bool send = false;
	void _startUnitExp()
	{
		// Each tick either sends the accumulated count, or, while stock remains and the hold
		// continues, adds one use and previews it. tempCalc schedules the next tick.
		if(send)
		{
			sendExp();
			return;
		}
		
		int essence_idx = MainDataManager.GetEquipCharManager().gor();
		UserEssence ue = MainDataManager.GetEquipCharManager().goy(essence_idx);
		if(ue.CNT - use_cnt > 0)
		{
			if(continue_exp)
			{
				++use_cnt;
				UseCountLabel.text = "X "+use_cnt;
				tempCalc();
			}
		}
		else
		{
			continue_exp = false;
			send = true;
			_startUnitExp();
			MainViewController.ToastAlert(MR.B("성장재료를 모두 소비했습니다."));
		}
	}

	void tempCalc()
	{
		UnitInfo herounit = MainDataManager.GetBattleManager().glv(unit.UNIT_SEQ);
		UnitInfo new_tempUnit = new UnitInfo();
		// Each tick starts again from the stored hero, not from the last preview, and adds the
		// total for use_cnt: if expMap gives 50 for the essence rank, use_cnt 3 adds 150.
		MainDataManager.GetBattleManager().C(new_tempUnit, herounit);
		
		int essence_idx = MainDataManager.GetEquipCharManager().gor();
		UserEssence ue = MainDataManager.GetEquipCharManager().goy(essence_idx);
		GameLog.Print("new_tempUnit : "+new_tempUnit.LEVEL+"   "+use_cnt);
		GameLog.Print(expMap);
		GameLog.Print("continue_ess.RANK : "+ue.RANK);
		// expMap must contain ue.RANK as a string key, or this lookup throws.
		new_tempUnit.ADD_EXP(use_cnt * (expMap[ue.RANK.ToString()]));

		UnitLevelLabel.text = new_tempUnit.LEVEL.ToString();
		ExpPercLabel.text = new_tempUnit.EXP_PERC+"%";
		ExpSlider.sliderValue = new_tempUnit.EXP_PERC/100f;
		
		SliderFade sliderfd = ExpSlider.GetComponent<SliderFade>();
		if(sliderfd != null)
			sliderfd.B(new_tempUnit.EXP_PERC/100f + (new_tempUnit.LEVEL - tempUnit.LEVEL));
		tempUnit = new_tempUnit;
		// At the hero's maximum level the hold ends, and the tick scheduled below then sends the
		// count.
		if(tempUnit.LEVEL >= tempUnit.HERO.HERO_LV_MAX)
		{
			MainViewController.Alert(MR.B("최대 성장 레벨입니다."));
			continue_exp = false;
			send = true;
		}

		float speed;
		// Ticks get faster: 0.3 s after the first use, 0.2 s for uses 2 to 4, then 0.1 s.
		if(use_cnt == 1)
			speed = 0.3f;
		else if(use_cnt < 5)
			speed = 0.2f;
		else
			speed = 0.1f;
		
		GameExtensions.InvokeDelayed(this, _startUnitExp, speed);
	}
	
	void sendExp()
	{
		int essence_idx = MainDataManager.GetEquipCharManager().gor();
		UserEssence ue = MainDataManager.GetEquipCharManager().goy(essence_idx);
		// Sends only a positive count that the stock still covers, and only when no other request
		// is pending.
		if(ue.CNT - use_cnt >= 0)
		{
			if(0 < use_cnt)
			{
				if(doing)
					return;
				doing = true;
				
				MainDataManager.GetBattleManager ().B(unit.UNIT_SEQ, ue.ESSENCE_IDX, use_cnt, cbContinueAddUnitExp);
			}
		}
	}
	void cbContinueAddUnitExp(EssenceResult ret)
	{
		// Both outcomes end the hold, clear doing and redraw the hero from stored data.
		UseCountLabel.text = string.Empty;
		if(ret.RESULT)
		{
			MainDataManager.GetBattleManager ().B (ret.UNIT);
			MainDataManager.GetEquipCharManager ().B (ret.USER_ESSENCE);
			
			setHeroInfo();
			continue_exp = false;
			
			doing = false;
		}
		else
		{
			continue_exp = false;
			doing = false;
			
			MainViewController.ToastAlert(MR.B("영웅 성장 중 오류가 발생했습니다."));
			setHeroInfo();
		}
	}
	
	void lateReload()
	{
		// Skips the reload during a hold so the preview is not overwritten.
		if(!continue_exp)
		{
			this.reloadInfo();
		}
	}
}
