/*
 * Lists the player's league friends in pages of 50 rows and passes the chosen one to the league
 * manager for an attack. loadLeagueUserList fetches the full list, setFriendList keeps it and
 * showList builds the current page. Dragging past the top or bottom sets pageAdd to -1 or +1, and
 * showList runs after a one-second loading delay. The page moves only when the new slice has rows,
 * and checkPosition returns pageAdd to 0. A ranking-change listener set in Start marks isReload,
 * and OnEnable reloads while it is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Util;

//리그 메인 - 주간리그 - 친구
public partial class LeagueFrRankingController : MonoBehaviour
{

    public GameObject slotGrid;
    public GameObject userSlot;
    public GameObject opponentInfo;

    private A.PW leagueDataMgr;
    private A.EU battleDataMgr;
    private A.MEB userDataMgr;

    /// <summary>
    /// One-based page number; page 1 covers list entries 0–49.
    /// </summary>
    private int page = 1;
    /// <summary>
    /// Pending page change; while it is nonzero, OnDragFinished starts no further paging.
    /// </summary>
    private int pageAdd;
    private int friendListRange = 50;
    private bool isEmptyList = true;
    private UIPanel panel;
    private UIDraggablePanel dragPanel;
    private float cellHeight;
    /// <summary>
    /// Starts true so the first OnEnable loads the list.
    /// </summary>
    private bool isReload = true;

    /// <summary>
    /// Snapshot taken at load time; updateUserResource reloads when the current HONOR differs from
    /// it.
    /// </summary>
    private A.UserInfo ur;

    private List<A.ANB> friendList;

    private float myPosition;

    private void Start()
    {
        // Registers setReload with the user manager for ranking changes on this object.
        MainDataManager.GetUserManager().B(A.PW.CW.C, gameObject, new A.PW.DW(setReload));//유저 랭킹 변경
        panel = slotGrid.transform.parent.gameObject.GetComponent<UIPanel>();
        dragPanel = slotGrid.transform.parent.gameObject.GetComponent<UIDraggablePanel>();
        dragPanel.onDragFinished = OnDragFinished;
    }

    private void OnDragFinished()
    {
        if (pageAdd == 0)
        {
            Vector3 clampOffset = dragPanel.panel.CalculateConstrainOffset((Vector2)dragPanel.bounds.min, (Vector2)dragPanel.bounds.max);

            // The threshold is half a cell: with cellHeight 80, dragging more than 40 units past
            // the top edge loads the previous page if page > 1.
            if (clampOffset.y > slotGrid.GetComponent<UIGrid>().cellHeight / 2f)
            {
                if (page > 1)
                {
                    pageAdd = -1;
                    getList();
                }
            }
            else if (clampOffset.y < slotGrid.GetComponent<UIGrid>().cellHeight / 2f * -1)
            {
                // A next page loads only if rows remain: with 120 friends on page 2, 120 > 100
                // loads page 3.
                if (friendList.Count > page * friendListRange)
                {
                    pageAdd = 1;
                    getList();
                }
            }
        }
    }

    void setReload()
    {
        isReload = true;
    }

    private void getList()
    {
        // The loading callback stored here is called and cleared by checkPosition.
        ConstValue.selectServerDataCallback = MainViewController.SetLoading();
        GameExtensions.InvokeDelayed(this, showList, 1f);
    }

    void OnEnable()
    {
        if (leagueDataMgr == null)
        {
            leagueDataMgr = MainDataManager.GetUserManager();
        }

        if (battleDataMgr == null)
        {
            battleDataMgr = MainDataManager.GetLeagueManager();
        }

        if (userDataMgr == null)
        {
            userDataMgr = MainDataManager.GetEquipCharManager();
        }

        if (isReload)
        {
            loadLeagueUserList();
        }
    }

    public void updateUserResource()
    {
        A.UserInfo ur = userDataMgr.gmp();
        if (ur.HONOR != this.ur.HONOR) //명예점수 바뀔 시 리스트 갱신 필요
        {
            loadLeagueUserList();
        }
    }

    //리그 멤버 로드
    public void loadLeagueUserList()
    {
        ur = userDataMgr.gmp();
        leagueDataMgr.B(new A.PW.EW(setFriendList));
    }

    private void setFriendList(List<A.ANB> leagueList)
    {
        friendList = leagueList;
        showList();
    }

    //리그 상대 세팅(개수)
    public void showList()
    {
        // Zero means not read yet, so the grid's cell height is cached on the first call.
        if (cellHeight == 0)
        {
            cellHeight = slotGrid.GetComponent<UIGrid>().cellHeight;
        }

        // Zero-based index of the page to build: page 2 with pageAdd -1 gives 0.
        int Index = page + pageAdd - 1;
        int friendCount = friendList == null ? 0 : friendList.Count;
        int idx = 0;
        if (friendCount > 0 && friendCount >= Index * friendListRange)
        {
            GameExtensions.DestroyChildren(slotGrid);//그리드초기화

            // Takes up to 50 entries from Index * 50. Example: with 120 friends, Index 2 gives
            // GetRange(100, 20); when friendCount equals Index * 50, the slice is empty and the
            // page does not move.
            List<A.ANB> data = friendList.GetRange((Index * friendListRange), (Index * friendListRange + friendListRange) > friendCount ? friendCount - (Index * friendListRange) : friendListRange);
            isEmptyList = data.Count == 0;
            myPosition = 0;
            A.UserLoginInfo ci = MainDataManager.GetEquipCharManager().gmq();
            foreach (A.ANB user in data)
            {
                GameObject uObj = (GameObject)Instantiate(userSlot);
                uObj.transform.parent = slotGrid.transform;
                uObj.transform.localPosition = new Vector3(0, 0 - cellHeight * idx, -1);
                uObj.transform.localScale = new Vector3(1, 1, 1);

                // Records the row offset of the player's own entry so the list can be aimed at it.
                if (user.USER_SEQ == ci.USER_SEQ)//user key 비교//동일할시 포지션 준비
                {
                    myPosition = cellHeight * idx;
                }
                idx++;
                LeagueUserController lCtl = uObj.GetComponent<LeagueUserController>();
                lCtl.setUserInfo(user, "Friend");//세팅
                uObj.gameObject.name = "Slot_League_User_" + fillZero(user.RANK);
                lCtl.setCheckBox(false);
            }
        }
        else
        {
            isEmptyList = true;
        }

        // An empty slice leaves page where it was, so paging past the end does not advance it.
        if (!isEmptyList) //빈 리스트가 아니면
        {
            page += pageAdd;
        }

        if (pageAdd == 0)
        {
            // Example: with cellHeight 80 and the player in row 5, 400 - 150 gives 250;
            // setMyPosition raises negative results to 0.
            myPosition -= 150;
            setMyPosition();
        }
        else
        {
            checkPosition();
        }
    }

    //포지션 상단 겹침 방지용
    private void checkPosition()
    {
        if (!isEmptyList)
        {
            // The panel is reset only after it has moved more than 10 units vertically.
            if (Mathf.Abs(panel.gameObject.transform.localPosition.y) > 10)
            {
                dragPanel.ResetPosition();
            }
        }

        slotGrid.GetComponent<UIGrid>().Reposition();
        if (ConstValue.selectServerDataCallback != null)
        {
            ConstValue.selectServerDataCallback();
            ConstValue.selectServerDataCallback = null;
        }
        pageAdd = 0;
    }

    public void setMyPosition()
    {
        if (myPosition < 0)
        {
            myPosition = 0;
        }
    }

    public string fillZero(int rank)
    {
        // Pads to 20 digits, so rank 42 becomes "00000000000000000042" and slot names compare as
        // text in rank order.
        string value = "00000000000000000000" + rank;
        return value.Substring(value.Length - 20);
    }

    //리그 선택
    public void setLeagueTarget()
    {
        A.ANB user = getSelectedUser();
        MainDataManager.instance.setBattleType(A.EU.BattleType.my_league);//리그 타입
        battleDataMgr.B(user.USER_SEQ);//상대 키
        battleDataMgr.B(user.IMG_URL);
        battleDataMgr.B(user); //유저정보 세팅
    }

    //선택된 유저 없으면 false
    public void checkTarget(Dictionary<string, bool> chk)
    {
        A.ANB user = getSelectedUser();
        if (user != null)
        {
            battleDataMgr.B(user); //유저정보 세팅
            checkCost(chk);//코스트 체크
        }
        else
        {
            chk["RESULT"] = false;
            MainViewController.ToastAlert(A.MR.B("공격할 대상을 선택하세요."));
        }
    }
    
    //공격비용 체크
    public void checkCost(Dictionary<string, bool> chk)
    {
        A.UserInfo ur = MainDataManager.GetEquipCharManager().gmp();
        // Both values come from the player's own user info, so an attack needs GOLD of at least
        // GOLD_COST.
        if (ur.GOLD < ur.GOLD_COST)
        {
            chk["RESULT"] = false;
            MainViewController.ToastAlert(A.MR.B("골드가 부족합니다."));
        }
        else
        {
            chk["RESULT"] = true;
        }
    }
}
