/*
 * Fills one invite-reward row from a reward record, building its text line and turning on the icon
 * that matches REWARD_TYPE.
 */
using UnityEngine;

public class InviteRewardSlotController : MonoBehaviour
{
	public UILabel textLabel;

	public GameObject iconGem;

	public GameObject iconGold;

	public GameObject iconTicket;

	public GameObject iconSummon;

	public GameObject iconHero;

	public void setInviteReward(A.RNB reward)
	{
		string text = string.Empty;

		// INVITE_CNT 0 picks the every-invite text; otherwise the count is put in front, e.g. 3
		// gives "3" followed by the per-count text.
		text = ((reward.INVITE_CNT != 0) ? (string.Concat(reward.INVITE_CNT) + A.MR.B("명 초대하면 _REWARD_")) : A.MR.B("초대할 때마다 _REWARD_"));

		if (reward.REWARD_TYPE != "SUMMON" && reward.REWARD_TYPE != "HERO")
		{
			// Types other than SUMMON and HERO show a thousands-separated amount before
			// REWARD_MSG, e.g. 12000 becomes "12,000"; SUMMON and HERO show REWARD_MSG alone.
			text = text.Replace("_REWARD_", string.Format("{0:#,0}", reward.REWARD_VALUE) + " " + reward.REWARD_MSG);
		}
		else
		{
			text = text.Replace("_REWARD_", string.Empty + reward.REWARD_MSG);
		}
		string rEWARD_TYPE = reward.REWARD_TYPE;
		if (rEWARD_TYPE != null)
		{
			// Unknown types turn on no icon, and icons are only switched on here, never off.
			switch (rEWARD_TYPE)
			{
			case "GEM":
				this.iconGem.SetActive(true);
				break;
			case "GOLD":
				this.iconGold.SetActive(true);
				break;
			case "TICKET":
				this.iconTicket.SetActive(true);
				break;
			case "SUMMON":
				this.iconSummon.SetActive(true);
				break;
			case "HERO":
				this.iconHero.SetActive(true);
				break;
			}
		}

		if (this.textLabel != null)
		{
			this.textLabel.text = text;
		}
	}
}
