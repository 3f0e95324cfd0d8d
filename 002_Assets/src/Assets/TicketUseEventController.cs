/*
 * Shows the ticket-use event: its description, one reward slot per reward, the player's ticket
 * total and each slot's claim status. OnEnable clears the state and requests two callbacks for
 * "TICKET_USE", and either may arrive first. Both callbacks end in setUserInfo, which applies the
 * statuses only after both the slots and the user data exist.
 */
using UnityEngine;

using System.Collections.Generic;
using Util;


public class TicketUseEventController : MonoBehaviour {
	public UIGrid TicketGrid;
	public GameObject TicketRewardPrefab;

    public UILabel SumTicketLabel;

    public UILabel DescriptionLabel;

    private Dictionary<int, EventRewardSlotController> slotDic;
    private A.UserEventInfo uae;

	void OnEnable(){
		// Resetting both fields stops setUserInfo from applying an earlier visit's data before the
		// new callbacks arrive.
		slotDic = null;
        uae = null;
		GameExtensions.DestroyChildren(TicketGrid);
		
		MainDataManager.GetEquipCharManager().B("TICKET_USE", new System.Action<A.XMB>(setTicketUseRewardList));
		MainDataManager.GetEquipCharManager().B("TICKET_USE", new System.Action<A.UserEventInfo>(setUserTicketUseEvent));
	}

	private void setTicketUseRewardList(A.XMB car){
        DescriptionLabel.text = car.EVENT_INFO.DESCRIPTION;

        slotDic = new Dictionary<int, EventRewardSlotController>();

		int i = 0;
        List<A.ZMB> rewards = car.REWARDS;
		foreach(A.ZMB reward in rewards){
			// The counter is incremented before use, so slot keys and names start at 1 to match
			// the RW_n_STATUS fields.
			i ++;
			GameObject obj = (GameObject)Instantiate(TicketRewardPrefab);
			obj.transform.parent = TicketGrid.transform;
			obj.transform.localPosition = new Vector3(0, 0, 0);
			obj.transform.localScale = new Vector3(1, 1, 1);
			
			Debug.Log("attend_reward : " + reward.GOAL);
			
			obj.GetComponent<EventRewardSlotController>().setReward(reward);
			
			// The number is zero-padded below 10 so the names sort in order: 3 gives "Reward_03"
			// and 12 gives "Reward_12".
			string str = (i < 10) ? "0" + i : "" + i;
			obj.name = "Reward_" + str;

            slotDic[i] = obj.GetComponent<EventRewardSlotController>();
		}

		TicketGrid.Reposition();
		GameExtensions.ResetDraggablePanel(TicketGrid);
        setUserInfo();
	}

    private void setUserTicketUseEvent(A.UserEventInfo uae)
    {
        SumTicketLabel.text = uae.INT_VALUE.ToString();
        this.uae = uae;
        setUserInfo();
    }

    /// <summary>
    /// Maps slot keys 1 to 7 to RW_1_STATUS through RW_7_STATUS. A slot beyond 7 gets no status,
    /// and missing keys are skipped.
    /// </summary>
    private void setUserInfo()
    {
        if (uae != null)
        {
            if (slotDic != null)
            {
                if (slotDic.ContainsKey(1))
                {
                    slotDic[1].setTicketUseStatus(uae.RW_1_STATUS, 1);
                }
                if (slotDic.ContainsKey(2))
                {
                    slotDic[2].setTicketUseStatus(uae.RW_2_STATUS, 2);
                }
                if (slotDic.ContainsKey(3))
                {
                    slotDic[3].setTicketUseStatus(uae.RW_3_STATUS, 3);
                }
                if (slotDic.ContainsKey(4))
                {
                    slotDic[4].setTicketUseStatus(uae.RW_4_STATUS, 4);
                }
                if (slotDic.ContainsKey(5))
                {
                    slotDic[5].setTicketUseStatus(uae.RW_5_STATUS, 5);
                }
                if (slotDic.ContainsKey(6))
                {
                    slotDic[6].setTicketUseStatus(uae.RW_6_STATUS, 6);
                }
                if (slotDic.ContainsKey(7))
                {
                    slotDic[7].setTicketUseStatus(uae.RW_7_STATUS, 7);
                }
            }
        }
        
    }

}
