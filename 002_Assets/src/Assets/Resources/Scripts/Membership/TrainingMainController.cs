/*
 * Manages the training slots from ggm(), one prefab per slot, kept in trainingSlotDic by IDX.
 * Start registers cbUnitLevelupExp with the battle manager, and the cards are drawn only when that
 * callback delivers the exp map; after that, OnEnable only refreshes the existing cards.
 * showHeroList must run before setTrainingSlot, because it stores training_slot, the slot that a
 * unit picked in the hero list is assigned to. Each server callback reloads the card for
 * ut.TRAINING_SLOT.
 */
using UnityEngine;
using System.Collections.Generic;

using A;
using Util;

public class TrainingMainController : MonoBehaviour 
{
	public UIGrid Grid;
	public GameObject Prefab;
	public GameObject HeroListLayer;
	
	Dictionary<string, int> expMap;
	Dictionary<int, GameObject> trainingSlotDic;
	void Start () 
	{
		MainDataManager.GetBattleManager().B(cbUnitLevelupExp);
	}

	void cbUnitLevelupExp(Dictionary<string, int> expMap)
	{
		this.expMap = expMap;
		drawCard();
	}

	void OnEnable()
	{
		// trainingSlotDic is null until cbUnitLevelupExp has drawn, so an activation before that
		// does nothing here.
		if(trainingSlotDic != null)
		{
			List<LevelOpenInfo> trainingSlotList = MainDataManager.GetStageManager().ggm();
			foreach(var ts in trainingSlotList)
			{
				trainingSlotDic[ts.IDX].SendMessage("setTrainingSlot", ts);
			}
			Grid.Reposition();
			GameExtensions.ResetDraggablePanel(Grid);
		}
	}

	void drawCard()
    {
		GameExtensions.DestroyChildren (Grid);
		trainingSlotDic = new Dictionary<int, GameObject>();
		List<LevelOpenInfo> trainingSlotList = MainDataManager.GetStageManager().ggm();
		foreach(var ts in trainingSlotList)
		{
			GameObject slot = GameObject.Instantiate(Prefab) as GameObject;
			slot.transform.parent = Grid.transform;
			slot.transform.localScale = new Vector3(1,1,1);
			// Grid.Reposition below sets the final layout.
			slot.transform.localPosition = new Vector3(1,1,-100);

			slot.SendMessage("setTrainingSlot", ts);
			slot.SendMessage("setExpMap", expMap);
			trainingSlotDic[ts.IDX] = slot;
		}
		Grid.Reposition();
		GameExtensions.ResetDraggablePanel (Grid);
	}

	int training_slot;
	public void showHeroList(int training_slot)
	{
		this.training_slot = training_slot;
		HeroListLayer.SetActive(true);
	}
	
	public void endTraining(int training_slot)
	{
		this.training_slot = training_slot;
		MainDataManager.GetBattleManager().B(training_slot, delegate(UserTraining ut) {
			trainingSlotDic[ut.TRAINING_SLOT].SendMessage("reloadInfo");
		});
	}

	public void setTrainingSlot(UnitInfo unit)
	{
		// Uses the slot stored by the last showHeroList call, not one carried by the unit.
		MainDataManager.GetBattleManager().B(training_slot, unit.UNIT_SEQ, delegate(UserTraining ut) {
			trainingSlotDic[ut.TRAINING_SLOT].SendMessage("reloadInfo");
			HeroListLayer.SetActive(false);
		});
	}

	public void openTrainingSlot(int training_slot_idx)
	{
		MainDataManager.GetBattleManager().C(training_slot_idx, delegate(UserTraining ut) {
			trainingSlotDic[ut.TRAINING_SLOT].SendMessage("reloadInfo");
			MainDataManager.GetEquipCharManager().B( MEB.VBB.C );
		});
	}
}
