/*
 * Runs a hero level-up screen where the player feeds essences to the hero picked by gll. On enable
 * it clears the grid and passes cbUnitLevelupExp to B; that callback stores the per-essence
 * experience map, builds one card per essence and shows the hero's level, exp bar, power and
 * current and next-level stats. A short press sends one essence through addUnitExp. A press held
 * past 0.5 s starts a loop that previews each extra essence on a local UnitInfo. Releasing,
 * running out or reaching max level sends the whole count in one request. The doing flag allows
 * one request at a time, and cardDic routes each reply to its card.
 */
using UnityEngine;
using System.Collections.Generic;
using A;

public class LevelUpListController : MonoBehaviour
{

		public UIGrid GrowGrid;
		public GameObject GrowPrefab;

		public UILabel GrowCountLabel;

		public UILabel GoldCostLabel;


		public UILabel LevelLabel;
		public UILabel GoldLabel;
		public GameObject LevelUpEffectPrefab;

		public UILabel SelectUnitLevelLabel;
		public UISlider SelectUnitLevelExpSlider;
		public UILabel SelectUnitLevelExpPercLabel;

		public UILabel StrengthLabel;
		public UILabel StaminaLabel;
		public UILabel IntelLabel;
		public UILabel AgilityLabel;

		public UILabel NewStrengthLabel;
		public UILabel NewStaminaLabel;
		public UILabel NewIntelLabel;
		public UILabel NewAgilityLabel;

		public UILabel PowerLabel;

		private UIDraggablePanel dragPanel;
		private List<GameObject> GrowSlotList;
		private Dictionary<long, GameObject> SelectedSlotDic;
		private UnitInfo selectedUnit;

		/// <summary>
		/// Experience for one essence, keyed by the essence index as a string; tempCalc multiplies
		/// it by use_cnt.
		/// </summary>
		private Dictionary<string, int> expMap;

		/// <summary>
		/// Maps essence index to its card so counts and returned essence data can be pushed back to
		/// the right card; drawGrowList rebuilds it.
		/// </summary>
		private Dictionary<int, GameObject> cardDic;

		void Start ()
		{
		}

		/// <summary>
		/// Unit as of the previous preview step during a hold; tempCalc compares levels against it
		/// to spot level-ups, then replaces it.
		/// </summary>
		UnitInfo tempUnit;
		/// <summary>
		/// Essences used in the current hold but not yet sent; sendExp resets it to 0 once a
		/// request is issued.
		/// </summary>
		int use_cnt = 0;
		/// <summary>
		/// True while a growth request is outstanding; addUnitExp, delayStart and sendExp return
		/// early while it is set, and both success and failure replies clear it.
		/// </summary>
		bool doing = false;

		void OnEnable ()
		{
		// Clearing selectedUnit means the first setSelectUnitInfo after enabling never plays the
		// level-up effect.
		doing = false;
		pressed = false;
		selectedUnit = null;

		clearUnits();
		MainDataManager.GetBattleManager().B(cbUnitLevelupExp);
		}

		/// <summary>
		/// tempCalc reads expMap, so a hold preview depends on this callback having stored it.
		/// </summary>
		void cbUnitLevelupExp(Dictionary<string, int> expMap)
		{
			this.expMap = expMap;
			drawGrowList();
		}

		void OnDisable ()
		{
				gameObject.transform.parent.SendMessage("reloadUnit");
		}

		private void setGoldLabel ()
		{
				GoldLabel.text = string.Format("{0:#,0}", MainDataManager.instance.getUserInfo().GOLD);
		}

		private void drawGrowList ()
		{
				// A fresh map per redraw, so cards destroyed by clearUnits are not looked up
				// later.
				cardDic = new Dictionary<int, GameObject>();

				List<UserEssence> lue = MainDataManager.GetEquipCharManager().gnt();

				foreach (UserEssence ue in lue)
				{
						makeMonsterCard(ue);
				}

				if (dragPanel != null) {
						dragPanel.ResetPosition ();
				}

				GrowGrid.Reposition();

				setSelectUnitInfo();
		}

		private void setGrowCountLabel()
		{
				int validCount = SelectedSlotDic.Count;

				GrowCountLabel.text = validCount + " / " + GrowSlotList.Count;
		}


		private void clearUnits ()
		{
				Util.GameExtensions.DestroyChildren(GrowGrid);
		}

		/// <summary>
		/// If two essences share an ESSENCE_IDX, the later card replaces the earlier one in
		/// cardDic.
		/// </summary>
		private void makeMonsterCard (UserEssence ue)
		{
				GameObject card = (GameObject)Instantiate (GrowPrefab);
				card.transform.parent = GrowGrid.transform;	
				// Grid slot placement comes from the Reposition call in drawGrowList; only z and
				// scale are fixed here.
				card.transform.localPosition = new Vector3(0,0,-10);
				card.transform.localScale = new Vector3(1,1,1);
				card.SendMessage("setUserEssence", ue);
				cardDic[ue.ESSENCE_IDX] = card;
		}

		/// <summary>
		/// Comparing against the previous selectedUnit triggers the effect and the parent's
		/// unitAnimation only on a real level gain, then the current unit is stored for the next
		/// comparison.
		/// </summary>
		void setSelectUnitInfo()
		{
				long hn = MainDataManager.GetBattleManager().gll();
				UnitInfo ui = MainDataManager.GetBattleManager().glv(hn);

				SelectUnitLevelLabel.text = ui.LEVEL.ToString();
				SelectUnitLevelExpPercLabel.text = ui.EXP_PERC + "%";
				// EXP_PERC is a percentage, so 45 becomes a slider value of 0.45.
				SelectUnitLevelExpSlider.sliderValue = ui.EXP_PERC/100f;

				SliderFade sf = SelectUnitLevelExpSlider.GetComponent<SliderFade>();
				if( sf != null )
				{
						sf.C(ui.EXP_PERC / 100f);
				}

				if( PowerLabel != null )
				{
						PowerLabel.text =   ui.POWER.ToString();
				}

				if(selectedUnit != null)
				{
						if(ui.LEVEL > selectedUnit.LEVEL)
						{
								GameObject aniEffect = (GameObject)Instantiate(LevelUpEffectPrefab);
								aniEffect.transform.parent = SelectUnitLevelLabel.gameObject.transform;
								aniEffect.transform.localPosition = new Vector3(0,0,-10000);
								aniEffect.transform.localScale = new Vector3(1,1,1);
								gameObject.transform.parent.SendMessage("unitAnimation");
						}
				}

				selectedUnit = ui;

				if(ui.LEVEL >= ui.HERO.HERO_LV_MAX )
				{
						MainViewController.Alert(MR.B("최대 성장 레벨입니다."));
				}

				setLevelChangeInfo();
		}


		/// <summary>
		/// The next-level column comes from tmpUnitInfo, filled by C from ui, with LEVEL raised by
		/// one below HERO_LV_MAX; at max LEVEL is left unchanged.
		/// </summary>
		void setLevelChangeInfo()
		{
				long hn = MainDataManager.GetBattleManager().gll();
				UnitInfo ui = MainDataManager.GetBattleManager().glv(hn);

				StrengthLabel.text = ui.STRENGTH.ToString();
				StaminaLabel.text = ui.STAMINA.ToString();
				IntelLabel.text = ui.INTELLIGENCE.ToString();
				AgilityLabel.text = ui.AGILITY.ToString();


				UnitInfo tmpUnitInfo = new UnitInfo();
				MainDataManager.GetBattleManager().C(tmpUnitInfo, ui);
				if(ui.LEVEL < ui.HERO.HERO_LV_MAX )
				{
						tmpUnitInfo.LEVEL = tmpUnitInfo.LEVEL + 1;
				}

				NewStrengthLabel.text = tmpUnitInfo.STRENGTH.ToString();
				NewStaminaLabel.text = tmpUnitInfo.STAMINA.ToString();
				NewIntelLabel.text = tmpUnitInfo.INTELLIGENCE.ToString();
				NewAgilityLabel.text = tmpUnitInfo.AGILITY.ToString();

		}

		/// <summary>
		/// Runs after a growth reply, while selectedUnit still holds the previous unit, so the
		/// level difference is the number of levels just gained.
		/// </summary>
		void setSelectUnitInfoUpdate()
		{
				long hn = MainDataManager.GetBattleManager().gll();
				UnitInfo ui = MainDataManager.GetBattleManager().glv(hn);

				SelectUnitLevelLabel.text = ui.LEVEL.ToString();
				SelectUnitLevelExpPercLabel.text = ui.EXP_PERC + "%";
				SelectUnitLevelExpSlider.sliderValue = ui.EXP_PERC/100f;

				SliderFade sf = SelectUnitLevelExpSlider.GetComponent<SliderFade>();
				if( sf != null )
				{
						// Whole levels gained are added to the fill: previous level 10, now level
						// 12 at 30% passes 2.3 to B.
						sf.B( ( ui.EXP_PERC / 100f ) + ( ui.LEVEL - selectedUnit.LEVEL ) );
				}

				if( PowerLabel != null )
				{
						PowerLabel.text =   ui.POWER.ToString();
				}

				if(selectedUnit != null)
				{
						if(ui.LEVEL > selectedUnit.LEVEL)
						{
								GameObject aniEffect = (GameObject)Instantiate(LevelUpEffectPrefab);
								aniEffect.transform.parent = SelectUnitLevelLabel.gameObject.transform;
								aniEffect.transform.localPosition = new Vector3(0,0,-10000);
								aniEffect.transform.localScale = new Vector3(1,1,1);
								gameObject.transform.parent.SendMessage("reloadUnitWithAni");
								setLevelChangeInfo();
						}
				}

				selectedUnit = ui;

				if(ui.LEVEL >= ui.HERO.HERO_LV_MAX )
				{
						MainViewController.Alert(MR.B("최대 성장 레벨입니다."));
				}

		}


		private void cbLevelupUnit ()
		{
		}

		private void endLevelUpLayer(){
				long hn = MainDataManager.GetBattleManager().gll();
				UnitInfo ui = MainDataManager.GetBattleManager().glv(hn);
				gameObject.transform.parent.SendMessage("setLevelInfo",ui);
				GoldCostLabel.text = "0";
		}

		/// <summary>
		/// Armed by startUnitExp and consumed by whichever of addUnitExp or delayStart runs first,
		/// so one press gives a single send or a hold loop, never both.
		/// </summary>
		bool check_scroll=false;

		UserEssence continue_ess;

		/// <summary>
		/// True from startUnitExp until endUnitExp; the hold loop only feeds another essence while
		/// it is set.
		/// </summary>
		bool pressed =false;

		/// <summary>
		/// Single-use path: when it runs within 0.5 s of startUnitExp, it sends one essence and
		/// cancels the pending hold.
		/// </summary>
		private void addUnitExp (UserEssence ue)
		{
				if (check_scroll == false) {
						return;
				}
				check_scroll=false;

				if(doing){
						return;
				}		

				if (ue.CNT > 0){
						doing=true;
						long hn = MainDataManager.GetBattleManager().gll();
						// The reply unit and essence go back through B, then the labels and the
						// card refresh.
						MainDataManager.GetBattleManager().B(hn,ue.ESSENCE_IDX,1,(EssenceResult ret)=> {
								if ( !ret.RESULT ) {
										MainViewController.ToastAlert ( MR.B("영웅 성장 중 오류가 발생했습니다."));
										doing=false;
										return;
								}
								MainDataManager.GetBattleManager().B(ret.UNIT);
								MainDataManager.GetEquipCharManager().B(ret.USER_ESSENCE);
								setSelectUnitInfoUpdate();
								setLevelChangeInfo();
								cardDic[ret.USER_ESSENCE.ESSENCE_IDX].SendMessage("setUserEssence",ret.USER_ESSENCE);

								doing=false;

						});
				}else{
						MainViewController.ToastAlert(MR.B("성장재료를 모두 소비했습니다."));
				}
		}
		/// <summary>
		/// Arms the press and schedules delayStart; the 0.5 s delay separates a tap from a hold.
		/// </summary>
		void startUnitExp (UserEssence ue)
		{
				continue_ess = ue;
				pressed = true;
				check_scroll=true;
				Util.GameExtensions.InvokeDelayed(this,delayStart,0.5f);

		}

		/// <summary>
		/// Starts the hold loop only if addUnitExp has not consumed check_scroll; tempUnit starts
		/// from the stored unit via C.
		/// </summary>
		void delayStart ()
		{
				if (check_scroll == false) {
						return;
				}
				check_scroll=false;

				if(doing){
						return;
				}

				if(continue_ess.CNT > 0){
						long hn = MainDataManager.GetBattleManager().gll();
						UnitInfo ui = MainDataManager.GetBattleManager().glv(hn);
						tempUnit = new UnitInfo();
						MainDataManager.GetBattleManager().C(tempUnit,ui);
						use_cnt = 0;
						_startUnitExp();
				}
		}

		/// <summary>
		/// On release any previewed count is sent; with use_cnt at 0 nothing is sent.
		/// </summary>
		void endUnitExp (UserEssence ue)
		{
				pressed = false;
				sendExp();
		}

		/// <summary>
		/// With CNT 3 the steps use 1, 2 and 3; the next call finds 3 - 3 = 0, sends 3 and shows
		/// the exhausted toast.
		/// </summary>
		void _startUnitExp ()
		{
				if (continue_ess.CNT - use_cnt > 0) {
						if (pressed) {
								use_cnt++;
								tempCalc ();
						}
				} else {
						sendExp();
						MainViewController.ToastAlert(MR.B("성장재료를 모두 소비했습니다."));
				}
		}

		/// <summary>
		/// Each step rebuilds the preview from the stored unit with the full use_cnt total rather
		/// than stacking on the last preview: 50 exp per essence and use_cnt 3 pass 150 to ADD_EXP.
		/// </summary>
		void tempCalc ()
		{
				long hn = MainDataManager.GetBattleManager().gll();
				UnitInfo base_ui = MainDataManager.GetBattleManager().glv(hn);
				UnitInfo ui = new UnitInfo();
				MainDataManager.GetBattleManager().C(ui,base_ui);
				var ea = use_cnt * expMap[continue_ess.ESSENCE_IDX.ToString()];
				ui.ADD_EXP(ea);

				SelectUnitLevelLabel.text = ui.LEVEL.ToString();
				SelectUnitLevelExpPercLabel.text = ui.EXP_PERC + "%";
				SelectUnitLevelExpSlider.sliderValue = ui.EXP_PERC/100f;

				SliderFade sf = SelectUnitLevelExpSlider.GetComponent<SliderFade>();
				if( sf != null )
				{
						sf.B( ( ui.EXP_PERC / 100f ) + ( ui.LEVEL - tempUnit.LEVEL ) );
				}

				if( PowerLabel != null )
				{
						PowerLabel.text =   ui.POWER.ToString();
				}

				// The effect plays on each step that crosses a level relative to the previous
				// step.
				if(ui.LEVEL - tempUnit.LEVEL > 0)
				{
						GameObject aniEffect = (GameObject)Instantiate(LevelUpEffectPrefab);
						aniEffect.transform.parent = SelectUnitLevelLabel.gameObject.transform;
						aniEffect.transform.localPosition = new Vector3(0,0,-10000);
						aniEffect.transform.localScale = new Vector3(1,1,1);
				}

				// The card shows the locally remaining count before anything is sent.
				cardDic[continue_ess.ESSENCE_IDX].SendMessage("setCnt",continue_ess.CNT - use_cnt);
				tempUnit = ui;
				// Hitting max level sends at once; otherwise steps speed up: 0.3 s after the
				// first, 0.2 s for uses 2 to 4, 0.1 s from the fifth.
				if (tempUnit.LEVEL >= tempUnit.HERO.HERO_LV_MAX) {
						sendExp();	
				} else {
						float sp;
						if (use_cnt == 1) {
								sp = 0.3f;
						} else if (use_cnt < 5) {
								sp = 0.2f;
						} else {
								sp = 0.1f;
						}
						Util.GameExtensions.InvokeDelayed (this, blk, sp);
				}

		}

		/// <summary>
		/// Sends the accumulated count in one request; while a request is in flight it returns with
		/// use_cnt unchanged.
		/// </summary>
		private void sendExp ()
		{
				if(continue_ess.CNT - use_cnt >= 0){
						if(use_cnt > 0)
						{
								if(doing){
										return;
								}
								doing = true;
								long hn = MainDataManager.GetBattleManager().gll();
								MainDataManager.GetBattleManager().B(hn,continue_ess.ESSENCE_IDX,use_cnt,cbAddUnitExp);
								// Reset right after issuing, so a later release or exhaustion does
								// not send the same essences again.
								use_cnt=0;
						}	
				}
		}

		void cbAddUnitExp (EssenceResult ret)
		{
				if ( ret.RESULT ) {
						MainDataManager.GetBattleManager().B(ret.UNIT);
						MainDataManager.GetEquipCharManager().B(ret.USER_ESSENCE);
						setSelectUnitInfoUpdate ();
						cardDic [ret.USER_ESSENCE.ESSENCE_IDX].SendMessage ("setUserEssence", ret.USER_ESSENCE);
						doing = false;
				} else {
						MainViewController.ToastAlert ( MR.B("영웅 성장 중 오류가 발생했습니다."));
						doing = false;
				}
		}

		/// <summary>
		/// A release between scheduled steps ends the loop here.
		/// </summary>
		void blk ()
		{
				if(pressed){
						_startUnitExp();	
				}
		}
}
