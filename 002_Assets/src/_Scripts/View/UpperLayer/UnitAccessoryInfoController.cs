/*
 * One unit's row on the accessory screen. A pointer marks the row as a target while an accessory
 * is being placed, and tapping slot 1 then equips the selected accessory there. After equipping,
 * or when the unit already wears an accessory, the row schedules unitUpdate with a delay argument
 * of 1 to reload the unit from MainDataManager.
 */
using UnityEngine;
using A;

public class UnitAccessoryInfoController : MonoBehaviour
{
	public AccEquipSlotController slot1Controller;
    public GameObject slot1Pointer;
    public GameObject teamCheckLayer;
    public UISprite heroHeadSprite;
    public UILabel levelLabel;
	public UISlider rankSlider;
    public UISprite jobIconSprite;
    public GameObject compoundLayer;
    public UILabel compoundPTLabel;
	
	private UnitInfo unit;

    void Start()
    {
        MainDataManager.instance.Subscribe(Defines.MPEvent.SELECT_USER_ACCESSORY, gameObject, doneUpdate);
    }

	public void setUnit(UnitInfo unit)
	{
	}

    public void endPointer()
    {
        slot1Pointer.SetActive(false);
    }

    public void setSelectView()
    {
        slot1Pointer.SetActive(true);
    }


    public void setSlot1()
    {
        // The visible pointer acts as the mode switch. setSelectView shows it while an accessory
        // is chosen, so only then does a tap equip.
        if (slot1Pointer.activeSelf)
        {
            // This selection was recorded earlier through
            // UnitAccessoryListController.setSelectView.
            long userItemSeq = MainDataManager.instance.GetSelectedUserAccessorySeq();
		
   			UserAccessory item = MainDataManager.instance.getUserAccessoryBySeq (userItemSeq);
			
            // This row handles only slot 1, so the slot is fixed.
            int equipSlot = 1;
            
            long unitSeq = 0;
            unitSeq = unit.UNIT_SEQ;
			MainDataManager.instance.UnitEquipeAccessory(item.USER_ACCESSORY_SEQ, unitSeq, equipSlot, null);
			Util.GameExtensions.InvokeDelayed(MainDataManager.instance, unitUpdate, 1f);
        }else {
			if(unit.ACCESSORY != null){//착용상태이면
				Util.GameExtensions.InvokeDelayed(MainDataManager.instance, unitUpdate, 1f);                
			}
		}
    }

    public void doneUpdate()
    {
    }

    public void unitUpdate()
    {
        setUnit(MainDataManager.instance.getUnitInfo(unit.UNIT_SEQ));
    }


    private void clearBeforeUnitItem(UserItem newItem)
    {
    }

}
