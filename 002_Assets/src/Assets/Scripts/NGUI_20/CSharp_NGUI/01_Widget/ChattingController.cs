/*
 * Runs a world-map chat panel that shows one of three message tables: channel, guild or party. It
 * builds a row object for each incoming PushMessage, shows a short-lived popup for single
 * messages, and sends typed text through the ChattingController on the "ChattingManager" object.
 * MainGrid is the table currently in view, and it receives every new row. msgList and idx are
 * shared by all display methods. initChatting must succeed once the user's login info exists,
 * because that creates msgList and sets MainGrid. Tab switches re-point MainGrid and ask
 * ChattingController to resend that tab's messages.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WorldmapChattingController : MonoBehaviour {
	public GameObject ChattingLayer;
	public UIInput MessageInput;
    public UITable MessageGrid;
    public UITable GuildMsgGrid;
    public UITable PartMsgGrid;
    public GameObject DefaultMsg;
    public GameObject NoticeMsg;
    public GameObject BossMsg;
    public GameObject InstanceChatMsg;
    public GameObject InstanceNoticeMsg;
    public GameObject ChatChannelBtnLayer;
    public GameObject GuildChannelBtnLayer;
    public GameObject PartyChannelBtnLayer;
    public GameObject ChannelListBtnLayer;
    public GameObject channelSelectPopup;
    public UILabel chanelBtnLabel;
    /// <summary>
    /// Chat type of the active tab. OnMessageDone tags outgoing messages with it, and initTab
    /// checks it.
    /// </summary>
    public string ch_type = ChattingController.CHAT_CHANNEL;

    /// <summary>
    /// Seconds since the last popup was shown. setInstanceNoticeMsg resets it and Update reads it.
    /// </summary>
    private float fTime = 0.0f;
    /// <summary>
    /// Becomes true only once refreshChannel finds login info. After that, initChatting does
    /// nothing.
    /// </summary>
    private bool started = false;

    /// <summary>
    /// Rows currently shown, oldest first, capped at 50 by msgDelete. It is one list whichever
    /// table the row went into.
    /// </summary>
    List<GameObject> msgList;

    private UITable MainGrid;

    /// <summary>
    /// Running counter used by fillZero to name each new row.
    /// </summary>
    private int idx = 0;

	void Start () {
        // Registers initChatting with MainDataManager under msg_ChatUpdated. A first attempt made
        // before login info existed can then complete later.
        MainDataManager.instance.AddView(MainDataManager.msg_ChatUpdated, gameObject, initChatting);
	}

    void Update()
    {
        // Once more than 5 seconds pass without a new popup, both popup objects are switched off
        // on every frame.
        fTime += Time.deltaTime / 1f;
        if (fTime > 5f)
        {
            InstanceChatMsg.SetActive(false);
            InstanceNoticeMsg.SetActive(false);
        }
    }

    void OnEnable()
    {
        initChatting();

        initTab();
    }

    /// <summary>
    /// Does nothing after a successful run. It also returns early while MainDataManager or its
    /// login info is missing, leaving started false so the next call retries.
    /// </summary>
    public void initChatting()
    {
        if (started)
            return;

        if (MainDataManager.instance == null)
        {
            return;
        }

        refreshChannel();

        MainGrid = MessageGrid;

        GuildChannelBtnLayer.SetActive(false);
    }

    void initTab()
    {
        // A party tab whose button layer is hidden cannot be used, so the panel falls back to the
        // channel tab.
        if (ch_type == ChattingController.CHAT_PARTY)
        {
            if (!PartyChannelBtnLayer.activeSelf)
            {
                setChannelChatting();
            }
        }
    }

    public void refreshChannel()
    {
        // Without login info the channel name cannot be resolved, so setup is postponed.
        A.UserLoginInfo user_info = MainDataManager.instance.uInfo;
        if (user_info == null)
        {
            return;
        }
        started = true;
        // Reads the saved "CHANNEL_NM" preference, defaulting to the user's LOCATION.
        // OnMessageDone resolves it the same way when building the outgoing channel name.
        string current_channel = GameCore.PlayerPrefsUtil.GetString("CHANNEL_NM", user_info.LOCATION, false, false);
        // Starts a fresh row list. Rows created earlier are no longer counted toward the 50-row
        // cap.
        msgList = new List<GameObject>();
        setChannel(current_channel);
    }

    public void setChannel(string channel)
    {
        MainDataManager.instance.resetChat(channel);
        chanelBtnLabel.text = channel;
    }

    public void setGuildChannel(long guild_seq)
    {
        MainDataManager.instance.resetGuildChat("G_" + guild_seq);
    }

    public void showChannel()
    {
        channelSelectPopup.SetActive(true);
    }

    /// <summary>
    /// Routes each message by type. Party messages use the DisplayBossMsg path. The six
    /// announcement types use the NoticeMsg prefab. Channel and notice messages use DefaultMsg. Any
    /// other type, guild included, adds no row here.
    /// </summary>
    public void setMessages(List<PushMessage> msgList)
    {
        foreach (PushMessage msg in msgList)
        {
            string msg_type = msg.type;

            switch (msg_type)
            {
                case ChattingController.CHAT_CHANNEL:
                    DisplayMsg(msg);
                    break;
                case ChattingController.CHAT_PARTY:
                    DisplayBossMsg(msg);
                    break;
                case ChattingController.CHAT_HERO_COMPOUND:
                    HeroCompound(msg);
                    break;
                case ChattingController.CHAT_HERO_SUMMON:
                    HeroCompound(msg);
                    break;
                case ChattingController.CHAT_BOSS_ITEM:
                    HeroCompound(msg);
                    break;
                case ChattingController.CHAT_ACCESSORY_SUMMON:
                    HeroCompound(msg);
                    break;
                case ChattingController.CHAT_ITEM_SUMMON:
                    HeroCompound(msg);
                    break;
                case ChattingController.CHAT_HERO_ITEM_SUMMON:
                    HeroCompound(msg);
                    break;
                case ChattingController.CHAT_NOTICE:
                    DisplayNotice(msg);
                    break;
            }
        }
    }

    /// <summary>
    /// Records the new row and destroys the oldest ones until 50 remain. For example, adding the
    /// 51st row destroys the first and removes it from the list. The active table is then
    /// repositioned.
    /// </summary>
    void msgDelete(GameObject msgObj)
    {
        msgList.Add(msgObj);

        while (msgList.Count > 50)
        {
            GameObject beforeObj = msgList[0];
            Destroy(beforeObj);
            msgList.RemoveAt(0);
        }

        MainGrid.Reposition();
    }

	/// <summary>
	/// Builds one row from the DefaultMsg prefab under the active table. The row gets unit scale,
	/// origin position and a name from fillZero, which controls its sort position. The row is then
	/// counted toward the cap, and idx advances so the next name differs.
	/// </summary>
	void DisplayMsg(PushMessage msg)
	{
        GameObject newMsg = (GameObject)Instantiate(DefaultMsg);
        if (newMsg == null)
            return;

	    if (MainGrid == null)
        {
            return;
        }
        newMsg.transform.parent = MainGrid.transform;
        newMsg.transform.localScale = new Vector3(1f, 1f, 1f);
        newMsg.transform.localPosition = new Vector3(0, 0, 0);
        newMsg.SetActive(true);
        newMsg.name = "MSG_" + fillZero(idx);
        ChatMessageController chat = newMsg.GetComponent<ChatMessageController>();
        chat.setMessage(msg);

        msgDelete(newMsg);

        idx++;

	    setScroll(newMsg);
	}

    /// <summary>
    /// Shows a single message as a popup, but only when checkShow finds a battle or the "00_Common"
    /// object. Notice messages never pop up. Both popups are hidden first so at most one is
    /// visible. A guild message appears only if the player's guild STATUS is "MEMBER". Resetting
    /// fTime gives any popup about 5 seconds before Update hides it.
    /// </summary>
    public void setInstanceNoticeMsg(PushMessage msg)
    {
        if (checkShow())
        {
            if (msg.type != ChattingController.CHAT_NOTICE)
            {
                InstanceNoticeMsg.SetActive(false);
                InstanceChatMsg.SetActive(false);
                if (msg.type == ChattingController.CHAT_HERO_COMPOUND || msg.type == ChattingController.CHAT_HERO_SUMMON || msg.type == ChattingController.CHAT_BOSS_ITEM || msg.type == ChattingController.CHAT_ACCESSORY_SUMMON || msg.type == ChattingController.CHAT_ITEM_SUMMON || msg.type == ChattingController.CHAT_HERO_ITEM_SUMMON)
                {
                    InstanceNoticeMsg.GetComponent<NoticeMessageController>().setMessage(msg);
                    InstanceNoticeMsg.SetActive(true);
                }
                else if (msg.type == ChattingController.CHAT_PARTY)
                {
                    InstanceChatMsg.GetComponent<ChatMessageController>().setMessage(msg, ChattingController.CHAT_PARTY);
                    InstanceChatMsg.SetActive(true);
                }
                else if (msg.type == ChattingController.CHAT_GUILD)
                {
                    A.GNB guild_info = MainDataManager.instance.Mine;
                    if (guild_info != null)
                    {
                        if (guild_info.STATUS == "MEMBER")
                        {
                            InstanceChatMsg.GetComponent<ChatMessageController>().setMessage(msg, ChattingController.CHAT_GUILD);
                            InstanceChatMsg.SetActive(true);
                        }
                    }
                }
                else
                {
                    InstanceChatMsg.GetComponent<ChatMessageController>().setMessage(msg);
                    InstanceChatMsg.SetActive(true);
                }
                fTime = 0.0f;
            }
        }
    }

    /// <summary>
    /// Same row-building steps as DisplayMsg, but with no null check on the new row or on MainGrid.
    /// </summary>
    void DisplayNotice(PushMessage msg)
    {
        GameObject newMsg = (GameObject)Instantiate(DefaultMsg);
        newMsg.transform.parent = MainGrid.transform;
        newMsg.transform.localScale = new Vector3(1f, 1f, 1f);
        newMsg.transform.localPosition = new Vector3(0, 0, 0);
        newMsg.SetActive(true);
        newMsg.name = "MSG_" + fillZero(idx);
        ChatMessageController chat = newMsg.GetComponent<ChatMessageController>();
        chat.setMessage(msg);


        msgDelete(newMsg);

        idx++;

        setScroll(newMsg);
    }

    void DisplayBossMsg(PushMessage msg)
    {
        GameObject newMsg = (GameObject)Instantiate(DefaultMsg);
        newMsg.transform.parent = MainGrid.transform;
        newMsg.transform.localScale = new Vector3(1f, 1f, 1f);
        newMsg.transform.localPosition = new Vector3(0, 0, 0);
        newMsg.SetActive(true);
        newMsg.name = "MSG_" + fillZero(idx);
        ChatMessageController chat = newMsg.GetComponent<ChatMessageController>();
        chat.setMessage(msg);

        msgDelete(newMsg);

        idx++;

        setScroll(newMsg);
    }

    /// <summary>
    /// Used for all six announcement types. Rows come from the NoticeMsg prefab and are filled by
    /// NoticeMessageController instead of ChatMessageController.
    /// </summary>
    void HeroCompound(PushMessage msg)
    {
        GameObject newMsg = (GameObject)Instantiate(NoticeMsg);
        newMsg.transform.parent = MainGrid.transform;
        newMsg.transform.localScale = new Vector3(1f, 1f, 1f);
        newMsg.transform.localPosition = new Vector3(0, 0, 0);
        newMsg.SetActive(true);
        newMsg.name = "MSG_" + fillZero(idx);
        NoticeMessageController chat = newMsg.GetComponent<NoticeMessageController>();
        chat.setMessage(msg);
        msgDelete(newMsg);

        idx++;

        setScroll(newMsg);
    }

    /// <summary>
    /// True when a BattleScript instance exists or a scene object named "00_Common" is found,
    /// otherwise false.
    /// </summary>
    bool checkShow()
    {
        if (BattleScript.instance != null)
        {
            return true;
        }
        if (GameObject.Find("00_Common") != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Recenters on the newest row if there is one. It creates msgList when missing, so it can be
    /// called before initChatting has succeeded.
    /// </summary>
    public void setScrollLast()
    {
        if (msgList == null)
        {
            msgList = new List<GameObject>();
        }

        if (msgList.Count > 0)
        {
            GameObject msgObj = msgList[msgList.Count - 1];
            if (msgObj != null)
            {
                setScroll(msgObj);
            }
        }
    }

	#region Function
    /// <summary>
    /// Repositions the active table and centers it through NGUITools.Grid_OnCenter. The given row
    /// is not read.
    /// </summary>
    public void setScroll(GameObject msgObj)
    {
        MainGrid.GetComponent<UITable>().Reposition();
        NGUITools.Grid_OnCenter(MainGrid.GetComponent<UITable>());
    }

    public string fillZero(int icon)
    {
        // Counts down from 1000000 as seven digits, so newer rows get smaller names. For example,
        // idx 0 gives "1000000", idx 1 gives "0999999" and idx 25 gives "0999975". A table sorted
        // by name therefore lists newer rows first. It stays seven digits only while idx is
        // between 0 and 1000000.
        string str_num = (1000000 - icon).ToString("0000000");
        return str_num;
    }

    #endregion

    public void OnMessageDone()
    {
        // Empty input sends nothing.
        if (MessageInput.text.Equals(string.Empty))
            return;

        A.UserLoginInfo user_info = MainDataManager.instance.uInfo;

        PushMessage msg = new PushMessage();
        string prefix = string.Empty;
        string current_channel = GameCore.PlayerPrefsUtil.GetString("CHANNEL_NM", user_info.LOCATION, false, false);

        
        // The channel name depends on the tab. Party uses the party's seq, and guild asks
        // MainDataManager. Otherwise it is LOCATION, then "__", then the saved channel name, so
        // LOCATION "X" with channel "1" gives "X__1".
        if (ch_type == ChattingController.CHAT_PARTY)
        {
            msg.channel = prefix + MainDataManager.instance.party.partyInfo.seq;
        }
        else if (ch_type == ChattingController.CHAT_GUILD)
        {
            msg.channel = MainDataManager.instance.getGuildChannel();
        }
        else
        {
            msg.channel = MainDataManager.instance.uInfo.LOCATION + "__" + current_channel;
        }
        // The displayed text carries the sender name, then "▶ ", then the typed text. The input
        // box is cleared before the message is sent.
        msg.message = prefix + user_info.USER_NAME + "▶ " + MessageInput.text;
        msg.type = ch_type;
        MessageInput.text = string.Empty;

        msg.user_seq = user_info.USER_SEQ.ToString();

        GameObject.Find("ChattingManager").GetComponent<ChattingController>().SendChattingMessage(msg);
    }

    public void openChattingLayer()
    {
        if (ChattingLayer != null)
        {
            ChattingLayer.SetActive(true);
        }
    }

    /// <summary>
    /// Shows only the channel table and makes it the target for new rows. The channel-list button
    /// is visible only on this tab. ChattingController is asked via SendMessage to run its
    /// "sendMsgs" method, and the tab checkbox is then ticked.
    /// </summary>
    public void setChannelChatting()
    {
        ch_type = ChattingController.CHAT_CHANNEL;
        MessageGrid.gameObject.SetActive(true);
        GuildMsgGrid.gameObject.SetActive(false);
        PartMsgGrid.gameObject.SetActive(false);
        MainGrid = MessageGrid;
        MainGrid.Reposition();
        ChannelListBtnLayer.SetActive(true);
        GameObject.Find("ChattingManager").GetComponent<ChattingController>().SendMessage("sendMsgs");
        ChatChannelBtnLayer.GetComponent<UICheckbox>().isChecked = true;
    }

    /// <summary>
    /// Guild counterpart of setChannelChatting. It targets GuildMsgGrid, hides the channel list,
    /// and asks ChattingController to run "sendGuildMsgs".
    /// </summary>
    public void setGuildChatting()
    {
        ch_type = ChattingController.CHAT_GUILD;
        MessageGrid.gameObject.SetActive(false);
        GuildMsgGrid.gameObject.SetActive(true);
        PartMsgGrid.gameObject.SetActive(false);
        MainGrid = GuildMsgGrid;
        MainGrid.Reposition();
        ChannelListBtnLayer.SetActive(false);
        GameObject.Find("ChattingManager").GetComponent<ChattingController>().SendMessage("sendGuildMsgs");
        GuildChannelBtnLayer.GetComponent<UICheckbox>().isChecked = true;
    }

    /// <summary>
    /// Party counterpart of setChannelChatting. It targets PartMsgGrid, hides the channel list, and
    /// asks ChattingController to run "sendPartyMsgs".
    /// </summary>
    public void setPartyChatting()
    {
        ch_type = ChattingController.CHAT_PARTY;
        MessageGrid.gameObject.SetActive(false);
        GuildMsgGrid.gameObject.SetActive(false);
        PartMsgGrid.gameObject.SetActive(true);
        MainGrid = PartMsgGrid;
        MainGrid.Reposition();
        ChannelListBtnLayer.SetActive(false);
        GameObject.Find("ChattingManager").GetComponent<ChattingController>().SendMessage("sendPartyMsgs");
        PartyChannelBtnLayer.GetComponent<UICheckbox>().isChecked = true;
    }
}
