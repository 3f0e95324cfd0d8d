/*
 * Shows one guild in the ranking list and sends clicks back to the ranking popup. setGuildInfo
 * must run first: it stores the record and fills the labels. selectGuildSlot then sends that
 * record's GUILD_SEQ to 10_Guild/04_Ranking as a showGuildInfo message.
 */
using System;
using UnityEngine;
using GameCore;

public class GuildRankSlotController : MonoBehaviour {

    public UILabel GuildNameLabel;
    public UILabel RankingLabel;
    public UISprite EmblemSprite;
    public UILabel PointLabel;
    private A.DNB guildInfo;

    public void setGuildInfo(A.DNB guildInfo) {
        this.guildInfo = guildInfo;
        GuildNameLabel.text = guildInfo.GUILD_NAME;
        RankingLabel.text = Localizer.Translate("_RANKING_위").Replace ("_RANKING_", guildInfo.RANKING.ToString ());

	    PointLabel.text = Localizer.Translate("_POINT_점").Replace ("_POINT_", guildInfo.POINT.ToString ());
	    // The sprite name is built from the prefix plus EMBLEM; for example, EMBLEM 3 gives
	    // "GuildEmblem_3".
	    EmblemSprite.spriteName = "GuildEmblem_" + guildInfo.EMBLEM;
    }

    public void selectGuildSlot() {
        GameObject guildPopup = GameObject.Find("10_Guild/04_Ranking");
        guildPopup.SendMessage("showGuildInfo", guildInfo.GUILD_SEQ);
    }
}
