/*
 * On enable, shows the punishment layer instead of the normal one while a CHATTING punishment has
 * not yet ended, then sets up the guild channel button. If the player has a guild with a positive
 * GUILD_SEQ, the guild channel is sent to ChattingManager and guild user info is requested. The
 * button appears only for MEMBER status with MEMBER or MASTER grade. Otherwise the button is
 * hidden, and a GUILD channel selection is switched to channel chat.
 */
using A;
using System;
using UnityEngine;

public class ChattingPunishController : MonoBehaviour
{
    public GameObject normalLayer;
    public GameObject punishLayer;
    public GameObject GuildChannelBtnLayer;
    public GameObject ChannelBtnLayer;

    private void OnEnable()
    {
        this.normalLayer.SetActive(true);
        this.punishLayer.SetActive(false);
        UserLoginInfo punishInfo = MainDataManager.GetEquipCharManager().gmq();
        if (punishInfo.PUNISH_TYPE == "CHATTING")
        {
            // DateTime.Parse uses the current culture and throws if PUNISH_END_AT cannot be
            // parsed; the end time is compared with local Now.
            DateTime dateTime1 = DateTime.Parse(punishInfo.PUNISH_END_AT);
            DateTime now = DateTime.Now;
            if (now < dateTime1)
            {
                this.punishLayer.SetActive(true);
                this.normalLayer.SetActive(false);
            }
        }
        this.setGuildBtn();
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void setGuildBtn()
    {
        DNB guildInfo = MainDataManager.GetDropManager().gep();
        if (guildInfo != null && guildInfo.GUILD_SEQ > 0L)
        {
            GameObject.Find("ChattingManager").SendMessage("setGuildChannel", guildInfo.GUILD_SEQ);
            MainDataManager.GetDropManager().B(new Action<GNB>(this.setGuildUserInfo));
        }
        else
            this.setGuildBtnDisable();
    }

    private void setGuildUserInfo(GNB gui)
    {
        // Stores the guild user info on MainDataManager before deciding whether to show the
        // button.
        MainDataManager.instance.Mine = gui;
        if (gui.STATUS == "MEMBER" && (gui.GRADE == "MEMBER" || gui.GRADE == "MASTER"))
            this.GuildChannelBtnLayer.SetActive(true);
        else
            this.setGuildBtnDisable();
    }

    private void setGuildBtnDisable()
    {
        this.GuildChannelBtnLayer.SetActive(false);
        // Only when the current channel type is GUILD does it switch to channel chat and check the
        // channel button.
        if (!(GameObject.Find("ChattingManager").GetComponent<WorldmapChattingController>().ch_type == "GUILD"))
            return;
        GameObject.Find("ChattingManager").GetComponent<WorldmapChattingController>().setChannelChatting();
        this.ChannelBtnLayer.GetComponent<UICheckbox>().isChecked = true;
    }
}
