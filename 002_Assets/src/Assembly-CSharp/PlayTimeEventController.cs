/*
 * Builds the play-time event panel from two callbacks requested on enable: the reward list fills
 * the grid with one slot per reward, and the user's event record supplies each reward's status.
 * Either callback may arrive first, so each stores its data and calls setUserInfo. That method
 * applies statuses only once both the slot dictionary and the user record exist.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameCore;

public class PlayTimeEventController : MonoBehaviour
{
	public UIGrid TicketGrid;

	public GameObject TicketRewardPrefab;

	public UILabel PlayTimeLabel;

	public UILabel DescriptionLabel;

	/// <summary>
	/// Slots are keyed by 1-based reward position. The field stays null until the reward list
	/// arrives.
	/// </summary>
	private Dictionary<int, EventRewardSlotController> slotDic;

	private A.UserEventInfo uae;

	private void OnEnable()
	{
		// State and old grid children are cleared first, so a re-enable never mixes slots or
		// statuses from the previous showing.
		this.slotDic = null;
		this.uae = null;
		Util.GameExtensions.DestroyChildren(this.TicketGrid);
		MainDataManager.GetEquipCharManager().B("PLAY_TIME", new Action<A.XMB>(this.setTicketUseRewardList));
		MainDataManager.GetEquipCharManager().B("PLAY_TIME", new Action<A.UserEventInfo>(this.setUserTicketUseEvent));
	}

	private void setTicketUseRewardList(A.XMB car)
	{
		this.DescriptionLabel.text = car.EVENT_INFO.DESCRIPTION;
		this.slotDic = new Dictionary<int, EventRewardSlotController>();
		int num = 0;
		foreach (A.ZMB current in car.REWARDS)
		{
			num++;
			GameObject gameObject = UnityEngine.Object.Instantiate(this.TicketRewardPrefab) as GameObject;
			gameObject.transform.parent = this.TicketGrid.transform;
			gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
			gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			gameObject.GetComponent<EventRewardSlotController>().setReward(current);
			// The position is zero-padded to two digits, so 3 gives "Reward_03" and 12 gives
			// "Reward_12", and the names compare in position order.
			string str = string.Empty + num;
			if (num < 10)
			{
				str = "0" + num;
			}
			gameObject.name = "Reward_" + str;
			this.slotDic[num] = gameObject.GetComponent<EventRewardSlotController>();
		}
		this.TicketGrid.Reposition();
		Util.GameExtensions.ResetDraggablePanel(this.TicketGrid);
		this.setUserInfo();
	}

	private void setUserTicketUseEvent(A.UserEventInfo uae)
	{
		int usePlayTIme = GamePlayTimeController.getUsePlayTIme();
		this.PlayTimeLabel.text = usePlayTIme + Localizer.Translate("분");
		this.uae = uae;
		this.setUserInfo();
	}

	private void setUserInfo()
	{
		// Only positions 1 to 7 get a status, each from its matching RW_n_STATUS field. A missing
		// slot is skipped.
		if (this.uae == null)
		{
			return;
		}
		if (this.slotDic != null)
		{
			if (this.slotDic.ContainsKey(1))
			{
				this.slotDic[1].setTicketUseStatus(this.uae.RW_1_STATUS, 1);
			}
			if (this.slotDic.ContainsKey(2))
			{
				this.slotDic[2].setTicketUseStatus(this.uae.RW_2_STATUS, 2);
			}
			if (this.slotDic.ContainsKey(3))
			{
				this.slotDic[3].setTicketUseStatus(this.uae.RW_3_STATUS, 3);
			}
			if (this.slotDic.ContainsKey(4))
			{
				this.slotDic[4].setTicketUseStatus(this.uae.RW_4_STATUS, 4);
			}
			if (this.slotDic.ContainsKey(5))
			{
				this.slotDic[5].setTicketUseStatus(this.uae.RW_5_STATUS, 5);
			}
			if (this.slotDic.ContainsKey(6))
			{
				this.slotDic[6].setTicketUseStatus(this.uae.RW_6_STATUS, 6);
			}
			if (this.slotDic.ContainsKey(7))
			{
				this.slotDic[7].setTicketUseStatus(this.uae.RW_7_STATUS, 7);
			}
		}
	}
}
