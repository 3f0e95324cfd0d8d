/*
 * Shows the league summary panel. Each enable sets the battle type to league, requests the user
 * league info and calls the equip-char manager's J. The callback fills continue gold, league icon
 * and name, current and total win/loss counts, and search cost from the "LEAGUE" entry, and the
 * rank text from the "ARENA" entry. A missing key leaves its labels unchanged.
 */
using UnityEngine;
using System.Collections.Generic;
using GameCore;

public class LeagueMainController : MonoBehaviour
{
	public UILabel rankLabel;
	public UISprite leagueIconSprite;
	public UILabel leagueNameLabel;
	public UILabel continueGoldLabel;
	public UILabel victoryCntLabel;
	public UILabel defeatCntLabel;
	public UILabel totalVictoryCntLabel;
	public UILabel totalDefeatCntLabel;
    public UISprite costTypeSprite;
    public UILabel searchCostLabel;

	void Start()
	{

	}

	void Update()
	{

	}

	private void OnEnable()
	{
		MainDataManager.instance.setBattleType(A.EU.BattleType.league);
        MainDataManager.GetUserManager().B(cbGetUserLeagueInfo);
		MainDataManager.GetEquipCharManager().J();
	}

	private void cbGetUserLeagueInfo(Dictionary<string, A.PLB> result)
	{
		A.PLB bh;
		if (result.TryGetValue("LEAGUE", out bh))
		{
			setContinueLabel(bh);
		}
        if (result.TryGetValue("ARENA", out bh))
        {
            setArenaRecord(bh);
        }
	}

	public void setContinueLabel(A.PLB bh)
	{
		continueGoldLabel.text = "+" + bh.CONTINUE_GOLD + string.Empty;
		A.UserInfo lf = MainDataManager.instance.getUserInfo();
		leagueIconSprite.spriteName = lf.LeagueImage;
		leagueNameLabel.text = lf.LeagueName;
		victoryCntLabel.text = bh.V_CNT + string.Empty;
		defeatCntLabel.text = bh.D_CNT + string.Empty;
		totalVictoryCntLabel.text = bh.TOT_V_CNT + string.Empty;
		totalDefeatCntLabel.text = bh.TOT_D_CNT + string.Empty;
        // Only L_TICKET and GEM change the cost icon; other search types keep the previous sprite.
        switch (bh.SEARCH_TYPE)
        {
            case "L_TICKET":
                costTypeSprite.spriteName = "Icon_Money_LeagueTicket";
                break;
            case "GEM":
                costTypeSprite.spriteName = "Icon_Money_Crystal";
                break;
        }
        searchCostLabel.text = bh.SEARCH_COST.ToString();
	}

    private void setArenaRecord(A.PLB bh)
    {
        // The percent token is replaced first because _RANKING_ is its prefix and would otherwise
        // consume part of it, e.g. turning it into "12PERCENT_".
        rankLabel.text = Localizer.Translate("_RANKING_ 위 (_RANKING_PERCENT_%)").Replace("_RANKING_PERCENT_", bh.RANKING_PERCENT.ToString()).Replace("_RANKING_", bh.RANKING.ToString());
    }
}
