/*
 * Runs the login-time checks for the main screen: an optional server-imposed wait, the battle and
 * help logs, the last-login update and the attendance popups. On the first world-map entry, Start
 * asks the server for a wait time; a positive value shows a lock notice with a per-second
 * countdown, and otherwise checkLog runs at once. checkLog requests both logs, and setLastLogin is
 * sent only after both callbacks have set is1 and is2. checkLog starts the attendance check only
 * when the user's tutorial pref equals -99, trying event attendance first and falling back to
 * normal attendance.
 */
using UnityEngine;
using System.Collections.Generic;

public class LogCheckController : MonoBehaviour {
	public GameObject attendCheckObject;
	public GameObject eventAttendCheckObject;
	public GameObject noticeLockObject;
	public UILabel lockCountDown;

	private bool	isLoginReady;
	/// <summary>
	/// Seconds left in the login wait; startLoginReady overwrites it with the server value and each
	/// countdown tick lowers it by one.
	/// </summary>
	private int		max_wait_login_ready_sec = 120;
	private Reward_User leagueHistory = null;
	private bool is1 = false;
	private bool is2 = false;
	/// <summary>
	/// True when the normal attendance check was started manually, which shows the list even when
	/// IS_FIRST is false or no reward remains.
	/// </summary>
	private bool is_manual_check_attend = true;
	/// <summary>
	/// Blocks repeated manual checks for one second after each request.
	/// </summary>
	private bool check_block = false;

	/**
	 * 로그 체크 처리 
	 **/
	void Start () {
		if (WorldmapDisplayController.first){
			checkLoginReady();
		}
		MainDataManager.instance.is_attend = true;
	}

	public bool getIsLoginReady() {
		return isLoginReady;
	}

	private void checkLoginReady() {
		MainDataManager.instance.getServerNextLoginReadyTime(cbLoginReady);
	}

	public void cbLoginReady(int expire_sec) {
		Debug.Log("expire_sec : " + expire_sec);
		if (expire_sec > 0) {
			startLoginReady(expire_sec);
		} else {
			checkLog();
		}
	}

	private void startLoginReady(int expire_sec) {
		max_wait_login_ready_sec = expire_sec;
		isLoginReady = true;
		noticeLockObject.SetActive(true);
		InvokeRepeating("countDownLogin", 1f, 1f);
	}

	private void stopLoginReady() {
		isLoginReady = false;
		noticeLockObject.SetActive(false);
		CancelInvoke("countDownLogin");
	}

	private void countDownLogin() {
		// Ticks once per second; e.g. starting at 3 the label shows 2, 1 and 0, and the next tick
		// runs checkLog, whose stopLoginReady cancels the repeating call.
		if (max_wait_login_ready_sec == 0) {
			checkLog();
		} else {
			max_wait_login_ready_sec --;
			lockCountDown.text = max_wait_login_ready_sec.ToString();
		}
	}

	public void checkLog() {
		stopLoginReady();

		MainDataManager.instance.getFindBattleLog(showList);
		MainDataManager.instance.getBeHelpedLog(showHelp);

		long userSeq = MainDataManager.instance.getMainData().USER_SEQ;
		int value = PlayerPrefs.GetInt("TUTORIAL_" + userSeq);
		if (value == -99) {
			checkAttend();
		}
	}
	
	public void showList(List<AttackLog> leagueList) {
		// Log data and league info are fetched only when no NoDefenceLog object exists in the
		// scene, yet is1 is set either way so the last-login step is not held back.
		if (GameObject.Find("NoDefenceLog") == null) {
			if (leagueList.Count > 0) {
				MainDataManager.instance.setFindBattleLogData(leagueList);
				MainDataManager.instance.getUserLeagueInfoMap(cbGetUserLeagueInfo);
			}

		}

		is1 = true;
		setLastLogin();
	}

	private void cbGetUserLeagueInfo(Dictionary<string, Reward_User> result){
		Reward_User temp;
		if (result.TryGetValue("LEAGUE", out temp)) {
			this.leagueHistory = temp;
		}
		
		// Sent to this object's own components whether or not a LEAGUE entry was found.
		gameObject.SendMessage("showNoticeLog");
		
	}
	
	public Reward_User getLeagueHistory() {
		return this.leagueHistory;
	}
	
	public void showHelp(List<HelpLog> messageList) {
		if (messageList.Count > 0) {
			GameObject.Find("00_Common").GetComponent<MainViewController>().alert("소환사님! 총 _HELP_CNT_명의 친구에게 도움을 주었습니다.\n 편지함에서 보상을 획득할 수 있습니다.".Localize().Replace("_HELP_CNT_", messageList.Count.ToString()));
		}
		
		is2 = true;
		setLastLogin();
	}
	
	public void setLastLogin() {
		if (is1 && is2) {
			MainDataManager.instance.setLastLogin(firstLogin);
		}
	}
	
	private void firstLogin(A.VLB ret) {
	}
	
	public string fillZero(int rank) {
		// E.g. 7 gives 007 and then 07, while 123 gives 00123 and then 23, so only the last two
		// digits are kept.
		string str = "00" + rank.ToString();
		return str.Substring(str.Length - 2);
	}
	
	public void setRevengeUser(ArenaTargetUser targetUser) {
		
	}
	
	public void checkAttend() {
		MainDataManager.instance.getAttendInfo("EVENT", _checkEventAttend);
	}

	/**
	 * 출석관련 서버 체크 및 UI 오픈 (첫 로긴시)
	 **/
	private void _checkEventAttend(A.OMB ca)
	{
		// An index of 0, or an event that is not a first attendance with reward left, falls
		// through to the normal check.
		if (ca.ATTEND_IDX == 0)
		{
			checkNormalAttend ();
			return;
		}
		
		if (ca.IS_FIRST && !ca.NO_MORE_REWARD)
		{
			showEventAttendList(ca);
		}
		else
		{	
			checkNormalAttend();
		}
	}
	
	private void showEventAttendList(A.OMB ca)
	{
		if (ca.ATTEND_IDX <= 0)
		{
			checkNormalAttend();
		}
		else
		{
			GameObject noticePopup = GameObject.Find("Camera/90_Tutorial/00_Dialogue_Panel");
			
			GameObject prefabObject = Object.Instantiate(eventAttendCheckObject) as GameObject;
			prefabObject.transform.parent = gameObject.transform.parent;
			prefabObject.transform.localPosition = new Vector3(0, 0, -50000);
			prefabObject.GetComponent<AttendListController>().setContinueAttend(ca);
			prefabObject.name = "ATTEND_NOTI_POP";
			// The popup is created hidden while the tutorial dialogue panel is active.
			prefabObject.SetActive(!noticePopup.activeSelf);
			
		}
	}

	public void checkNormalAttend()
	{
		is_manual_check_attend = false;
		MainDataManager.instance.getAttendInfo("NORMAL", _checkAttend);
	}

	private void checkManualAttend() {
		if (check_block) return;
		is_manual_check_attend = true;
		MainDataManager.instance.getAttendInfo("NORMAL", _checkAttend);
		check_block = true;
		TimeoutHelper.ExecWithTimeout(this, () => { check_block = false; }, 1f);

	}

	private void _checkAttend(A.OMB ca)
	{
		if (ca.ATTEND_IDX == 0)
		{
			MainDataManager.instance.is_attend = false;
			return;
		}

		if (is_manual_check_attend) {
			showAttendList(ca);
		} else if (ca.IS_FIRST && !ca.NO_MORE_REWARD) {
			showAttendList(ca);
		} else {
			MainDataManager.instance.is_attend = false;
		}
	}
	
	private void showAttendList(A.OMB ca)
	{
		GameObject noticePopup = GameObject.Find("Camera/90_Tutorial/00_Dialogue_Panel");
		
		GameObject prefabObject = Object.Instantiate(attendCheckObject) as GameObject;
		prefabObject.transform.parent = gameObject.transform.parent;
		prefabObject.transform.localPosition = new Vector3(0, 0, -50000);
		prefabObject.GetComponent<AttendListController>().setContinueAttend(ca);
		prefabObject.name = "ATTEND_NOTI_POP";
		prefabObject.SetActive(!noticePopup.activeSelf);
	}
	
	public void _loadAchievement(List<A.CMB> list)
	{
	}
}
