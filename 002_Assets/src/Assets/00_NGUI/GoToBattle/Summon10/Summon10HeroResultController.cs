/*
 * Shows a ten-hero summon result. setSummon10List builds a UnitInfo for each reward, fills the ten
 * cards, lights a circle pair for the best rank, and stores the list and the gem flag for later.
 * Each startCardOpen call then shows the next hero in OneHeroController, counted by show_idx,
 * until all ten have been shown and the screen enters detail mode. From then on, showCard opens
 * any single hero by index. skip and the call after the tenth hero both jump the NewGachaB
 * animation forward, and disabling the screen posts one chat message per summoned hero.
 */
using UnityEngine;
using System.Collections.Generic;


// ガチャ獲得結果画面：ヒーロー 10連
public class Summon10HeroResultController : MonoBehaviour {

	public UILabel TouchTimeLabel;
	
	public GameObject[] CardList;
	public SummonHero1In10ResultController OneHeroController;
	
	public GameObject TouchLayer;
	public GameObject SkipLayer;
	
	public GameObject[] Circle1List;
	public GameObject[] Circle2List;
	
	List<UnitInfo> hero_list;
	A.RankRewardResult[] summon_list;
	bool is_gem;
	

		
	/// <summary>
	/// Index of the next hero to show in sequence, from 0 up to 10.
	/// </summary>
	int show_idx;
	/// <summary>
	/// True once the next tap should dismiss a single hero panel instead of advancing the sequence.
	/// </summary>
	bool is_detail;
	
	bool skipped = false;
	
	int left_time = 20;
	
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Hides the single hero panel whenever the screen turns on.
	/// </summary>
	void OnEnable()
	{
		OneHeroController.gameObject.SetActive(false);
	}


	/// <summary>
	/// Relies on summon_list stored by setSummon10List; sends each of the ten REWARD_VALUE and
	/// REWARD_RANK pairs to the ChattingManager object.
	/// </summary>
	void OnDisable()
	{
		for(int i=0; i<10; i++)
		{
			A.RankRewardResult summon = summon_list[i];
			
			GameObject.Find("ChattingManager").GetComponent<ChattingController>().SendSummonHeroMessage(summon.REWARD_VALUE, summon.REWARD_RANK);
		}
	}

	public void setSummon10List(A.RankRewardResult[] summon_list, bool is_gem)
	{
		hero_list = new List<UnitInfo>();
		
		this.summon_list = summon_list;
		this.is_gem = is_gem;
		
		int rank = 0;
		
		for(int i=0; i<10; i++)
		{
			
			A.RankRewardResult summon = summon_list[i];
			UnitInfo unit = MainDataManager.GetStageManager().ggz(summon.REWARD_VALUE);
			// The reward's rank overwrites the rank on the unit returned by ggz, and this rank
			// drives both the slider and the circle choice.
			unit.RANK = summon.REWARD_RANK;
			hero_list.Add(unit);
			
			if(rank < unit.RANK)
			{
				rank = unit.RANK;
			}
			
			GameObject card = CardList[i];
			A.SR.B(card.transform.Find("Character/Rank").GetComponent<UISlider>(), unit);
			card.transform.Find("Character/Rank").GetComponent<UISlider>().sliderValue = unit.RANK/7.0f;
			
			A.HL image = A.SR.B(unit, CommonTransform.FindStackGameObject(card, "Character/Unit/UnitLayer"), true);
			A.SR.B(card.transform.Find("Character/Unit/altar/Sprite").GetComponent<UISprite>(), unit);
			
		}
		
		for(int i=0; i<4;i++)
		{
			Circle1List[i].SetActive(false);
			Circle2List[i].SetActive(false);
		}
		// Same mapping as the equipment screen: ranks 1 and 2 light pair 0, rank 3 pair 1, rank 4
		// pair 2, and ranks 5 and 6 pair 3.
		switch(rank)
		{
		case 1:
		case 2:
			Circle1List[0].SetActive(true);
			Circle2List[0].SetActive(true);
			break;
		case 3:
			Circle1List[1].SetActive(true);
			Circle2List[1].SetActive(true);
			break;
		case 4:
			Circle1List[2].SetActive(true);
			Circle2List[2].SetActive(true);
			break;
		case 5:
		case 6:
			Circle1List[3].SetActive(true);
			Circle2List[3].SetActive(true);
			break;
		}
	}
	
	
	public void startCardOpen2()
	{
		// In detail mode a tap only closes the single hero panel.
		if(is_detail)
		{
			OneHeroController.gameObject.SetActive(false);
		}
		else
		{
			startCardOpen();
		}
	}
	
	public void nextRemainTime()
	{
		left_time--;
		
		TouchTimeLabel.text = GameCore.Localizer.Translate("_TIME_초 후 자동으로 오픈됩니다.").Replace("_TIME_", left_time.ToString());
	}
	
	public void startCardOpen()
	{
		if(skipped)return;
		
		SkipLayer.SetActive(false);
		TouchTimeLabel.gameObject.SetActive(false);
		
		TouchLayer.SetActive(false);
		
		if(OneHeroController != null)
		{
			OneHeroController.gameObject.SetActive(false);
		}
		
		
		
		// Reached on the eleventh call, once all ten heroes have been shown: the animation is sent
		// to its end and detail mode begins.
		if(show_idx >= 10)
		{
			is_detail = true;
			
			bool play_result = animation.Play("NewGachaB");
			animation["NewGachaB"].normalizedTime = 1.0f;
			animation["NewGachaB"].time = 100;
			return;
		}
		
		// The intro animation is stopped only before the first card.
		if(show_idx == 0)animation.Stop("NewGachaB");
		
		A.RankRewardResult result = summon_list[show_idx];
		OneHeroController.setHeroInfo(result, is_gem ? "GEM" : string.Empty, false);
		show_idx++;
	}
	
	public void showCard(string sidx)
	{
		// sidx is a numeric string such as "3", which picks summon_list[3].
		int idx = System.Convert.ToInt32(sidx);

		is_detail = true;
		
		A.RankRewardResult result = summon_list[idx];
		OneHeroController.setHeroInfo(result, is_gem ? "GEM" : string.Empty, true);		
	}
	
	public void close()
	{
		if(GameObject.Find("TutorialManager") != null)
		{
			if(gameObject.GetComponentsInChildren<NGUILockButton>().Length > 0)GameObject.Find("TutorialManager").SendMessage("NextTutorial");
		}
		Destroy(gameObject);
	}


	public void skip()
	{
		skipped = true;
		TouchLayer.SetActive(false);
		
		bool play_result = animation.Play("NewGachaB");
		animation["NewGachaB"].normalizedTime = 1.0f;
		// Starts the animation from 26 s; with skipped set, startCardOpen returns at once.
		animation["NewGachaB"].time = 26f;
	}
}
