/*
 * Shows one level-up reward. A SUMMON reward takes its sprite and title from the summon record
 * that ghr returns; every other type maps to a fixed currency icon and a signed amount.
 */
using UnityEngine;

public class LevelUpRewardController : MonoBehaviour
{
	public UISprite ResourceTypeSprite;

	public UILabel ResourceValueLabel;

	public void setReward(string type, long value)
	{
		if (type == "SUMMON")
		{
			// SUMMON returns early, so its label shows the summon title and never a number.
			A.SummonInfo summonDB = MainDataManager.GetStageManager().ghr(value);
			this.ResourceTypeSprite.spriteName = summonDB.SpriteName;
			this.ResourceValueLabel.text = summonDB.TITLE;
			return;
		}
		// A type that matches none of the checks below keeps an empty sprite name. The checks are
		// separate ifs, but their strings are distinct, so at most one matches.
		string spriteName = string.Empty;
		if (type == "GOLD")
		{
			spriteName = "Icon_Money_Gold";
		}
		if (type == "TICKET" || type == "TICKET_COUNT")
		{
			spriteName = "Icon_Money_Ticket_Fixed";
		}
		if (type == "L_TICKET" || type == "L_TICKET_COUNT")
		{
			spriteName = "Icon_Money_LeagueTicket";
		}
		if (type == "GEM")
		{
			spriteName = "Icon_Money_Crystal";
		}
		if (type == "BADGE")
		{
			spriteName = "Icon_Money_Badge_Loot";
		}
		if (type == "A_BADGE")
		{
			spriteName = "Icon_Money_Badge";
		}
		if (type == "F_PT")
		{
			spriteName = "Icon_FPT";
		}
		if (type == "A_PT")
		{
			spriteName = "Icon_MPT";
		}
		this.ResourceTypeSprite.spriteName = spriteName;
		// Count types read as a cap raise, so 2 shows "MAX +2". Other types group thousands, so
		// 12345 shows "+12,345", with the separator taken from the current culture.
		if (type == "L_TICKET_COUNT" || type == "TICKET_COUNT")
		{
			this.ResourceValueLabel.text = "MAX +" + value;
		}
		else
		{
			this.ResourceValueLabel.text = "+" + string.Format("{0:#,0}", value);
		}
	}
}
