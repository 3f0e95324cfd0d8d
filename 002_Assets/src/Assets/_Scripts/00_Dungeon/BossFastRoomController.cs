/*
 * Runs a three-member party room for fast boss entry, using messages exchanged through BR.
 * popupFast opens this object and passes it the stage through setStageInfo, which clears the slots
 * and sends ROOM_REQUEST. A ROOM_RESPONSE or ROOM_RESPONSE_OWNER reply carries the battle id,
 * which is echoed back as ROOM_INFO. ROOM_INFO replies fill the party slots, and the owner sends
 * ROOM_START once three members are present. Receiving ROOM_START hands off to
 * BossDungeonStartController.StartBattle. A five-second check offers to leave if no room reply
 * arrives.
 */
using System;
using System.Collections.Generic;
using LitJson2;
using UnityEngine;
using A;
using GameCore;


public class BossFastRoomController : MonoBehaviour
{
    public PartyUserController[] partyUsers;
    public BossDungeonStartController bossDungeonStartController;

    string battle_id = string.Empty;
    bool isOwner;
    /// <summary>
    /// Resets ownership and the battle id and starts the reply timer. The handlers added here are
    /// removed in OnDisable, so re-enabling does not attach them twice.
    /// </summary>
    void OnEnable()
    {
        isOwner = false;
        battle_id = string.Empty;

        BR.instance().E += roomMessageListener;
        BR.instance().DataReceived += privateMessageListner;

        room_info_received = false;
        received_check = true;
        t = 0;
    }

    void OnDisable()
    {
        BR.instance().E -= roomMessageListener;
        BR.instance().DataReceived -= privateMessageListner;

        received_check = false;
    }

    bool room_info_received = false;
    bool received_check = false;
    float t = 0;
    /// <summary>
    /// t counts only while received_check is set, and the check fires once, after more than 5
    /// seconds. t is reset only in OnEnable.
    /// </summary>
    void Update()
    {
        //룸정보를 5초 이내로 받지 못한 경우 
        //룸 퇴장
        if (received_check)
        {
            t += Time.deltaTime;
            if (t > 5)
            {
                received_check = false;

                if (room_info_received == false)
                {
                    if (gameObject.activeSelf)
                    {
                        GameObject.Find("00_Common").GetComponent<MainViewController>().alert(
                            Localizer.Translate("방 정보를 받지 못했습니다."), BTN_exitRoom, 0f);
                    }
                }
            }
        }
    }

    StageInfo stageInfo;
    public void setStageInfo(StageInfo stageInfo)
    {
        this.stageInfo = stageInfo;

        partyUsers[0].setUser(null);
        partyUsers[1].setUser(null);
        partyUsers[2].setUser(null);

        sendRoomRequest();
    }

    private void roomMessageListener(BR.QQ msg)
    {

        GameLog.Print("Room Message : " + msg.stage);
        GameLog.Print(msg);
    }

    /// <summary>
    /// Messages are ignored while this object is inactive. After handling BOSS_DISABLED, the method
    /// still compares the message with the other types.
    /// </summary>
    void privateMessageListner(BR.PQ msg)
    {
        GameLog.Print("RECEIVE BOSS FAST ROOM MSG: " + msg.type);
        GameLog.Print(msg);


        if (this.gameObject.activeSelf == false)
        {
            return;
        }

        if (msg.type == "BOSS_DISABLED")
        {
            GameObject.Find("00_Common").GetComponent<MainViewController>().alert(
                Localizer.Translate("점검 시간 동안 보스전 입장이 제한됩니다.\n불편을 드려 죄송합니다"));
            this.BTN_exitRoom();
        }


        if (msg.type == "ROOM_RESPONSE")
        {
            sendRoomInfo(msg);
        }
        else if (msg.type == "ROOM_RESPONSE_OWNER")
        {
            // Ownership is set only by this reply type. It decides who sends ROOM_START in
            // setRoomInfo.
            sendRoomInfo(msg);
            isOwner = true;
        }
        else if (msg.type == "ROOM_INFO")
        {
            setRoomInfo(msg);
        }
        else if (msg.type == "ROOM_START")
        {
            _StartBattle();
        }
    }

    public void BTN_exitRoom()
    {
        exitRoom();
    }

    /// <summary>
    /// battle_id is still empty if no room reply has arrived yet. Clearing the stored room id and
    /// deactivating the object also detaches the handlers through OnDisable.
    /// </summary>
    public void exitRoom()
    {
        UserInfo userInfo = MainDataManager.instance.getUserInfo();

        BR.QQ privateMsg = new BR.QQ();
        privateMsg.battle_id = battle_id;
        privateMsg.type = "ROOM_EXIT";
        privateMsg.stage = stageInfo.STAGE.ToString();
        privateMsg.user_seq = userInfo.USER_SEQ.ToString();

        BR.instance().SendMessage(privateMsg);

        MainDataManager.instance.setBossRoomId(string.Empty);

        closePop();
    }

    public void exitRoom(Action cb)
    {
        exitRoom();
        cb();
    }

    public void closePop()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// ## ROOM_REQUEST
    /// 방참여
    /// ## ROOM_RESPONSE_OWNER
    /// 방을 만든 사람의 정보를 받아옴
    /// ## ROOM_RESPONSE
    /// 방에 참여한 사람의 정보를 받아옴
    /// ## ROOM_INFO
    /// 방에 참여 후 인원정보 전달(전송)
    /// ## ROOM_START
    /// 방 시작(전송)
    /// </summary>
    private void sendRoomRequest()
    {
        GameLog.Print("SEND ROOM REQUEST");

        UserInfo userInfo = MainDataManager.instance.getUserInfo();

        BR.QQ privateMsg = new BR.QQ();
        privateMsg.type = "ROOM_REQUEST";
        privateMsg.stage = stageInfo.STAGE.ToString();
        privateMsg.user_seq = userInfo.USER_SEQ.ToString();

        BR.instance().SendMessage(privateMsg);
    }

    /// <summary>
    /// The reply's message field is the battle id. Storing it marks the room as received for the
    /// timer, and the id is stored for ROOM_EXIT, ROOM_START and MainDataManager.
    /// </summary>
    private void sendRoomInfo(BR.PQ msg)
    {
        GameLog.Print("SEND ROOM INFO!");
        room_info_received = true;

        UserInfo userInfo = MainDataManager.instance.getUserInfo();

        BR.QQ privateMsg = new BR.QQ();
        privateMsg.type = "ROOM_INFO";
        privateMsg.stage = stageInfo.STAGE.ToString();
        privateMsg.battle_id = msg.message;
        this.battle_id = msg.message;
        privateMsg.user_seq = userInfo.USER_SEQ.ToString();

        BR.instance().SendMessage(privateMsg);

        MainDataManager.instance.setBossRoomId(battle_id);
    }

    /// <summary>
    /// Shape of the JSON carried in a ROOM_INFO message.
    /// </summary>
    public class RoomInfo
    {
        public string battle_id;
        public List<string> users;
        public string stage;
    }

    /// <summary>
    /// Clears all three slots and then fills them in the order of the users list. Only the owner
    /// starts the battle, and only when exactly three users are listed.
    /// </summary>
    private void setRoomInfo(BR.PQ msg)
    {
        GameLog.Print("roomInfo : " + msg.message);

        RoomInfo roomInfo = JsonMapper.ToObject<RoomInfo>(msg.message);

        int count = 0;

        partyUsers[0].setUser(null);
        partyUsers[1].setUser(null);
        partyUsers[2].setUser(null);

        foreach (string roomUser in roomInfo.users)
        {
            partyUsers[count].setUser(roomUser);
            count++;
        }

        if (isOwner && count == 3)
        {
            StartBattle();
        }
    }

    public void StartBattle()
    {
        UserInfo userInfo = MainDataManager.instance.getUserInfo();

        BR.QQ privateMsg = new BR.QQ();
        privateMsg.type = "ROOM_START";
        privateMsg.stage = stageInfo.STAGE.ToString();
        privateMsg.battle_id = this.battle_id;
        privateMsg.user_seq = userInfo.USER_SEQ.ToString();

        BR.instance().SendMessage(privateMsg);
    }

    /// <summary>
    /// Runs on ROOM_START. It stores the battle id as the boss battle room id before the start
    /// controller begins the battle.
    /// </summary>
    public void _StartBattle()
    {
        MainDataManager.instance.setBossBattleRoomId(this.battle_id);

        bossDungeonStartController.StartBattle();
    }
}
