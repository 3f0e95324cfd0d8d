/*
 * Shows a unit's name, rank bar and job icon, and sells the unit in two server steps. The first
 * call returns the sale gold for a confirmation prompt, and the confirmed call completes the sale,
 * asks the monster list to rearrange and closes the popup. isPop tracks whether the popup is
 * enabled.
 */
using UnityEngine;

public class MonsterPopupController : MonoBehaviour {

	public UILabel HeroNameLabel;
	public UISlider RankSlider;
	public GameObject UnitLayer;
	public UISprite JobIconSprite;
	public bool isPop = false;

	private UnitInfo unit;

	void OnEnable(){
		isPop = true;
	}

	void OnDisable(){
		isPop = false;
	}

	void Start () {
	
	}
	
	public void setUnit(UnitInfo unit) {
		this.unit = unit;
		
		HeroNameLabel.text = unit.HERO_NAME;
		// Rank is scaled against 7, e.g. rank 5 gives about 0.71.
		RankSlider.sliderValue = unit.RANK / 7.0f;
		
		A.SR.B(UnitLayer );
		var go = A.SR.B(unit, UnitLayer, true);
		
		A.KR.B(JobIconSprite, unit.JOB_TYPE);
	}
	
	public void sellHero() {
		MainDataManager.GetBattleManager().B(unit.UNIT_SEQ, _sellHero);
	}
	
	public void _sellHero(A.SMB br) {
		GameObject.Find("00_Common").GetComponent<MainViewController>().confirm("<_HERO_NAME_>\n[FFFF00]_GOLD_ 골드[-]에 판매하시겠습니까?".Localize().Replace("_HERO_NAME_", unit.HERO_NAME).Replace("_GOLD_", br.GOLD.ToString()), doSellHero);
	}

	public void doSellHero() {
		MainDataManager.GetBattleManager().G(unit.UNIT_SEQ, selledHero);
	}

	public void selledHero(A.VLB ret) {
		GameObject go = GameObject.Find("Camera/04_Team/01_List/02_Unit_Monster_All");
		Debug.LogWarning("GGG :" + go.name);
		go.SendMessage("rearrangeList");
		gameObject.SetActive(false);
	}
}
