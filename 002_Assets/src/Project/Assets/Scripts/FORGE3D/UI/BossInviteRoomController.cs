/*
 * Runs the host side of a three-seat boss party room, along with the friend list used to invite
 * players into it. setStageInfo opens the room with NEW_ROOM_REQUEST. Server replies arrive in
 * privateMessageListner, which keeps the battle id, requests and applies the member list, and
 * starts the battle on ROOM_START. A five-second timer armed in OnEnable offers to leave if no
 * room response came. Meanwhile the friend list is fetched with online status, sorted and shown
 * thirty at a time, and dragging past either end of the list loads another page; a search replaces
 * it with unpaged results.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using LitJson2;
using Util;
using GameCore;

public class BossInviteRoomController : MonoBehaviour
{
    public UIGrid friendListGrid;
    public GameObject friendSlot;

    /// <summary>
    /// Must hold at least three slots, because setStageInfo and setRoomInfo address indices 0 to 2
    /// directly.
    /// </summary>
    public PartyUserController[] partyUsers;
    public BossDungeonStartController bossDungeonStartController;
    public UIInput userSearchInput;
    public UILabel defaultLabel;

    /// <summary>
    /// received_check and t form the room-response timeout: OnEnable arms it, and Update adds
    /// elapsed seconds to t until it passes 5.
    /// </summary>
    bool received_check = false;
    float t = 0;

    UIDraggablePanel dragPanel;
    UIPanel panel;
    /// <summary>
    /// Page size: showList cuts friendList into slices of this many friends.
    /// </summary>
    int friendListRange = 30;
    /// <summary>
    /// page is the 1-based page on screen. pageAdd is the pending move (-1, 0 or +1), set by
    /// getList and cleared by checkPosition; while it is non-zero, further drags are ignored.
    /// </summary>
    int page = 1;
    int pageAdd = 0;
    /// <summary>
    /// True when the last showList produced no slots, which keeps page from moving past the end.
    /// </summary>
    bool isEmptyList = true;
    /// <summary>
    /// False while search results are shown, which turns off drag paging in getList.
    /// </summary>
    private bool isFriendView = true;

    
    A.StageInfo stageInfo;
    /// <summary>
    /// Set by exitRoom(Action) and run when ROOM_EXIT comes back; OnEnable drops any callback left
    /// from an earlier opening.
    /// </summary>
    Action cb;

    /// <summary>
    /// Set once ROOM_RESPONSE arrives; StartBattle and the Update timeout both check it.
    /// </summary>
    bool room_info_received = false;
    /// <summary>
    /// First taken from the ROOM_RESPONSE text, then from each ROOM_INFO. It is sent with every
    /// later room message and with invites.
    /// </summary>
    string battle_id;
    /// <summary>
    /// Occupied seats from the last ROOM_INFO; inviteUser refuses new invites at 3.
    /// </summary>
    int party_member_cnt = 0;

    /// <summary>
    /// Full sorted friend list from the last refresh; showList pages through it.
    /// </summary>
    private List<A.ANB> friendList;
    /// <summary>
    /// Row of the next slot to place, reset to 0 by clearFriends.
    /// </summary>
    private int frIndex;
    private float cellHeight;
    /// <summary>
    /// Maps a friend's user sequence, as a string, to its slot. makeFriendSlot fills it, and
    /// OnEnable recreates it; invite replies find their slot through msg.from.
    /// </summary>
    private Dictionary<string, FriendSlotController> frDic;

    /// <summary>
    /// Shape of the JSON carried by a ROOM_INFO message; JsonMapper fills these public fields by
    /// name.
    /// </summary>
    [GameData]
    public class RoomInfo
    {
        public string battle_id;

        /// <summary>
        /// Seat occupants in order; setRoomInfo does not count null, empty or "0" entries as
        /// members.
        /// </summary>
        public List<string> users;

        public string stage;
    }

    void Start()
    {      
    }

    /// <summary>
    /// Runs each time the popup is shown: it attaches the listeners, restarts the response timeout
    /// and rebuilds the friend list.
    /// </summary>
    void OnEnable()
    {
        cb = null;

        // Removed again in OnDisable, so messages are handled only while the popup is active.
        // Removal with a new delegate works because delegates compare by target and method.
        A.BR.instance().E += new A.BR.roomMessageEventHandler(roomMessageListener);
        A.BR.instance().DataReceived += new A.BR.privateMessageEventHandler(privateMessageListner);

        room_info_received = false;

        received_check = true;
        t = 0;
        
        // The draggable panel on the grid's parent is looked up once, and its drag-end hook drives
        // paging.
        if(dragPanel == null)
        {
            dragPanel = friendListGrid.gameObject.transform.parent.GetComponent<UIDraggablePanel>();
            dragPanel.onDragFinished = OnDragFinished;
        }
        
        resetPosition();

        frDic = new Dictionary<string, FriendSlotController>();
        
        setFriendList();
    }

    /// <summary>
    /// Turns overscroll into a page change. CalculateConstrainOffset gives how far the content lies
    /// outside its bounds. More than half a cell one way loads the previous page (only from page 2
    /// on); more than half a cell the other way loads the next. With cellHeight 100, an offset.y of
    /// 60 goes back, -60 goes forward and 30 does nothing.
    /// </summary>
    void OnDragFinished()
    {
        // Skipped while a page load is still pending.
        if (pageAdd == 0)
        {
            var offset = dragPanel.panel.CalculateConstrainOffset(dragPanel.bounds.min, dragPanel.bounds.max);
            if (offset.y > friendListGrid.GetComponent<UIGrid>().cellHeight / 2 )
            {
                if (page > 1)
                {
                    getList(-1);
                }
            }
            else if(offset.y < (friendListGrid.GetComponent<UIGrid>().cellHeight / 2 * -1))
            {
                getList(1);
            }
        }
    }

    /// <summary>
    /// Records the direction, shows the loading indicator and reloads the list after one second.
    /// checkPosition later runs and clears the loading callback stored here.
    /// </summary>
    void getList(int pageDirection)
    {
        if (isFriendView == false) return;
        pageAdd = pageDirection;
        Loading.callBack = MainViewController.SetLoading();
        
        GameExtensions.InvokeDelayed(this, setFriendList, 1f);
    }

    

    void OnDisable()
    {
        A.BR.instance().E -= new A.BR.roomMessageEventHandler(roomMessageListener);
        A.BR.instance().DataReceived -= new A.BR.privateMessageEventHandler(privateMessageListner);
    }

    /// <summary>
    /// A single check per opening, because received_check is cleared first. If more than 5 seconds
    /// pass without ROOM_RESPONSE while the popup is shown, an alert offers BTN_exitRoom as its
    /// action.
    /// </summary>
    void Update()
    {
        if (received_check)
        {
            t = t + Time.deltaTime;
            if (t > 5)
            {
                received_check = false;
                if (!room_info_received)
                {
                    if (gameObject.activeSelf)
                    {
                        GameObject.Find("00_Common").GetComponent<MainViewController>().alert(Localizer.Translate("방 정보를 받지 못했습니다."), BTN_exitRoom, 0);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stores the stage, which every outgoing room message and some alerts read, empties the three
    /// seats and asks the server for a new room.
    /// </summary>
    public void setStageInfo(A.StageInfo stageInfo)
    {
        this.stageInfo = stageInfo;

        partyUsers[0].setUser(null);
        partyUsers[1].setUser(null);
        partyUsers[2].setUser(null);

        sendMakeRoomRequest();
    }

    private void roomMessageListener(A.BR.QQ msg)
    {
        Debug.Log("Room Message : " + msg.stage);
        Debug.Log(msg);
    }

    /// <summary>
    /// Room-state types run through the else-if chain. The invite-feedback types that follow are
    /// separate checks, where msg.message is the other user's name for the alert text and msg.from
    /// selects that friend's slot in frDic.
    /// </summary>
    private void privateMessageListner(A.BR.PQ msg)
    {
        Debug.Log("Private Message : " + msg.type);
        Debug.Log(msg);

        if (!gameObject.activeSelf) return;
        
        if(msg.type == "BOSS_DISABLED")
        {
            GameObject.Find("00_Common").GetComponent<MainViewController>().alert(Localizer.Translate("점검 시간 동안 보스전 입장이 제한됩니다.\n불편을 드려 죄송합니다"));
            BTN_exitRoom();
             
        }else if (msg.type == "ROOM_RESPONSE" || msg.type == "ROOM_RESPONSE_OWNER")
        {
            sendRoomInfo(msg);
        }else if(msg.type == "ROOM_INFO")
        {
            setRoomInfo(msg);
        }else if(msg.type == "ROOM_EXIT")
        {
            // closePop deactivates the object, so OnDisable unhooks the listeners before cb runs.
            closePop();
            if (cb != null)
            {
                cb();
            }
        }
        else if(msg.type == "ROOM_START")
        {
            // Only the server's ROOM_START begins the battle; StartBattle merely requests it.
            _StartBattle();
        }


        if (msg.type == "RECEIVED_ROOM_INVITE")
        {
            MainViewController.ToastAlert(Localizer.Translate("_USER_NAME_님에게 초대 메시지를 전달했습니다.").Replace("_USER_NAME_", msg.message));
            frDic[msg.from].receivedInvite();
        }
        if (msg.type == "RECEIVED_ROOM_INVITE_IN_BATTLE")
        {
            GameObject.Find("00_Common").GetComponent<MainViewController>().alert(Localizer.Translate("_USER_NAME_님이 전투 중입니다.").Replace("_USER_NAME_", msg.message));
            frDic[msg.from].checkBattleStatus();
            frDic[msg.from].receivedInvite();
        }
        if (msg.type == "RECEIVED_ROOM_INVITE_REJECT")
        {
            GameObject.Find("00_Common").GetComponent<MainViewController>().alert(Localizer.Translate("_USER_NAME_님이 합류를 거절했습니다.").Replace("_USER_NAME_", msg.message));
            frDic[msg.from].checkBattleStatus();
        }
        if (msg.type == "RECEIVED_ROOM_INVITE_ENTER")
        {
            MainViewController.ToastAlert(Localizer.Translate("_USER_NAME_님이 입장 중입니다.").Replace("_USER_NAME_", msg.message));
        }
        if (msg.type == "RECEIVED_ROOM_INVITE_NOT_ENTER")
        {
            // The stage name comes from stageInfo, so setStageInfo must have run.
            GameObject.Find("00_Common").GetComponent<MainViewController>().alert(Localizer.Translate("_USER_NAME_님은 _STAGE_NAME_에 입장 할수 없습니다.").Replace("_USER_NAME_", msg.message).Replace("_STAGE_NAME_", stageInfo.STAGE_NAME));
            frDic[msg.from].disableInvite();
        }
    }



    public void closePop()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Clears the persisted battle id, closes the room on the server with ROOM_EXIT_ALL and hides
    /// the popup. Also used as the timeout alert's action.
    /// </summary>
    public void BTN_exitRoom()
    {
        MainDataManager.instance.addPersistenceBossBattle_Battle_id(string.Empty);
        exitRoom();
        closePop();
    }


    /// <summary>
    /// Sends ROOM_EXIT_ALL for the current battle_id and stage but closes nothing itself; the popup
    /// closes when ROOM_EXIT comes back.
    /// </summary>
    public void exitRoom()
    {
        A.UserLoginInfo user = MainDataManager.GetEquipCharManager().gmq();

        A.BR.QQ room = new A.BR.QQ();
        room.battle_id = battle_id;
        room.type = "ROOM_EXIT_ALL";
        room.stage = stageInfo.STAGE.ToString(); ;
        room.user_seq = user.USER_SEQ.ToString();

        A.BR.instance().SendMessage(room);

    }

    public void exitRoom(Action cb)
    {
        this.cb = cb;
        exitRoom();
    }

    /// <summary>
    /// Same message layout as exitRoom, with type ROOM_CHANGE_OPEN; setOpenRoom calls it.
    /// </summary>
    public void sendChangeToOpenRoom()
    {
        A.UserLoginInfo user = MainDataManager.GetEquipCharManager().gmq();

        A.BR.QQ room = new A.BR.QQ();
        room.battle_id = battle_id;
        room.type = "ROOM_CHANGE_OPEN";
        room.stage = stageInfo.STAGE.ToString(); ;
        room.user_seq = user.USER_SEQ.ToString();

        A.BR.instance().SendMessage(room);
    }

    /// <summary>
    /// Same layout with type ROOM_CHANGE_PRIVATE; setLockRoom calls it.
    /// </summary>
    public void sendChangeToPrivateRoom()
    {
        A.UserLoginInfo user = MainDataManager.GetEquipCharManager().gmq();

        A.BR.QQ room = new A.BR.QQ();
        room.battle_id = battle_id;
        room.type = "ROOM_CHANGE_PRIVATE";
        room.stage = stageInfo.STAGE.ToString(); ;
        room.user_seq = user.USER_SEQ.ToString();

        A.BR.instance().SendMessage(room);
    }

    /// <summary>
    /// Carries no battle_id yet; the server answers with ROOM_RESPONSE or ROOM_RESPONSE_OWNER,
    /// whose text is the new id.
    /// </summary>
    private void sendMakeRoomRequest()
    {
        A.UserLoginInfo user = MainDataManager.GetEquipCharManager().gmq();

        A.BR.QQ room = new A.BR.QQ();
        room.type = "NEW_ROOM_REQUEST";
        room.stage = stageInfo.STAGE.ToString(); ;
        room.user_seq = user.USER_SEQ.ToString();

        A.BR.instance().SendMessage(room);
    }

    /// <summary>
    /// Handles ROOM_RESPONSE: keeps the battle id from the message text and sends it back in a
    /// ROOM_INFO request. Setting room_info_received here satisfies the timeout and enables
    /// StartBattle.
    /// </summary>
    private void sendRoomInfo(A.BR.PQ msg)
    {
        room_info_received = true;

        A.UserLoginInfo user = MainDataManager.GetEquipCharManager().gmq();

        A.BR.QQ room = new A.BR.QQ();
        room.type = "ROOM_INFO";
        room.stage = stageInfo.STAGE.ToString(); ;
        room.battle_id = msg.message;
        battle_id = msg.message;
        room.user_seq = user.USER_SEQ.ToString();

        A.BR.instance().SendMessage(room);
    }

    /// <summary>
    /// Applies a ROOM_INFO reply. It remembers the previous occupants, refills the seats in list
    /// order, counts members and marks listed friends' slots as entered, then calls
    /// checkBattleStatus on friends who have left. Example: seats were [11, 22, null] and the list
    /// is [11, 33, "0"]. party_member_cnt becomes 2, slots 11 and 33 are marked entered (if shown),
    /// and slot 22 is reset.
    /// </summary>
    private void setRoomInfo(A.BR.PQ msg)
    {
        Debug.Log("roomInfo : " + msg.message);

        party_member_cnt = 0;
        RoomInfo roomInfo = JsonMapper.ToObject<RoomInfo>(msg.message);

        battle_id = roomInfo.battle_id;

        // Seat index; the user list must have at most three entries.
        int index = 0;

        // Previous occupants, used as a set.
        Dictionary<string, bool> existFriends = new Dictionary<string, bool>();

        string party_user1 = partyUsers[0].getUser();
        string party_user2 = partyUsers[1].getUser();
        string party_user3 = partyUsers[2].getUser();

        if(party_user1 != null)
        {
            existFriends[party_user1] = true;
        }
        if (party_user2 != null)
        {
            existFriends[party_user2] = true;
        }
        if (party_user3 != null)
        {
            existFriends[party_user3] = true;
        }

        partyUsers[0].setUser(null);
        partyUsers[1].setUser(null);
        partyUsers[2].setUser(null);

        foreach (string user in roomInfo.users) {
            partyUsers[index].setUser(user);
            index++;
            //동료 존재 시
            if (!string.IsNullOrEmpty(user))
            {
                if(user != "0")
                {
                    party_member_cnt++;
                }
                   
            }
            if(frDic != null)
            {
                if (frDic.ContainsKey(user.ToString()))
                {
                    frDic[user.ToString()].setEnterStatus();
                }
            }
            // Anyone still seated is removed, leaving only those who left.
            if(existFriends.ContainsKey(user.ToString()))
            {
                bool ch = existFriends.Remove(user.ToString());
            }
        }

        foreach (var pair in existFriends)
        {
            if (frDic.ContainsKey(pair.Key))
            {
                frDic[pair.Key].checkBattleStatus();
            }

        }

        // Stored through MainDataManager; BTN_exitRoom clears it again.
        MainDataManager.instance.addPersistenceBossBattle_Battle_id(battle_id);
    }

    /// <summary>
    /// Requests ROOM_START only after a room response; before that it shows an alert instead.
    /// </summary>
    public void StartBattle()
    {
        if (room_info_received)
        {
            A.UserLoginInfo user = MainDataManager.GetEquipCharManager().gmq();

            A.BR.QQ room = new A.BR.QQ();
            room.type = "ROOM_START";
            room.stage = stageInfo.STAGE.ToString(); ;
            room.battle_id = battle_id;
            room.user_seq = user.USER_SEQ.ToString();

            A.BR.instance().SendMessage(room);
        }
        else
        {
            GameObject.Find("00_Common").GetComponent<MainViewController>().alert(Localizer.Translate("방 정보를 받고 있습니다."));
        }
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

    /// <summary>
    /// Switches to the search view, which disables drag paging, and asks SearchForFriend for
    /// matches. _setSearchList then shows all of them as one list.
    /// </summary>
    private void setSearchList(string text)
    {
        isFriendView = false;
        Debug.Log("SEARCH VIEW ");
        resetPosition();
        MainDataManager.instance.SearchForFriend(text, true, _setSearchList);
    }

    private void _setSearchList(List<A.ANB> searchList)
    {
        clearFriends();

        foreach (A.ANB friend in searchList)
        {
            makeFriendSlot(friend);
        }

        initPosition();

    }

    /// <summary>
    /// Switches back to the friend view and requests online status; the list is built in
    /// _setFriendList when the status arrives.
    /// </summary>
    public void setFriendList()
    {
        isFriendView = true;
        resetPosition();
        Debug.Log("FRIEND VIEW ");
        MainDataManager.instance.GetOnlineStatus(_setFriendList);
        

    }

    /// <summary>
    /// Merges online status into the cached friend list. Key "FR_&lt;seq&gt;" gives LOGIN as an
    /// integer, and "B_STATUS_&lt;seq&gt;" gives the battle status, read only when the FR_ key
    /// exists. A friend without an FR_ key gets LOGIN 0. For example, seq 7 with {"FR_7":"1"} gets
    /// LOGIN 1. The list is then sorted with B before a page is cut.
    /// </summary>
    private void _setFriendList(Dictionary<string, string> frOnlineDic)
    {
        friendList = MainDataManager.instance.getFriendList();

        foreach (A.ANB friend in friendList)
        {
            if (frOnlineDic.ContainsKey("FR_" + friend.FR_USER_SEQ))
            {
                friend.LOGIN = Convert.ToInt32(frOnlineDic["FR_" + friend.FR_USER_SEQ]);

                if (frOnlineDic.ContainsKey("B_STATUS_" + friend.FR_USER_SEQ))
                {
                    friend.B_STATUS = frOnlineDic["B_STATUS_" + friend.FR_USER_SEQ];
                }
            }
            else
            {
                friend.LOGIN = 0;
            }
        }

        friendList.Sort((A.ANB first, A.ANB second) => {
            return first.B(second);
        });

        showList();

    }
    
    /// <summary>
    /// Empties the grid and restarts row numbering; frDic keeps its entries.
    /// </summary>
    private void clearFriends()
    {
        frIndex = 0;
        friendListGrid.Clear();
    }



    

    /// <summary>
    /// Shows page page + pageAdd, where curPage is its zero-based index. A slice is built only if
    /// friends exist beyond its start; otherwise the old slots stay and page does not move. Example
    /// with 45 friends, page 1 and pageAdd 1: curPage is 1, GetRange(30, 15) runs, and page becomes
    /// 2. Another +1 would need more than 60 friends, so nothing changes.
    /// </summary>
    private void showList()
    {
        int curPage = page + pageAdd - 1;

        Debug.Log("curPage : " + curPage);

        int count = friendList == null ? 0 : friendList.Count;
        if (count > 0 && count > curPage * friendListRange)
        {
            clearFriends();
            // The count is clipped to what remains past the start.
            List<A.ANB> list = friendList.GetRange(curPage * friendListRange, curPage * friendListRange + friendListRange > count ? count - curPage * friendListRange : friendListRange);
            isEmptyList = list.Count == 0;
            foreach (A.ANB friend in list)
            {
                makeFriendSlot(friend);
            }
        }else {
            isEmptyList = true;
        }

        if (!isEmptyList)
        {
            page += pageAdd;
        }
        
        // A plain refresh only realigns; a page move also ends the loading state.
        if (pageAdd == 0)
        {
            initPosition();
        }
        else
        {
            checkPosition();
        }
        
    }

    private void resetPosition()
    {
        dragPanel.ResetPosition();
    }

    /// <summary>
    /// Ends a page move. It scrolls back to the top only when new slots were shown, realigns the
    /// grid, closes the loading indicator opened by getList and clears pageAdd so dragging can page
    /// again.
    /// </summary>
    private void checkPosition()
    {
        if (!isEmptyList) dragPanel.ResetPosition();
        friendListGrid.Reposition();
        if (Loading.callBack != null)
        {
            Loading.callBack();
            Loading.callBack = null;
        }
        pageAdd = 0;
    }

    /// <summary>
    /// Finds the clip panel once and realigns the grid; the clip range and position are written
    /// back with their current values.
    /// </summary>
    private void initPosition()
    {
        if (panel == null) panel = friendListGrid.gameObject.transform.parent.GetComponent<UIPanel>();
        Vector4 tempClipRange = panel.clipRange;
        panel.clipRange = new Vector4(tempClipRange.x, panel.clipRange.y, tempClipRange.z, tempClipRange.w);
        panel.gameObject.transform.localPosition = new Vector3(panel.gameObject.transform.localPosition.x, panel.gameObject.transform.localPosition.y, panel.gameObject.transform.localPosition.z);

        friendListGrid.Reposition();
    }

    /// <summary>
    /// Creates one slot under the grid at row frIndex, with y = -cellHeight * frIndex (for
    /// cellHeight 100, the third slot sits at -200) and z -10. It wires the slot's invite action to
    /// inviteUser and registers the slot in frDic, replacing any earlier slot with the same
    /// sequence.
    /// </summary>
    private void makeFriendSlot(A.ANB friend)
    {
        if(cellHeight == 0)
        {
            cellHeight = friendListGrid.GetComponent<UIGrid>().cellHeight;
        }
        
        GameObject fr_slot = (GameObject)Instantiate(friendSlot);
        fr_slot.transform.parent = friendListGrid.transform;
        fr_slot.transform.localScale = new Vector3(1, 1, 1);
        fr_slot.transform.localPosition = new Vector3(0, (cellHeight * frIndex) * -1, -10);
        
        FriendSlotController fsc = fr_slot.GetComponent<FriendSlotController>();
        fsc.setFriendInfo(frIndex, friend);
        fsc.setCallBack(inviteUser);

        frIndex++;

        frDic[friend.FR_USER_SEQ.ToString()] = fsc;
    }


    
    


    
    /// <summary>
    /// Sends ROOM_INVITE straight to the chosen player, with a JSON body of battle_id, theme,
    /// stage, stage_name and sender, then marks that slot as invited. With three members already
    /// seated, it only shows a toast and resets the slot.
    /// </summary>
    private void inviteUser(long user_seq)
    {
        if (party_member_cnt == 3)
        {
            MainViewController.ToastAlert(Localizer.Translate("모든 파티원들이 입장했습니다. 더 이상 초대할 수 없습니다."));

            frDic[user_seq.ToString()].checkBattleStatus();
            return;
        }

        A.UserLoginInfo user = MainDataManager.GetEquipCharManager().gmq();

        A.BR.PQ inviteMsg = new A.BR.PQ();
        inviteMsg.from = user.USER_SEQ.ToString();
        inviteMsg.to = user_seq.ToString();
        inviteMsg.type = "ROOM_INVITE";
        inviteMsg.message = "";

        Dictionary<string, string> roomInviteInfo = new Dictionary<string, string>();

        roomInviteInfo["battle_id"] = battle_id;
        roomInviteInfo["theme"] = stageInfo.THEME + "";
        roomInviteInfo["stage"] = stageInfo.STAGE + "";
        roomInviteInfo["stage_name"] = stageInfo.STAGE_NAME;
        roomInviteInfo["sender"] = user.USER_NAME;

        string json = LitJson2.JsonMapper.ToJson(roomInviteInfo);

        inviteMsg.message = json;

        A.BR.instance().sendDataToPlayer(inviteMsg);
        Debug.Log("INVITE USER : [" + user_seq.ToString() + "]");

        if (frDic.ContainsKey(user_seq.ToString()))
        {
            Debug.Log("############ 있어!!!");
            frDic[user_seq.ToString()].sendInvite();
        }else
        {
            Debug.Log("############ 없어!!! " + frDic.Count);
            foreach (var pair in frDic)
            {
                Debug.Log("LIST [" + pair.Key + "] " + pair.Value.friendNameLabel.text);
            }
        }


    }

    public void setLockRoom()
    {
        sendChangeToPrivateRoom();
    }

    public void setOpenRoom()
    {
        sendChangeToOpenRoom();
    }

    /// <summary>
    /// Searches only for non-empty text; in both cases the input is emptied and its placeholder
    /// label is shown again.
    /// </summary>
    public void searchUser()
    {
        Debug.Log("userSearchInput.text : " + userSearchInput.text);
        if (!string.IsNullOrEmpty(userSearchInput.text))
        {
            setSearchList(userSearchInput.text);
        }

        userSearchInput.text = string.Empty;
        defaultLabel.gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides the placeholder and focuses the input for typing.
    /// </summary>
    public void clearInput()
    {
        defaultLabel.gameObject.SetActive(false);
        userSearchInput.selected = true;
        Debug.Log("SELECTED!");
    }
}
