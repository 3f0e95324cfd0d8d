/*
 * Fills ten reward cards from a ten-pull equipment result and drives their reveal on the
 * NewGacha_ITEM10 animation. setSummon10List walks the results once and hands each to setResult.
 * setResult hides both the equipment and resource layers, then lets the reward type pick one of
 * four fillers. While walking, setSummon10List also tracks the highest REWARD_RANK to light one
 * pair of circle effects. startCardOpen flips the cards in order through open_idx, and skip sets
 * is_skipped so that any later startCardOpen call returns at once.
 */
using UnityEngine;

// ガチャ獲得結果画面：ITEM 10連
public class Summon10EquipResultController : MonoBehaviour {
	
	public GameObject BtnOkLayer;
	public GameObject BtnSkipLayer;

	public UILabel TouchTimeLabel;
	
	public GameObject[] ResultCardLayers;
	
	/// <summary>
	/// Set by skip; once true, startCardOpen does nothing, so cards are no longer flipped one by
	/// one.
	/// </summary>
	private bool is_skipped = false;
	/// <summary>
	/// Count of cards already flipped; startCardOpen reads it as the card index before incrementing
	/// it.
	/// </summary>
	private int open_idx;
	
	
	/// <summary>
	/// Countdown shown by nextRemainTime; each call lowers it before formatting, so the first label
	/// shows 19.
	/// </summary>
	private int left_time = 20;
	
	public GameObject[] Circle1List;
	public GameObject[] Circle2List;


	
	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	
	public void skip()
	{
		is_skipped = true;
		
		// Jumps the animation to 27 s rather than stopping it, so it carries on from that point.
		animation["NewGacha_ITEM10"].time = 27f;
		BtnSkipLayer.SetActive(false);
	}	
	

	
	/// <summary>
	/// Reads exactly ten entries, so summon_list and ResultCardLayers need at least ten elements
	/// and both circle arrays at least four.
	/// </summary>
	public void setSummon10List(A.RankRewardResult[] summon_list, bool is_gem)
	{

		
		// Highest REWARD_RANK seen so far; it starts at 0, so if every rank is 0 no circle pair is
		// lit.
		int rank = 0;
		
		for(int i=0; i<10; i++)
		{
			A.RankRewardResult summon = summon_list[i];
			
			GameObject cardObject = ResultCardLayers[i];
			

			
			if(rank < summon.REWARD_RANK)
			{
				rank = summon.REWARD_RANK;
			}
			
			setResult(cardObject, summon);
		}
		
		// All four circle pairs are switched off first so that only the pair chosen below stays
		// on.
		for(int i=0; i<4;i++)
		{
			Circle1List[i].SetActive(false);
			Circle2List[i].SetActive(false);
		}
		// Ranks 1 and 2 light pair 0, rank 3 pair 1, rank 4 pair 2, and ranks 5 and 6 pair 3; any
		// other rank leaves all off. Example: ranks 2, 5 and 3 give a maximum of 5, which lights
		// pair 3.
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
	
	public void setResult(GameObject cardObject, A.RankRewardResult summon)
	{
		// Both layers are hidden first, since the chosen filler reactivates only one of them.
		CommonTransform.FindStackGameObject(cardObject, "EquipLayer").SetActive(false);
		CommonTransform.FindStackGameObject(cardObject, "ResourceLayer").SetActive(false);
		
		// Any type other than ITEM, ACCESSORY or ESSENCE is shown as a resource amount.
		if(summon.REWARD_TYPE == "ITEM")
		{
			setItemInfo(cardObject, summon);
		}
		else if(summon.REWARD_TYPE == "ACCESSORY")
		{
			setAccessoryInfo(cardObject, summon);
		}
		else if(summon.REWARD_TYPE == "ESSENCE")
		{
			setEssenceInfo(cardObject, summon);
		}
		else
		{
			setResource(cardObject, summon);
		}
		
	}
	
	
	void setItemInfo(GameObject card, A.RankRewardResult summon)
	{
		// For these reward types REWARD_VALUE is the master index to look up, while setResource
		// shows it as an amount.
		Item item = MainDataManager.instance.getItem(summon.REWARD_VALUE);
		
		CommonTransform.FindStackGameObject(card, "EquipLayer").SetActive(true);
		// The rank bar fills in sevenths: rank 4 gives 4/7.0f, about 0.571.
		card.transform.Find("EquipLayer/Rank").GetComponent<UISlider>().sliderValue = item.RANK/7.0f;
		card.transform.Find("EquipLayer/EquipThumbLayer/SpriteItem").GetComponent<UISprite>().spriteName = item.B;
		A.KR.B(card.transform.Find("EquipLayer/Icon_JobType").GetComponent<UISprite>(), item.JOB_TYPE);
		
		card.transform.Find("EquipLayer/Label_Name").GetComponent<UILabel>().text = item.NAME;
		
		card.transform.Find("EquipLayer/EquipThumbLayer/Reward_Count").GetComponent<UILabel>().text = summon.REWARD_CNT.ToString();
		
	}
	
	void setAccessoryInfo(GameObject card, A.RankRewardResult summon)
	{		
		A.BMB accMaster = MainDataManager.instance.getAccessoryDB(summon.REWARD_VALUE);
		
		CommonTransform.FindStackGameObject(card, "EquipLayer").SetActive(true);
		// Accessories fill the bar from GRADE rather than RANK, and they hide the job icon that
		// items show.
		card.transform.Find("EquipLayer/Rank").GetComponent<UISlider>().sliderValue = accMaster.GRADE/7.0f;
		card.transform.Find("EquipLayer/EquipThumbLayer/SpriteItem").GetComponent<UISprite>().spriteName = accMaster.D;
		card.transform.Find("EquipLayer/Icon_JobType").gameObject.SetActive(false);
		
		card.transform.Find("EquipLayer/Label_Name").GetComponent<UILabel>().text = accMaster.NAME;
		
		card.transform.Find("EquipLayer/EquipThumbLayer/Reward_Count").GetComponent<UILabel>().text = summon.REWARD_CNT.ToString();
	}
	
	void setEssenceInfo(GameObject card, A.RankRewardResult summon)
	{
		A.VMB essenceMaster = MainDataManager.instance.getJobEssenceDB(summon.REWARD_VALUE);
		
		CommonTransform.FindStackGameObject(card, "EquipLayer").SetActive(true);
		card.transform.Find("EquipLayer/Rank").GetComponent<UISlider>().sliderValue = essenceMaster.RANK/7.0f;
		card.transform.Find("EquipLayer/EquipThumbLayer/SpriteItem").GetComponent<UISprite>().spriteName = essenceMaster.B;
		card.transform.Find("EquipLayer/Icon_JobType").gameObject.SetActive(false);
		
		card.transform.Find("EquipLayer/Label_Name").GetComponent<UILabel>().text = essenceMaster.NAME;
		
		card.transform.Find("EquipLayer/EquipThumbLayer/Reward_Count").GetComponent<UILabel>().text = summon.REWARD_CNT.ToString();
	}
	
	void setResource(GameObject card, A.RankRewardResult summon)
	{
		CommonTransform.FindStackGameObject(card, "ResourceLayer").SetActive(true);
		A.JR.B(card.transform.Find("ResourceLayer/ResourceSprite").GetComponent<UISprite>(), summon.REWARD_TYPE);
		// Formats with digit grouping, so 12345 becomes 12,345 in a culture that groups with
		// commas.
		card.transform.Find("ResourceLayer/ResourceValueLabel").GetComponent<UILabel>().text = string.Format("{0:#,0}", summon.REWARD_VALUE);;
	}


	void startCardOpen()
	{
		if(is_skipped) return;
		
		BtnSkipLayer.SetActive(false);
		TouchTimeLabel.gameObject.SetActive(false);
		
		animation.Stop("NewGacha_ITEM10");
		// The parent of the open_idx-th card layer holds the CardF and CardB objects for that
		// card.
		GameObject card = ResultCardLayers[open_idx].transform.parent.gameObject;
		
		// Incremented before the names are built, so the first call toggles CardF1 and CardB1, and
		// the tenth, through 10 % 10, toggles CardF0 and CardB0.
		open_idx++;
		CommonTransform.FindStackGameObject(card, "CardF"+(open_idx%10)).SetActive(false);
		CommonTransform.FindStackGameObject(card, "CardB"+(open_idx%10)).SetActive(true);
		
		// After the tenth flip the animation resumes from 32.5 s.
		if(open_idx >= 10)
		{
			animation["NewGacha_ITEM10"].time = 32.5f;
			bool play_result = animation.Play("NewGacha_ITEM10");
		}
		
	}	

	
	public void nextRemainTime()
	{
		left_time--;
		
		TouchTimeLabel.text = GameCore.Localizer.Translate("_TIME_초 후 자동으로 오픈됩니다.").Replace("_TIME_", left_time.ToString());
	}
	
	public void close()
	{
		if(GameObject.Find("TutorialManager") != null)
		{
			// The tutorial advances only when this screen holds an NGUILockButton; the screen is
			// destroyed either way.
			if(gameObject.GetComponentsInChildren<NGUILockButton>().Length > 0)GameObject.Find("TutorialManager").SendMessage("NextTutorial");
		}
		Destroy(gameObject);
	}
}
