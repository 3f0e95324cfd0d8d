/*
 * Bridges the socket client and the world-map chat view. Once MainDataManager reports completed,
 * Update registers three receive handlers on MyAsyncTCPClient. Chat PushMessages are buffered per
 * tab and handed to WorldmapChattingController whenever its ch_type matches that tab. BR.PQ
 * control messages are dispatched by their type string to notices, kicks, mail icons, counters and
 * boss-room invites. An invite is kept in shared fields so the confirm dialog's callbacks can
 * reply to the sender and, on acceptance, leave any open boss room popup before entering the
 * invited battle. The Send methods broadcast summon and compound results, filtered by rank or
 * grade.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson2;
using A;

public class ChattingController : MonoBehaviour {
    // 채팅 메시지 종류 (PushMessage.type)
    public const string CHAT_CHANNEL = "CHANNEL";
    public const string CHAT_GUILD = "GUILD";
    public const string CHAT_PARTY = "PARTY";
    public const string CHAT_NOTICE = "NOTICE";
    public const string CHAT_HERO_COMPOUND = "HERO_COMPOUND";
    public const string CHAT_HERO_SUMMON = "HERO_SUMMON";
    public const string CHAT_ITEM_SUMMON = "ITEM_SUMMON";
    public const string CHAT_HERO_ITEM_SUMMON = "HERO_ITEM_SUMMON";
    public const string CHAT_ACCESSORY_SUMMON = "ACCESSORY_SUMMON";
    public const string CHAT_BOSS_ITEM = "BOSS_ITEM";

    /// <summary>
    /// Start overwrites this from the same GameObject, replacing any inspector value; if no such
    /// component is attached it becomes null and every send helper does nothing.
    /// </summary>
    public WorldmapChattingController worldmapChattingController;
    public GameObject GM_NoticeLayer;
    /// <summary>
    /// Buffer for the channel tab. Every incoming chat message lands here, guild and party ones
    /// included, and it is emptied only when handed over while ch_type is CHANNEL.
    /// </summary>
    private List<global::PushMessage> msgList = new List<global::PushMessage>();
    /// <summary>
    /// Guild and party buffers keep growing while another tab is shown, and are handed over on the
    /// next message of their own kind that arrives with the matching tab open.
    /// </summary>
    private List<global::PushMessage> guildMsgList = new List<global::PushMessage>();
    /// <summary>
    /// Set at the start of initSocketClient so Update runs the setup at most once, even when no
    /// socket client existed at that moment.
    /// </summary>
    private bool start = false;
    /// <summary>
    /// Latest ROOM_INVITE; a newer invite replaces it, and enterRoom and sendNotEnterDungeon read
    /// its message and sender from here.
    /// </summary>
    private BR.PQ lastInviteMsg = null;
    /// <summary>
    /// Parsed from the invite's from field; _cancel and goBoss address their replies to it.
    /// </summary>
    private long invite_user_seq = 0;
    /// <summary>
    /// Taken from the invite's battle_id in enterRoom and passed on in openInvitePopup.
    /// </summary>
    private string boss_battle_id = string.Empty;
    private List<global::PushMessage> partyMsgList = new List<global::PushMessage>();
    /// <summary>
    /// Resolved in enterRoom and read by enterBossNow and openInvitePopup; bossTheme keeps its
    /// previous value when no theme in the list matches.
    /// </summary>
    private ThemeInfo bossTheme;
    private StageInfo bossStage;

    // Use this for initialization
    void Start () {
        worldmapChattingController = this.gameObject.GetComponent<WorldmapChattingController>();
        if(worldmapChattingController != null)
        {
            // Flushes anything already in msgList, but only when the view is on the channel tab.
            sendMsgs();
        }
    }
	
	// Update is called once per frame
    void Update()
    {
        // Polls every frame until main data has loaded, then starts chat once; the start flag
        // stops any repeat.
        if(MainDataManager.instance.completed)
        {
            if(!start)
                chattingStart();
        }
    }

    public void chattingStart()
    {
        initSocketClient();
    }

    void initSocketClient()
    {
        start = true;
	    if(MyAsyncTCPClient.instance() != null)
        {
            // Three handlers for three delegate types: public chat, private control messages and
            // alive events.
            MyAsyncTCPClient.instance().addOnReceiveEvents(new MyAsyncTCPClient.OnReceive(messageListener));
            MyAsyncTCPClient.instance().addOnReceiveEvents(new MyAsyncTCPClient.OnReceiveNotice(privateMessageListener));
            MyAsyncTCPClient.instance().addOnReceiveEvents(new MyAsyncTCPClient.OnReceiveAliveEvent(aliveEventMessageListener));

            if(MainDataManager.instance != null)
                MainDataManager.instance.AlivePacket(true);

            // Unity's SendMessage calls refreshChannel on each component of this GameObject that
            // defines it, and by default logs an error when none does.
            this.gameObject.SendMessage("refreshChannel");
        }
	}

    /// <summary>
    /// Every message goes to setInstanceNoticeMsg and into msgList; guild and party messages are
    /// also queued in their own lists. Example: a GUILD message arriving while ch_type is CHANNEL
    /// shows in the channel tab at once and stays in guildMsgList until a guild message arrives
    /// with the guild tab open.
    /// </summary>
    private void messageListener(PushMessage msg)
    {
        worldmapChattingController.setInstanceNoticeMsg(msg);

        if(msg.type == "GUILD") { // 길드메시지 발생시 worldmapChattingController에게 넘김
            guildMsgList.Add(msg);
            sendGuildMsgs();
        } else if(msg.type == "PARTY") { // 파티메시지 발생시 worldmapChattingController에게 넘김
            partyMsgList.Add(msg);
            sendPartyMsgs();
        }

        msgList.Add(msg);
        sendMsgs();
    }

    /// <summary>
    /// Builds a local-only CHANNEL message, nothing is sent to the server; the channel name comes
    /// from the CHANNEL_NM preference with user.CHANNEL_NAME passed as its default.
    /// </summary>
    public void enterChannelMsg()   // 채널 입장시 바로 채널명 표시
    {
        UserLoginInfo user = MainDataManager.GetEquipCharManager().gmq();
        string location = GameCore.PlayerPrefsUtil.GetString("CHANNEL_NM", user.CHANNEL_NAME, false, false);
        global::PushMessage msg = new global::PushMessage();
        // The bracketed hex code and the closing [-] are NGUI colour markup wrapped around the
        // text.
        msg.message = "[46B438]Enter Channel : " + location + "[-]";
        msg.type = "CHANNEL";
        msgList.Add(msg);
        sendMsgs();
    }

    /// <summary>
    /// Each if tests a different type value, so at most one branch runs for a given message.
    /// </summary>
    private void privateMessageListener(BR.PQ msg)
    {
        if(msg.type == "ROOM_INVITE") {
            invitedBossRoom(msg);
        }

        if(msg.type == "BATTLE_END") {
            // checkLog runs only once the log checker reports that login is ready.
            if(GameObject.Find("00_Common").GetComponent<LogCheckController>().getIsLoginReady()) {
                GameObject.Find("00_Common").GetComponent<LogCheckController>().checkLog();
            }
        }

        if(msg.type == "NOTICE") {      // 전체 공지 returns
            PushMessage pmsg = new PushMessage();
            pmsg.type = "NOTICE";

            // If MR.C returns null or empty, the notice is dropped before either the popup or the
            // chat copy is made.
            string converted_message = MR.C(msg.message);

            if(string.IsNullOrEmpty(converted_message)) {
                return;
            }
            msg.message = converted_message;
            
            // The received message, now holding the MR.C result, goes to the popup layer, which a
            // TimeoutHelper callback hides again after 10.
            GM_NoticeLayer.GetComponent<GMNoticeMessageController>().setMessage(msg);
            GM_NoticeLayer.SetActive(true);
            TimeoutHelper.ExecWithTimeout(this, new Action(() => {
                GM_NoticeLayer.SetActive(false);
            }), 10);

            // The chat copy is a new PushMessage of type NOTICE, so messageListener stores it only
            // in msgList and it never reaches the guild or party lists.
            pmsg.message = MR.B("*공지* ") + converted_message;

            messageListener(pmsg);


        }

        if(msg.type == "KICK") {
            // The KICK text is passed through MR.C; kickUser substitutes its fixed text when the
            // result is null or empty.
            msg.message = MR.C(msg.message);
            kickUser(msg);

        }

        if(msg.type == "PURCHASE") {
            purchase(msg);
        }

        if(msg.type == "QUEST") {
            quest_check(msg);
        }

        if(msg.type == "ACHIEVEMENT") {
            achievement_check(msg);
        }

        if(msg.type == "TEAMPOWER") {
            team_power(msg);       
        }

        if (msg.type == "MESSAGE_CNT")
        {
            // Convert.ToInt32 gives 0 for a null message and throws FormatException for
            // non-numeric text; the same holds for the other numeric types handled here.
            int cnt = Convert.ToInt32(msg.message);
            MainDataManager.GetEquipCharManager().C(cnt);
        }

        if (msg.type == "PACKAGE_PURCHASE")
        {
            GameObject.Find("TopLeftButtons").SendMessage("loadPackage");
        }

        if (msg.type == "EVENT_DONE")
        {
            MainDataManager.GetEquipCharManager().B(MainDataManager.JBB.I);
        }

        if(msg.type == "USER_RESOURCE")
        {
            MainDataManager.GetEquipCharManager().B(MainDataManager.JBB.C);
        }

        if(msg.type == "USER_ACCOUNT_PT")
        {
            MainDataManager.GetEquipCharManager().B(MainDataManager.JBB.C);
            int userAccount = Convert.ToInt32(msg.message);
            // The point amount is appended to the text before MR.B is applied.
            MainViewController.ToastAlert(MR.B("회원 포인트 +" + userAccount));
        }
    }

    private void kickUser(BR.PQ msg)
    {
        string message = (string.IsNullOrEmpty(msg.message)) ? MR.B("운영자에 의해 게임이 종료됩니다.") : msg.message;
        MainViewController.AlertError(message, MainDataManager.N, 0f);
    }

    /// <summary>
    /// Calls B with JBB.G, then flags the mail button, which may sit at either of two hierarchy
    /// paths; each one is updated only when RR.B finds it.
    /// </summary>
    private void purchase(BR.PQ msg)
    {
        MainDataManager.GetEquipCharManager().B(MainDataManager.JBB.G);

        GameObject btn = RR.B("01_Lobby/01_TopRight/Buttons/01_Button_Mail");
        if(btn != null) {
            btn.GetComponent<MessageCheckController>().setNewIcon(1);
        }

        GameObject topright_btn = RR.B("00_Common/Menu_Title/Anchor_TopRight/Panel/01_Button_Mail");
        if(topright_btn != null) {
            topright_btn.GetComponent<MessageCheckController>().setNewIcon(1);
        }
    }
    private void quest_check(BR.PQ msg)
    {
        MainDataManager.GetEquipCharManager().LB(msg.message); //퀘스트 업데이트 여부 확인
    }

    private void achievement_check(BR.PQ msg)
    {
        MainDataManager.GetEquipCharManager().W(msg.message);
    }

    private void team_power(BR.PQ msg)
    {
        MainDataManager.GetEquipCharManager().goz(Convert.ToInt32(msg.message));
    }


    private void aliveEventMessageListener(NetworkManager.Alive aliveEvent)
    {
        if(MainDataManager.instance != null)
            MainDataManager.instance.ReceivedAlive(aliveEvent);
    }

    /// <summary>
    /// The sender always gets an acknowledgement first, and lastInviteMsg is replaced even during a
    /// battle, but the confirm dialog is built only when BattleScript.instance is null.
    /// </summary>
    private void invitedBossRoom(BR.PQ msg)
    {
        sendResponseInvite(msg);
        
        lastInviteMsg = msg;
        
        if(BattleScript.instance == null) {
            // send to message
            invite_user_seq = Convert.ToInt64(msg.from);

            // The invite payload is a flat JSON object of strings. Sender, stage_name, stage and
            // theme are read here, and battle_id later in enterRoom; a missing key throws
            // KeyNotFoundException.
            Dictionary<string, string> invitedInfo = JsonMapper.ToObject<Dictionary<string, string>>(lastInviteMsg.message);
            
            string sender = invitedInfo["sender"];
            string stage_name = invitedInfo["stage_name"];
            string stage = invitedInfo["stage"];
            
            int stage_num = Convert.ToInt32(stage);
            int theme = Convert.ToInt32(invitedInfo["theme"]);
            
            // stageInfo is captured by the callback below and used only for its TICKET_COST.
            StageInfo stageInfo = MainDataManager.GetQuestManager().B(theme, stage_num);
            
            
            // When ret.RESULT is true, the second template, which has no _TICKET_COST_
            // placeholder, replaces the first, so only sender and stage name are filled in.
            // Otherwise the ticket cost is substituted too, e.g. a cost of 2 puts 2 where
            // _TICKET_COST_ was.
            MainDataManager.GetQuestManager().B("BOSS", ret => {
                string msg_confirm = MR.B("_SEND_USER_NAME_님께서 [_STAGE_NAME_] 보스를 같이 잡고 싶어합니다.\n티켓 _TICKET_COST_장을 소모합니다. 합류하시겠습니까?");

                if(ret.RESULT) {
                    msg_confirm = MR.B("_SEND_USER_NAME_님께서 [_STAGE_NAME_] 보스를 같이 잡고 싶어합니다.\n입장 무료 이벤트 중입니다. 합류하시겠습니까?");
                    msg_confirm = msg_confirm.Replace("_SEND_USER_NAME_", sender)
                                          .Replace("_STAGE_NAME_", stage_name);
                } else {
                    msg_confirm = msg_confirm.Replace("_SEND_USER_NAME_", sender)
                                          .Replace("_STAGE_NAME_", stage_name)
                                          .Replace("_TICKET_COST_", stageInfo.TICKET_COST.ToString());
                }
                
                // Accepting calls _goBoss and declining calls _cancel; both reply to
                // invite_user_seq, which a later invite may overwrite before the user answers.
                GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(msg_confirm, _goBoss, _cancel);
            });
        }
    }

    /// <summary>
    /// Both branches build the same reply from the current user to the inviter and differ only in
    /// type, which marks whether BattleScript.instance existed when the invite arrived.
    /// </summary>
    private void sendResponseInvite(BR.PQ msg)
    {
        if(BattleScript.instance != null) {
            UserLoginInfo user = MainDataManager.GetEquipCharManager().gmq();

            BR.PQ cancelMsg = new BR.PQ();

            cancelMsg.from = user.USER_SEQ.ToString();
            cancelMsg.to = msg.from;
            cancelMsg.type = "RECEIVED_ROOM_INVITE_IN_BATTLE";
            cancelMsg.message = user.USER_NAME;

            MyAsyncTCPClient.instance().sendMessageCommon<BR.PQ>(cancelMsg);
        } else {
            UserLoginInfo user = MainDataManager.GetEquipCharManager().gmq();

            BR.PQ cancelMsg = new BR.PQ();

            cancelMsg.from = user.USER_SEQ.ToString();
            cancelMsg.to = msg.from;
            cancelMsg.type = "RECEIVED_ROOM_INVITE";
            cancelMsg.message = user.USER_NAME;

            MyAsyncTCPClient.instance().sendMessageCommon<BR.PQ>(cancelMsg);
        }
    }

    /// <summary>
    /// Addressed through lastInviteMsg rather than invite_user_seq, so it needs an invite to have
    /// arrived; until then lastInviteMsg is null.
    /// </summary>
    private void sendNotEnterDungeon()
    {   // 초대 받고 입장하지 않은 경우 전달
        UserLoginInfo user = MainDataManager.GetEquipCharManager().gmq();
        
        BR.PQ notEnterMsg = new BR.PQ();
        
        notEnterMsg.from = user.USER_SEQ.ToString();
        notEnterMsg.to = lastInviteMsg.from;
        notEnterMsg.type = "RECEIVED_ROOM_INVITE_NOT_ENTER";
        notEnterMsg.message = user.USER_NAME;
        
        MyAsyncTCPClient.instance().sendMessageCommon<BR.PQ>(notEnterMsg);
    }

    void _cancel()
    {   // 초대 카드 클릭시 입장하지 않는 경우
        UserLoginInfo user = MainDataManager.GetEquipCharManager().gmq();

        BR.PQ cancelMsg = new BR.PQ();

        cancelMsg.from = user.USER_SEQ.ToString();
        cancelMsg.to = invite_user_seq.ToString();  // 초대 받은 카드에서 채팅 포함하여 이 처리가 이루어짐
        cancelMsg.type = "RECEIVED_ROOM_INVITE_REJECT";
        cancelMsg.message = user.USER_NAME;

        MyAsyncTCPClient.instance().sendMessageCommon<BR.PQ>(cancelMsg);
    }

    /// <summary>
    /// Only notifies the inviter; leaving rooms and entering the battle happen in _goBoss.
    /// </summary>
    void goBoss()
    {   // 보스를 가기 위해 응답을 보냄
        UserLoginInfo user = MainDataManager.GetEquipCharManager().gmq();

        BR.PQ cancelMsg = new BR.PQ();

        cancelMsg.from = user.USER_SEQ.ToString();
        cancelMsg.to = invite_user_seq.ToString();
        cancelMsg.type = "RECEIVED_ROOM_INVITE_ENTER";
        cancelMsg.message = user.USER_NAME;

        MyAsyncTCPClient.instance().sendMessageCommon<BR.PQ>(cancelMsg);
        
    }

    /// <summary>
    /// The reply goes out before any room change. The first active popup among Popup_Invite,
    /// Popup_Invited and Popup_QuickJoin is asked to leave its room and call enterRoom afterwards;
    /// with none active, enterRoom runs at once.
    /// </summary>
    void _goBoss()
    {
        goBoss();   // 입장 정보를 전달

        if(RR.B("Camera/02_10_Boss/02_BossDungeonInfo/Popup_Invite").activeSelf) {
            RR.B("Camera/02_10_Boss/02_BossDungeonInfo/Popup_Invite").GetComponent<BossInviteRoomController>().exitRoom(enterRoom);
        } else if(RR.B("Camera/02_10_Boss/02_BossDungeonInfo/Popup_Invited").activeSelf) {
            RR.B("Camera/02_10_Boss/02_BossDungeonInfo/Popup_Invited").GetComponent<BossInvitedFastRoomController>().exitRoom(enterRoom);
        } else if(RR.B("Camera/02_10_Boss/02_BossDungeonInfo/Popup_QuickJoin").activeSelf) {
            RR.B("Camera/02_10_Boss/02_BossDungeonInfo/Popup_QuickJoin").GetComponent<BossFastRoomController>().exitRoom(enterRoom);
        } else {
            enterRoom();
        }
    }

    /// <summary>
    /// Parses lastInviteMsg again for battle_id, theme and stage.
    /// </summary>
    private void enterRoom()
    {
        // 입장가능하다.
        string message = lastInviteMsg.message;
        
        Dictionary<string, string> invitedInfo = new Dictionary<string, string>();
        invitedInfo = JsonMapper.ToObject<Dictionary<string, string>>(message);

        boss_battle_id = invitedInfo["battle_id"];
        
        List<ThemeInfo> themeList = MainDataManager.GetQuestManager().G();
        // Themes are matched by text: THEME.ToString() must equal the payload's theme string
        // exactly, so 5 matches "5" but not "05".
        foreach(ThemeInfo boss in themeList) {
            if(boss.THEME.ToString().Equals(invitedInfo["theme"])) {
                bossTheme = boss;
                break;
            }
        }
        
        // If the loop found no match, bossTheme still holds its previous value, which is null
        // before any successful entry.
        bossStage = MainDataManager.GetQuestManager().B(bossTheme.THEME, Convert.ToInt32(invitedInfo["stage"]));
        enterBossNow();
    }

    /// <summary>
    /// Switches the menu to the boss layer, saves THEME in preferences and sends showBossInfo; the
    /// invite popup is deferred by 0.3 through TimeoutHelper instead of being opened in the same
    /// call.
    /// </summary>
    private void enterBossNow()
    {
        MenuController menu = GameObject.Find("00_Common").GetComponent<MenuController>();
        menu.setBossLayer();
        GameCore.PlayerPrefsUtil.SetInt("THEME", bossTheme.THEME, false);
        MainDataManager.GetQuestManager().B(bossTheme);
        RR.B("Camera/02_10_Boss").SendMessage("showBossInfo");
        TimeoutHelper.ExecWithTimeout(this, new Action(openInvitePopup), 0.3f);
    }

    private void openInvitePopup()
    {
        // The battle id is handed to GetLeagueManager().C before the popup receives bossStage.
        MainDataManager.GetLeagueManager().C(boss_battle_id);
        RR.B("Camera/02_10_Boss/02_BossDungeonInfo").SendMessage("setInvitedPopup", bossStage);
    }

    /// <summary>
    /// Hands the buffer over and starts a new list instead of calling Clear, so the list passed to
    /// setMessages is left intact; while another tab is showing, messages stay buffered.
    /// </summary>
    private void sendMsgs()
    {
        if(worldmapChattingController != null)
        {
            if(worldmapChattingController.ch_type == "CHANNEL")
            {
                worldmapChattingController.setMessages(msgList);
                msgList = new List<PushMessage>();
            }
        }
    }

    private void sendGuildMsgs()
    {
        if(worldmapChattingController != null) {
            if(worldmapChattingController.ch_type == "GUILD") {
                worldmapChattingController.setMessages(guildMsgList);
                guildMsgList = new List<PushMessage>();
            }
        }
    }

    private void sendPartyMsgs()
    {
        if(worldmapChattingController != null) {
            if(worldmapChattingController.ch_type == "PARTY") {
                worldmapChattingController.setMessages(partyMsgList);
                partyMsgList = new List<PushMessage>();
            }
        }
    }

    void DisplayMsg(PushMessage msg)
    {
    }

    void HeroCompound(PushMessage msg)
    {
    }

    /// <summary>
    /// Sends the message unchanged; with no socket client only an alert is shown and nothing is
    /// queued.
    /// </summary>
    public void SendChattingMessage(global::PushMessage msg)
    {
        MyAsyncTCPClient client = MyAsyncTCPClient.instance();

        if(client == null) {
            GameObject.Find("00_Common").GetComponent<MainViewController>().alert(MR.B("socket 없다."));
            return;
        }

        client.sendMessageCommon<global::PushMessage>(msg);

        
    }

    /// <summary>
    /// Only units of RANK 5 or higher are announced. The channel is LOCATION, two underscores, then
    /// the channel name, e.g. LOCATION 3 with name ch1 gives 3__ch1. The text carries just the user
    /// name and a marker, while hero_idx and user_seq go in separate fields.
    /// </summary>
    public void SendCompoundHeroMessage(int hero_idx)
    {
        UnitInfo unit = MainDataManager.GetStageManager().ggz(hero_idx);
        
        if (unit.RANK < 5)
            return;

        UserLoginInfo user = MainDataManager.GetEquipCharManager().gmq();
        PushMessage msg = new PushMessage();
        string location = GameCore.PlayerPrefsUtil.GetString("CHANNEL_NM", user.CHANNEL_NAME, false, false);
        msg.channel = MainDataManager.GetEquipCharManager().gmq().LOCATION + "__" + location;
        msg.message = string.Empty + user.USER_NAME + "▶ ";
        msg.type = "HERO_COMPOUND";
        msg.hero_idx = hero_idx.ToString();
        msg.user_seq = user.USER_SEQ.ToString();
        MyAsyncTCPClient.instance().sendMessageCommon<PushMessage>(msg);

        // When gfd returns a non-empty channel, the same object is sent again with only its
        // channel changed.
        string country_msg_ch = MainDataManager.instance.gfd();

        if (!string.IsNullOrEmpty(country_msg_ch))
        {
            msg.channel = country_msg_ch;
            MyAsyncTCPClient.instance().sendMessageCommon<PushMessage>(msg);
        }
    } 

    /// <summary>
    /// The rank check is skipped for RARE 3, then RARE below 2 is rejected. Traced: RARE 3 with
    /// rank 1 is sent, RARE 2 needs rank 5 or more, and RARE 1 is never sent whatever the rank.
    /// Unlike the other announcements it goes only to the location channel.
    /// </summary>
    public void SendSummonHeroMessage(int hero_idx, int rank)
    {
        UnitInfo unit = MainDataManager.GetStageManager().ggz(hero_idx);

        if (unit.HERO.RARE == 3)
        {                            
        }
        else if (rank < 5)
            return;

        if (unit.HERO.RARE < 2)
            return;

        UserLoginInfo user = MainDataManager.GetEquipCharManager().gmq();
        PushMessage msg = new PushMessage();
        string location = GameCore.PlayerPrefsUtil.GetString("CHANNEL_NM", user.CHANNEL_NAME, false, false);
        msg.channel = MainDataManager.GetEquipCharManager().gmq().LOCATION + "__" + location;
        msg.message = string.Empty + user.USER_NAME + "▶ ";
        msg.type = "HERO_SUMMON";
        msg.hero_idx = hero_idx.ToString();
        msg.user_seq = user.USER_SEQ.ToString();
        msg.rank = rank.ToString();
        MyAsyncTCPClient.instance().sendMessageCommon<PushMessage>(msg);

    }

    /// <summary>
    /// Same sending pattern as SendCompoundHeroMessage, with item_idx, gated on item RANK 5 or
    /// more.
    /// </summary>
    public void SendSummonItemMessage(int item_idx)
    {
        Item item = MainDataManager.GetStageManager().ghb(item_idx);

        // 5성 이상 아이템
        if (item.RANK < 5)
            return;

        UserLoginInfo user = MainDataManager.GetEquipCharManager().gmq();
        PushMessage msg = new PushMessage();
        string location = GameCore.PlayerPrefsUtil.GetString("CHANNEL_NM", user.CHANNEL_NAME, false, false);
        msg.channel = MainDataManager.GetEquipCharManager().gmq().LOCATION + "__" + location;
        msg.message = string.Empty + user.USER_NAME + "▶ ";
        msg.type = "ITEM_SUMMON";
        msg.item_idx = item_idx.ToString();
        msg.user_seq = user.USER_SEQ.ToString();
        MyAsyncTCPClient.instance().sendMessageCommon<PushMessage>(msg);

        string country_msg_ch = MainDataManager.instance.gfd();

        if (!string.IsNullOrEmpty(country_msg_ch))
        {
            msg.channel = country_msg_ch;
            MyAsyncTCPClient.instance().sendMessageCommon<PushMessage>(msg);
        }
    } 

    /// <summary>
    /// Identical to SendSummonItemMessage except for the type HERO_ITEM_SUMMON.
    /// </summary>
    public void SendSummonHeroItemMessage(int item_idx)
    {
        Item item = MainDataManager.GetStageManager().ghb(item_idx);

        // 5성 이상 아이템
        if (item.RANK < 5)
            return;

        UserLoginInfo user = MainDataManager.GetEquipCharManager().gmq();
        PushMessage msg = new PushMessage();
        string location = GameCore.PlayerPrefsUtil.GetString("CHANNEL_NM", user.CHANNEL_NAME, false, false);
        msg.channel = MainDataManager.GetEquipCharManager().gmq().LOCATION + "__" + location;
        msg.message = string.Empty + user.USER_NAME + "▶ ";
        msg.type = "HERO_ITEM_SUMMON";
        msg.item_idx = item_idx.ToString();
        msg.user_seq = user.USER_SEQ.ToString();
        MyAsyncTCPClient.instance().sendMessageCommon<PushMessage>(msg);

        string country_msg_ch = MainDataManager.instance.gfd();

        if (!string.IsNullOrEmpty(country_msg_ch))
        {
            msg.channel = country_msg_ch;
            MyAsyncTCPClient.instance().sendMessageCommon<PushMessage>(msg);
        }
    } 

    /// <summary>
    /// Gated on GRADE 3 or more of the object ghg returns; the accessory index travels in the
    /// item_idx field.
    /// </summary>
    public void SendSummonAccessoryMessage(int accessory_idx)
    {
        BMB magicBook = MainDataManager.GetStageManager().ghg(accessory_idx);

        if (magicBook.GRADE < 3)
            return;

        UserLoginInfo user = MainDataManager.GetEquipCharManager().gmq();
        PushMessage msg = new PushMessage();
        string location = GameCore.PlayerPrefsUtil.GetString("CHANNEL_NM", user.CHANNEL_NAME, false, false);
        msg.channel = MainDataManager.GetEquipCharManager().gmq().LOCATION + "__" + location;
        msg.message = string.Empty + user.USER_NAME + "▶ ";
        msg.type = "ACCESSORY_SUMMON";
        msg.item_idx = accessory_idx.ToString();
        msg.user_seq = user.USER_SEQ.ToString();
        MyAsyncTCPClient.instance().sendMessageCommon<PushMessage>(msg);

        string country_msg_ch = MainDataManager.instance.gfd();

        if (!string.IsNullOrEmpty(country_msg_ch))
        {
            msg.channel = country_msg_ch;
            MyAsyncTCPClient.instance().sendMessageCommon<PushMessage>(msg);
        }
    }

    /// <summary>
    /// Same sending pattern with type BOSS_ITEM and a lower rank bar than the summon announcements.
    /// </summary>
    public void SendBossItemMessage(int item_idx)
    {
        Item item = MainDataManager.GetStageManager().ghb(item_idx);

        // 4성 이상 아이템
        if (item.RANK < 4)
            return;

        UserLoginInfo user = MainDataManager.GetEquipCharManager().gmq();
        PushMessage msg = new PushMessage();
        string location = GameCore.PlayerPrefsUtil.GetString("CHANNEL_NM", user.CHANNEL_NAME, false, false);
        msg.channel = MainDataManager.GetEquipCharManager().gmq().LOCATION + "__" + location;
        msg.message = string.Empty + user.USER_NAME + "▶ ";
        msg.type = "BOSS_ITEM";
        msg.item_idx = item_idx.ToString();
        msg.user_seq = user.USER_SEQ.ToString();
        MyAsyncTCPClient.instance().sendMessageCommon<PushMessage>(msg);

        string country_msg_ch = MainDataManager.instance.gfd();

        if (!string.IsNullOrEmpty(country_msg_ch))
        {
            msg.channel = country_msg_ch;
            MyAsyncTCPClient.instance().sendMessageCommon<PushMessage>(msg);
        }
    } 
}
