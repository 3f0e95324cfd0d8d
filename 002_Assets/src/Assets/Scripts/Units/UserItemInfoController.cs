/*
 * Shows the selected user item's name, level, rank, icon and four stats in NGUI widgets, or hides
 * the info layer when nothing is selected; each enable triggers one refresh on the next frame.
 */
using UnityEngine;

using A;

public class UserItemInfoController : MonoBehaviour {

	public GameObject itemInfoLayer;
	public UILabel itemNameLabel;
	public UILabel itemLevelLabel;
	public UISlider RankSlider;
	public UISprite itemIconSprite;
	public UISprite itemLeagueSprite;
	
	public UILabel staminaLabel;
	public UILabel strengthLabel;
	public UILabel intelligenceLabel;
	public UILabel aigility;

	private MainDataManager unitDataMgr;
	private bool loadInfo = false;

	// Use this for initialization
	void Start () {
		unitDataMgr = MainDataManager.instance;
	}

	void OnEnable() {
		// The refresh is deferred to Update, which runs after Start has set unitDataMgr.
		loadInfo = true;
	}

	// Update is called once per frame
	void Update () {
		if(loadInfo) {
			loadInfo = false;
			setUserItemInfo();
		}

	}

	void setUserItemInfo() {
		long itemSeq = unitDataMgr.GetSelectedUserItemSeq();
		
		// A sequence of zero means no selection, so the layer is hidden and no labels change.
		if(itemSeq == 0) {
			if(itemInfoLayer != null) {
				itemInfoLayer.SetActive(false);
			}
			return;
		}

		if(itemInfoLayer != null) itemInfoLayer.SetActive(true);
		
		UserItem item = unitDataMgr.getUserItem(itemSeq);
		itemNameLabel.text = item.NAME;
		itemLevelLabel.text = "" + item.LEVEL;
		// Rank 3 gives 3/7, about 0.43 of the slider.
		RankSlider.sliderValue = (float) item.RANK/7f;
		itemIconSprite.spriteName = iconName(item.ICON);
		
		staminaLabel.text = "" + item.STAMINA;
		strengthLabel.text = "" + item.STRENGTH;
		intelligenceLabel.text = "" + item.INTELLIGENCE;
		aigility.text = "" + item.AGILITY;
	}


	public string iconName(string icon)
	{
		// Left-pads to four characters: "5" becomes "0005"; longer input keeps its last four.
		string result = "0000" + icon;
		return result.Substring(result.Length-4);
	}
}
