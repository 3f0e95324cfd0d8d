/*
 * Fills a level-up popup each time it is enabled. The level label shows the user's current account
 * level, and the reward slots are filled from the list that the stage manager's ggw returns for
 * that level. The level-open grid is rebuilt with one row per ContentOpenInfo from ghm for which
 * gie returns false. The shown level is saved under the PlayerPrefs key CHECKED_ACC_LV, which
 * UserInfoController compares against the live level at Start. On close, the popup hides itself
 * and, only when open_check_type is 0, spawns the first non-empty REL_PREFAB from that same ghm
 * list.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewAccountLevelUpPopupController : MonoBehaviour {

	public UILabel NextLvLabel;

	/// <summary>
	/// A fixed pool of reward slots; rewards beyond its length are not shown.
	/// </summary>
	public LevelUpRewardController[] RewardControllers;

	public GameObject BtnLayer;
	public GameObject LevelOpenLayer;
	public UIGrid LevelOpenGrid;
	public GameObject LevelOpenPrefab;

	/// <summary>
	/// Number of rows placed so far in the level-open grid, used for each row's vertical offset and
	/// name.
	/// </summary>
	private int idx;

	// Use this for initialization
	void Start () {

	}
	
	/// <summary>
	/// Rebuilds the content on every show, and resets the layers so the level-open layer starts
	/// hidden with the buttons visible.
	/// </summary>
	void OnEnable()
	{
		setLevelUpInfo ();
		LevelOpenLayer.SetActive (false);
		BtnLayer.SetActive (true);
	}

	public void setLevelUpInfo()
	{
		A.UserAccount userAccountData = MainDataManager.instance.getUser ();

		NextLvLabel.text = "" + userAccountData.ACCOUNT_LV;

		setOpenGrid (userAccountData.ACCOUNT_LV);

		setLevelOpenGrid (userAccountData.ACCOUNT_LV);

		setRewardGrid (userAccountData.ACCOUNT_LV);

		UnityEngine.PlayerPrefs.SetInt("CHECKED_ACC_LV", userAccountData.ACCOUNT_LV);
	}

	void clearGrid(UIGrid grid)
	{
		if (grid != null) {
			// Walks from the last child to the first because DestroyImmediate detaches each child
			// at once, which would shift the indices of a forward loop.
			for (int i = grid.transform.childCount - 1; i >= 0; i--) {
				GameObject go = grid.transform.GetChild (i).gameObject;
				DestroyImmediate (go);
			}
		}
	}


	void setOpenGrid(int level)
	{
	}


	void setRewardGrid(int level)
	{
		List<A.LevelRewardInfo> rewardList = MainDataManager.GetStageManager().ggw(level);

		// Every slot is hidden first, so slots filled for a level with more rewards don't stay
		// visible.
		foreach (LevelUpRewardController lc in RewardControllers) {
			lc.gameObject.SetActive(false);
		}

		int rewardIdx = 0;
		foreach (A.LevelRewardInfo data in rewardList) {

			// With 3 controllers and 5 rewards, slots 0 to 2 are filled and rewards 4 and 5 are
			// dropped.
			if(RewardControllers.Length > rewardIdx) {
				RewardControllers[rewardIdx].setReward(data.REWARD_TYPE, data.REWARD_VALUE);
				RewardControllers[rewardIdx].gameObject.SetActive(true);
			}
			rewardIdx++;
		}
	}

	void setLevelOpenGrid(int level)
	{
		// Clearing first keeps repeated enables from stacking duplicate rows.
		clearGrid (LevelOpenGrid);
		
		List<A.ContentOpenInfo> openList = MainDataManager.GetStageManager().ghm(level);
		
		idx = 0;
		foreach (A.ContentOpenInfo data in openList) {

			// Entries for which gie returns true get no row and don't advance idx, so the placed
			// rows stay contiguous.
			if(!MainDataManager.GetStageManager().gie(data.OPEN_TYPE, data.OPEN_VALUE))
			{
				GameObject preObj = (GameObject)Instantiate(LevelOpenPrefab);
				preObj.transform.parent = LevelOpenGrid.transform;
				preObj.transform.localScale = new Vector3(1f, 1f, 1f);
				// With a cellHeight of 80 and idx 2, the row sits at y = -160.
				preObj.transform.localPosition = new Vector3(0, LevelOpenGrid.cellHeight * idx * -1, -10f);
				// The name is zero-padded to three digits (Slot_000, Slot_001), so the names sort
				// in placement order.
				preObj.gameObject.name = "Slot_" + idx.ToString ("000");
				preObj.GetComponent<LevelOpenController>().setLevelOpen(data);


				idx++;
			}
		}
		LevelOpenGrid.Reposition();
	}

	void closePopup()
	{
		closePopup2();
	}

	void closePopup2()
	{
		gameObject.SetActive (false);
		
		// A non-zero open_check_type leaves the popup hidden without spawning a tutorial.
		if (MainDataManager.open_check_type != 0)
			return;

		A.UserAccount userAccountData = MainDataManager.instance.getUser ();
		List<A.ContentOpenInfo> openLevelList = MainDataManager.GetStageManager().ghm(userAccountData.ACCOUNT_LV);

		string quest_prefab = string.Empty;

		foreach (A.ContentOpenInfo data in openLevelList) {

			// Only the first entry with a non-empty REL_PREFAB is used; any later ones are
			// ignored.
			if(data.REL_PREFAB != string.Empty)
			{
				quest_prefab = data.REL_PREFAB;
				break;
			}
		}

		if(quest_prefab != string.Empty)
		{
			GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load("NewTutorial/Quest/" + quest_prefab, typeof(GameObject)));
			
			obj.name = "TutorialManager";
		}
	}
}
