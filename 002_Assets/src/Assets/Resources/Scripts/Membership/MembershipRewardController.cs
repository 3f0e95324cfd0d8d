/*
 * Shows what a chosen account level between 1 and 50 unlocks and rewards. setLevel(int) stores the
 * level, and the private setLevel() redraws the panel from it: the level text, content-open rows
 * from ghm(level), reward rows from ggw(level), and the prev/next buttons. prevLevel and nextLevel
 * move the same field by one and reuse that redraw, so the whole panel depends only on level.
 */
using UnityEngine;
using System.Collections.Generic;
using A;
using Util;

public class MembershipRewardController : MonoBehaviour 
{
	public UIGrid RewardGrid;
	public GameObject RewardPrefab;
	public UIGrid LevelOpenGrid;
	public GameObject LevelOpenPrefab;
	public GameObject EmptyOpenLayer;
	
	public UILabel LevelLabel;
	public GameObject PrevBtnLayer;
	public GameObject NextBtnLayer;
	
	public UILabel PrevLabel;
	public UILabel NextLabel;
	public UILabel TitleLabel;
	
	int level;
	public void setLevel(int level)
	{
		// Only values above 50 are clamped (73 becomes 50); lower values are kept as given.
		if(50 < level)
			level = 50;
		this.level = level;
		setLevel ();
	}
	
	void setLevel()
	{
		LevelLabel.text = MR.B("LV _LV_ 달성 시 새로운 기능이 오픈되고 자동으로 선물을 받습니다.").Replace("_LV_",level.ToString());
		setLevelOpenGrid();
		setRewardGrid();
		setBtn();
	}
	
	void setBtn()
	{
		TitleLabel.text = "[FEF568]LV"+level+"[-] "+MR.B("레벨업 보상");
		// The prev button shows only above level 1 and the next button only below 50, so at either
		// end the button whose label reads LV0 or LV51 stays hidden.
		PrevBtnLayer.SetActive(1 < level);
		PrevLabel.text = "LV"+(level-1);
		NextBtnLayer.SetActive(level < 50);
		NextLabel.text = "LV"+(level+1);
	}
	

	void setLevelOpenGrid()
	{
		GameExtensions.DestroyChildren(LevelOpenGrid);
		List<ContentOpenInfo> list = MainDataManager.GetStageManager().ghm(level);
		int idx = 0;
		EmptyOpenLayer.SetActive(list.Count==0);
		foreach(var uee in list)
		{
			GameObject slot = GameObject.Instantiate(LevelOpenPrefab) as GameObject;
			slot.transform.parent = LevelOpenGrid.transform;
			slot.transform.localScale = new Vector3(1,1,1);
			// Rows stack downward by cellHeight: with cellHeight 80, the third entry (idx 2) sits
			// at y = -160.
			slot.transform.localPosition = new Vector3(0,LevelOpenGrid.cellHeight * idx * -1,-10);
		
			// Zero-padded names such as Slot_002 and Slot_010 sort alphabetically in the same
			// order as the list.
			slot.gameObject.name = "Slot_" + idx.ToString("000");
			slot.GetComponent<LevelOpenController>().setLevelOpen(uee);

			++idx;
		}
		LevelOpenGrid.Reposition();
		GameExtensions.ResetDraggablePanel(LevelOpenGrid);
	}
	
	void setRewardGrid()
	{
		GameExtensions.DestroyChildren(RewardGrid);
		List<LevelRewardInfo> list = MainDataManager.GetStageManager().ggw(level);
		int idx = 0;
		foreach(var uee in list)
		{
			GameObject slot = GameObject.Instantiate(RewardPrefab) as GameObject;
			slot.transform.parent = RewardGrid.transform;
			slot.transform.localScale = new Vector3(1,1,1);
			slot.transform.localPosition = new Vector3(0,RewardGrid.cellHeight * idx * -1,-10);
		
			slot.gameObject.name = "Slot_" + idx.ToString("000");
			slot.GetComponent<LevelUpRewardValueController>().setLevelUPReward(uee);

			++idx;
		}
		RewardGrid.Reposition();
		GameExtensions.ResetDraggablePanel(RewardGrid);
	}
	
	void prevLevel()
	{
		if(1 < level)
		{
			--level;
			setLevel();
		}
	}
	
	void nextLevel()
	{
		if(level < 50)
		{
			++level;
			setLevel();
		}
	}
}
