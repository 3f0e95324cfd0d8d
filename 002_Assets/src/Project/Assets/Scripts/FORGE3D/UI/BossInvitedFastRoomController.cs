/*
 * Runs the joining side of a boss party room: it finds an existing room by the battle id stored in
 * MainDataManager, shows its members and follows it into battle. setStageInfo sends ROOM_FIND. A
 * ROOM_RESPONSE reply triggers a ROOM_INFO request, and each ROOM_INFO reply refills the three
 * seats and stores the battle id again. Room-ended, missing-room and full-room messages show an
 * alert whose action closes the popup, and ROOM_START starts the battle. A five-second timer armed
 * in OnEnable offers to leave if no response arrived.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using LitJson2;
using GameCore;

public class BossInvitedFastRoomController : MonoBehaviour
{

    public PartyUserController[] partyUsers;
    

    public BossDungeonStartController bossDungeonStartController;

    
    bool room_info_received = false;
    bool received_check = false;
    float t = 0;
    
    A.StageInfo stageInfo;

    /// <summary>
    /// Stays empty until the first ROOM_INFO; exitRoom sends whatever it holds.
    /// </summary>
    string battle_id = string.Empty;

    /// <summary>
    /// JSON shape of a ROOM_INFO message, filled by JsonMapper by field name.
    /// </summary>
    public class RoomInfo
    {
        public string battle_id;

        public List<string> users;

        public string stage;
    }
    
    void OnEnable()
    {
        A.BR.instance().E += new A.BR.roomMessageEventHandler(roomMessageListener);
        A.BR.instance().DataReceived += new A.BR.privateMessageEventHandler(privateMessageListner);

        room_info_received = false;

        received_check = true;
        t = 0;
    }

    void OnDisable()
    {
        A.BR.instance().E -= new A.BR.roomMessageEventHandler(roomMessageListener);
        A.BR.instance().DataReceived -= new A.BR.privateMessageEventHandler(privateMessageListner);
    }

    /// <summary>
    /// One check, 5 seconds after OnEnable: if ROOM_RESPONSE has not come, an alert offers
    /// BTN_exitRoom while the popup is shown.
    /// </summary>
    void Update()
    {
        if (received_check)
        {
            t = t + Time.deltaTime;
            if (t > 5)
            {
                received_check = false;
                if(!room_info_received)
                {
                    if(gameObject.activeSelf)
                    {
                        GameObject.Find("00_Common").GetComponent<MainViewController>().alert(Localizer.Translate("방 정보를 받지 못했습니다."), BTN_exitRoom, 0);
                    }
                }
            }
        }
    }
    
    public void setStageInfo(A.StageInfo stageInfo)
    {
        this.stageInfo = stageInfo;
        
        partyUsers[0].setUser(null);
        partyUsers[1].setUser(null);
        partyUsers[2].setUser(null);

        sendRoomRequest();
    }

    private void roomMessageListener(A.BR.QQ msg)
    {
        Debug.Log("Room Message : " + msg.stage);
        Debug.Log(msg);
    }

    private void privateMessageListner(A.BR.PQ msg)
    {
        Debug.Log("Private Message : " + msg.type);
        Debug.Log(msg);

        // Messages are ignored while the popup is hidden.
        if (!gameObject.activeSelf) return;

        if (msg.type == "ROOM_RESPONSE" || msg.type == "ROOM_RESPONSE_OWNER")
        {
            sendRoomInfo(msg);
        }
        else if(msg.type == "ROOM_INFO")
        {
            setRoomInfo(msg);
        }
        else if(msg.type == "ROOM_EXIT")
        {
            GameObject.Find("00_Common").GetComponent<MainViewController>().alert(Localizer.Translate("파티가 종료되었습니다."), closePop, 0);
        }
        else if (msg.type == "NO_ROOM_INFO")
        {
            GameObject.Find("00_Common").GetComponent<MainViewController>().alert(Localizer.Translate("파티가 종료되었습니다."), closePop, 0);
        }
        else if (msg.type == "FULL_ROOM_INFO")
        {
            GameObject.Find("00_Common").GetComponent<MainViewController>().alert(Localizer.Translate("파티 인원이 모두 확보된 방입니다."), closePop, 0);
        }
        else if (msg.type == "ROOM_START")
        {
            _StartBattle();
        }



    }



    /// <summary>
    /// Also clears the persisted battle id, so every path that closes the popup forgets the room.
    /// </summary>
    private void closePop()
    {
        MainDataManager.instance.addPersistenceBossBattle_Battle_id(string.Empty);

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Sends ROOM_EXIT for this player only, closes the popup, then has MenuController go back.
    /// </summary>
    public void BTN_exitRoom()
    {
        exitRoom();
        closePop();

        MenuController menuController = GameObject.Find("00_Common").GetComponent<MenuController>();
        bool b = menuController.setBack();
    }


    public void exitRoom()
    {
        A.UserLoginInfo user = MainDataManager.GetEquipCharManager().gmq();

        A.BR.QQ room = new A.BR.QQ();
        room.battle_id = battle_id;
        room.type = "ROOM_EXIT";
        room.stage = stageInfo.STAGE.ToString(); ;
        room.user_seq = user.USER_SEQ.ToString();

        A.BR.instance().SendMessage(room);
    }

    /// <summary>
    /// Runs cb immediately after closing rather than waiting for ROOM_EXIT; cb must not be null.
    /// </summary>
    public void exitRoom(Action cb)
    {
        Debug.Log("EXIT FAST ROOM ");
        exitRoom();
        closePop();
        cb();
    }

    /// <summary>
    /// Looks the room up by the stored battle id instead of creating one.
    /// </summary>
    private void sendRoomRequest()
    {
        Debug.Log("SEND ROOM REQUEST !");

        A.UserLoginInfo user = MainDataManager.GetEquipCharManager().gmq();

        A.BR.QQ room = new A.BR.QQ();
        room.type = "ROOM_FIND";
        room.battle_id = MainDataManager.instance.getPersistenceBossBattle_Battle_id();
        room.stage = stageInfo.STAGE.ToString(); ;
        room.user_seq = user.USER_SEQ.ToString();

        A.BR.instance().SendMessage(room);
    }

    /// <summary>
    /// The battle id in msg.message is only forwarded here; battle_id itself is set from the
    /// ROOM_INFO reply.
    /// </summary>
    private void sendRoomInfo(A.BR.PQ msg)
    {
        room_info_received = true;

        Debug.Log("SEND ROOM INFO");

        A.UserLoginInfo user = MainDataManager.GetEquipCharManager().gmq();

        A.BR.QQ room = new A.BR.QQ();
        room.type = "ROOM_INFO";
        room.stage = stageInfo.STAGE.ToString(); ;
        room.battle_id = msg.message;
        room.user_seq = user.USER_SEQ.ToString();

        A.BR.instance().SendMessage(room);
    }

    /// <summary>
    /// Refills the seats in list order, so the list must have at most three entries, then stores
    /// the battle id through MainDataManager.
    /// </summary>
    private void setRoomInfo(A.BR.PQ msg)
    {
        Debug.Log("roomInfo : " + msg.message);

        RoomInfo roomInfo = JsonMapper.ToObject<RoomInfo>(msg.message);

        battle_id = roomInfo.battle_id;

        int index = 0;

        partyUsers[0].setUser(null);
        partyUsers[1].setUser(null);
        partyUsers[2].setUser(null);

        foreach (string user in roomInfo.users)
        {
            partyUsers[index].setUser(user);
            index++;
        }

        MainDataManager.instance.addPersistenceBossBattle_Battle_id(battle_id);
        
    }
    /// <summary>
    /// Records battle_id through addPersistenceBossBattle_AdminLock, then hands over to
    /// bossDungeonStartController.
    /// </summary>
    public void _StartBattle()
    {
        MainDataManager.instance.addPersistenceBossBattle_AdminLock(battle_id);

        bossDungeonStartController.StartBattle();
    }

}
