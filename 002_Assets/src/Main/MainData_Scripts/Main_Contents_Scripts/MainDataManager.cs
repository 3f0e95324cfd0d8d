using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson2;
using System.Threading;
using System.Net;
using System.IO;
using System.Text;
using GameCore;

/// <summary>
/// Single scene-wide hub. Other code reaches it through the static instance, which the first Awake
/// sets, and most getters below only forward to the managers that InitializeDataManagers creates in
/// Start.
/// </summary>
public class MainDataManager : MonoBehaviour
{
	public LGUnityBehavior LGBehavior;
	public GameObject WorldObject;

	private A.QY questManager;
	private A.VY specialCharManager;
	private A.ZV charManager;
	private A.MEB equipCharManager;
	private A.TBB battleManager;
	private A.MV friendManager;
	private A.PW userManager;
	private A.EU leagueManager;
	private StageManager stageManager;
	private A.EZ toolManager;
	private A.FX firebaseManager;
	private A.SX defineManager;
	private A.PV dropManager;
	private A.BaseCampManager unionSkillManager;
	private HandbookDataManager handbookManager;
	private GameCore.SocketManager.AuthRequest _connectRequest;

	private Dictionary<string, string> settings = new Dictionary<string, string>();
	private bool _isGameStarted;
	public bool startTutorial2;
	public bool openNewTheme = true;
	private string _contentObject = string.Empty;
	private Dictionary<string, string> progressSceneCount;
	private MainLoadingScene mainLoadingScene;
	private int _progressCount;

	// MainDataManager singleton.
	public static MainDataManager instance = null;

	public static bool EquipLVDisplay = false;

	public static bool is_started = false;

	public static LobbyType lobby_type = LobbyType.Hell;
	public static CheckType open_check_type = CheckType.Btn;

	// Lobby type.
	public enum LobbyType
	{
		Lesson,
		Hell,
		// 천1 (클래식 로비), 천2 (새 로비)
		CLASSIC = Lesson,
		NEW = Hell,
	}

	public enum CheckType
	{
		Tutorial,
		Endless,
		Btn,
	}

	// LobbyType 의 다른 이름 (B, CLASSIC: 천1, C, New: 천2)
	public static class TW
	{
		public const LobbyType B = LobbyType.CLASSIC;
		public const LobbyType C = LobbyType.NEW;
		public const LobbyType CLASSIC = LobbyType.CLASSIC;
		public const LobbyType New = LobbyType.NEW;
	}

	// LobbyType 의 다른 이름: 숫자에서 바꾼 것 ((LOBBY_TYPE)숫자) 이 LobbyType 이 된다
	public struct LOBBY_TYPE
	{
		private readonly LobbyType value;

		private LOBBY_TYPE(LobbyType value) {
			this.value = value;
		}

		/// <summary>
		/// The int is cast to LobbyType with no range check, so any number becomes a LobbyType,
		/// including one that matches no named member.
		/// </summary>
		public static explicit operator LOBBY_TYPE(int value) {
			return new LOBBY_TYPE((LobbyType)value);
		}

		public static implicit operator LobbyType(LOBBY_TYPE type) {
			return type.value;
		}
	}

	// CheckType 의 다른 이름 (컨텐츠가 무엇으로 열리는가: 퀘스트, 계정 레벨, 기본)
	public static class OPEN_CHECK_TYPE
	{
		public const CheckType QUEST = CheckType.Tutorial;
		public const CheckType ACCOUNT_LV = CheckType.Endless;
		public const CheckType DEFAULT = CheckType.Btn;
	}

	// MEB.VBB 의 다른 이름 (GetEquipCharManager().B(...) 로 다시 받을 정보)
	public static class JBB
	{
		public const A.MEB.VBB B = A.MEB.VBB.B;
		public const A.MEB.VBB C = A.MEB.VBB.C;
		public const A.MEB.VBB D = A.MEB.VBB.D;
		public const A.MEB.VBB E = A.MEB.VBB.E;
		public const A.MEB.VBB G = A.MEB.VBB.G;
		public const A.MEB.VBB H = A.MEB.VBB.H;
		public const A.MEB.VBB I = A.MEB.VBB.I;
	}

	// MEB.WBB 의 다른 이름: addEventListener 로 듣는, A.MEB 가 알리는 정보의 바뀜 (재화, 로그인 정보, 계정)
	public static class DataEvent
	{
		public const A.MEB.WBB CHANGE_USER_RESOURCE = A.MEB.WBB.B;
		public const A.MEB.WBB CHANGE_USER_INFO = A.MEB.WBB.E;
		public const A.MEB.WBB CHANGE_USER_ACCOUNT = A.MEB.WBB.H;
	}

	// 컨텐츠 (CONT_TYPE) 가 다음에 열리는 때. 남은 시간이 0 보다 작으면 열려 있다.
	public sealed class OpenInfo
	{
		public string CONT_TYPE = string.Empty;
		public DateTime OPEN_AT;

		/// <summary>
		/// Local clock time: the span is negative once OPEN_AT has passed. If the device clock is
		/// moved, the result moves with it.
		/// </summary>
		public TimeSpan remainTime() {
			return OPEN_AT - DateTime.Now;
		}
	}

	// Initialize MainDataManager.
	void Awake()
	{
		// Only the first instance registers. A later copy returns here before it hides WorldObject
		// or creates its own ReconnectInfo.
		if (instance != null) {
			return;
		}

		instance = this;

		// The world stays hidden until GetDataCompleted turns it on, after every loader in
		// RequestAllData has finished.
		if (WorldObject != null) {
			WorldObject.SetActive(false);
		}
		
		// _reconnect must exist before any pause, connect or alive callback, because those read
		// its code and count without a null check.
		if(_reconnect == null)
		{
			_reconnect = new ReconnectInfo();
		}
		
		A.FX.chr.B();
		A.FX.chs.B();
	}

	public static string GetSetting(string key) {
		return GetSetting (key, string.Empty);
	}

	public static bool IsReleaseBuild() {
		// A build counts as release when the dev loading scene is not in the build, so adding that
		// scene to a build changes this result.
		return !Application.CanStreamedLevelBeLoaded("MainLoadingScene_dev");
	}

	public static string GetSetting(string key, string defaultValue) {
		// Reads instance.settings directly, so the call needs Awake to have run first.
		if ( instance.settings.ContainsKey(key) ) {
			return instance.settings[key];
		}

		return defaultValue; 
	}

	public static bool isTokenLogin() {
		return !string.IsNullOrEmpty(GetSetting("ACCESS_TOKEN"));
	}

	/// <summary>
	/// This writes only to the in-memory dictionary; nothing in this method persists the value. A
	/// call before Awake is dropped, and null is stored as string.Empty.
	/// </summary>
	public static void SetSettingWithSave(string key, string value) {
		if( instance != null ) {
			instance.settings[key] = string.IsNullOrEmpty(value) ? string.Empty : value;
		}
	}

	void OnApplicationQuit()
	{
		NetworkManager.DisconnectSocket(true);
	}

	private void InitializeLanguageCode() {

	}

	private void InitializeLogSender() {
		string device_id, platform;
		LoggingData logii = new LoggingData();

		// The device id is created once and kept in prefs, so every log batch from this install
		// carries the same DEVICE_UUID.
		device_id = PlayerPrefsUtil.GetString("DeviceUUID", null, false, false);

		if( string.IsNullOrEmpty(device_id) ) {
			device_id = System.Guid.NewGuid().ToString();
			PlayerPrefsUtil.SetString("DeviceUUID", device_id, false, false);
		}
		platform = Application.platform.ToString();
		
		logii.backgroundThread = null;
		logii.logQueue = new Queue<logByItem>();

		logii.sendData = new SendData();
		logii.sendData.PLATFORM = platform;
		logii.sendData.DEVICE_UUID = device_id;

		// The threaded callback can run off the main thread, which is why LoggingData locks its
		// queue.
		Application.RegisterLogCallbackThreaded(logii.HandleLog);
	}


	void Start()
	{
		// Set slepp time.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// The managers must exist before InitialLoad, because RequestAllData reads every one of
		// them through instance.
		InitializeDataManagers();

		if (WorldObject != null) {
			InitialLoad ();
		}

		Application.runInBackground = false;
	}

	void OnApplicationPause(bool isPause)
	{
		if (!isPause) {
			A.FX.chr.C ();
			A.FX.chs.C ();

			// Code NONE means no connect result has arrived since the last reset. Any other value,
			// OK included, counts as "connected at some point" for the resume logic below.
			bool isConnectError = _reconnect.code != NetworkManager.ResultCode.NONE;
			// _socketResumeTime starts at DateTime.MinValue. Until the first alive reply, the
			// sleep is therefore huge and always passes the threshold.
			TimeSpan sleepTime = DateTime.Now - _socketResumeTime;

			if (isConnectError) {
				// Abs makes a clock set backwards count as a long sleep too. Example: a span of
				// -400 s is treated like +400 s.
				if(Math.Abs(sleepTime.TotalSeconds) > NetworkManager.RESUME_THRESHOLD_SECOND) {
					Reconnect();
					return;
				}
			}

			// When A.FX.chm is set and a verify token exists, the login is checked first. The
			// socket check then waits for OnReceiveLineLoginResult instead of running here.
			if (isConnectError && A.FX.chm)
			{
				if (!string.IsNullOrEmpty(GetFirebaseManager().mVerifyToken))
				{
					A.FX.cht.D();
					GetFirebaseManager().B(OnReceiveLineLoginResult);
				}
				else
				{
					CheckSocketConnection();
				}
			}
			else
			{
				CheckSocketConnection();
			}

		} else {
			A.FX.chs.D ();
			A.FX.cht.E ();
		}
	}

	private void CheckSocketConnection() {
		// Three outcomes: OK sends an alive probe at once; another error code cancels the probe
		// and reconnects; NONE only cancels the probe.
		bool isConnectError = _reconnect.code != NetworkManager.ResultCode.NONE;
		// check alive.
		if( _reconnect.code == NetworkManager.ResultCode.OK) {
			AlivePacket(true);
			return;
		}

		AlivePacket(false);
		if(isConnectError) {
			Reconnect();
		}
	}

	public static void ShowLineGuideMessageBox() {
		GameObject obj = GameObject.Find("00_Common");

		// Falls back from "00_Common" to "Center". If neither exists, no alert is shown and no
		// scene change happens.
		if (obj == null) {
			obj = GameObject.Find("Center");
		}

		if (obj != null) {
			MainViewController vc = obj.GetComponent<MainViewController>();
			vc.alert(Localizer.Translate("LINE 로그인이 필요합니다."), delegate() {
				MoveWorldScene();
			});
		}
	}

	// Reconnect.
	private void Reconnect()
	{
		// Pushes count past the limit, so NetworkReconnect shows the disconnect alert and leads
		// back to Start instead of retrying. With _reconnectCount 3, count becomes 4, which is >=
		// 3.
		_reconnect.count = _reconnectCount + 1;
		NetworkReconnect();
	}

	public static void QuitApplication() {
		GameLog.Trace("ApplicationQuit");
		Application.Quit();
	}

	// Perform queued actions.
	public static void RequestAction(Action action) {
		// Callable from any thread. The queued actions run on the main thread in Update, or in the
		// static update().
		lock (_actions) {
			_actions.Enqueue(action);
		}
	}

	static Queue<Action> _actions = new Queue<Action>();
	
	/// <summary>
	/// Each action is taken under the lock but run outside it, so an action can call RequestAction
	/// without deadlock. Work it queues is picked up in the same pass, and null entries are
	/// skipped.
	/// </summary>
	private static void HandleActions()
	{
		for (;;)
		{
			Action func;

			lock (_actions)
			{
				if (_actions.Count == 0)
				{
					break;
				}

				func = _actions.Dequeue();
			}

			if (func != null)
			{
				func();
			}
		}
	}

	private sealed class ReconnectInfo : LGSocketListener
	{
		public int count;
		/// <summary>
		/// True while one connect attempt is pending. NetworkReconnect starts nothing new while it
		/// is set; a connect result or an alive timeout clears it.
		/// </summary>
		public bool processing;
		public NetworkManager.ResultCode code = NetworkManager.ResultCode.NONE;
	}

	private ReconnectInfo _reconnect;

	public void ResetReconnectInfo()
	{
		// processing is left as it is, so a reset during a pending attempt does not cancel that
		// attempt.
		_reconnect.count = 0;
		_reconnect.code = NetworkManager.ResultCode.NONE;
	}

	// Check a connection with socket.
	private void NetworkReconnect()
	{
		// If count greater than limit count, throw error message.
		if (_reconnect.count >= _reconnectCount)
		{
			GameObject obj = GameObject.Find("TutorialManager");
			if( obj != null ) {
				// NGUILockButton is unlocked only when a TutorialManager object exists, so the
				// alert stays reachable during the tutorial.
				NGUILockButton.setLock(false);
			}

			MainViewController.AlertError(Localizer.Translate("서버와의 연결이 끊겼습니다."), MoveStartSceneAfterDisconnect);
			
			return;
		}

		// reconnect time term.
		if(_reconnect.processing == false) {
			_reconnect.processing = true;
			_reconnect.count++;

			// The first try runs at once. Later tries wait _reconnectTerm seconds (1 s). Invoke
			// finds "reconnect" by its name, so renaming that method breaks the delayed retries.
			if (_reconnect.count == 1)
			{
				reconnect();
			}
			else
			{
				Invoke("reconnect", _reconnectTerm);
			}
		}
	}

	void reconnect()
	{
		// The old socket is closed first so the new connect does not run next to it.
		NetworkManager.DisconnectSocket(false);
		
		GameLog.Trace("retry_count : " + _reconnect.count);
		
		// The token and status are refreshed from settings, because they can change after
		// NetworkConnect built the request.
		if (_connectRequest != null)
		{
			_connectRequest.accessToken = GetSetting("ACCESS_TOKEN");
			_connectRequest.status = GetSetting("STATUS");
		}
		
		NetworkManager.ConnectSocket(_connectRequest, delegate(NetworkManager.ResultCode result, string reason) {
			OnReceivedConnectResult(result, reason);
		});	
	}

	void OnReceivedConnectResult(NetworkManager.ResultCode result, string reason)
	{
		// processing is cleared before anything else so the retry paths below can start a new
		// attempt.
		_reconnect.processing = false;
		_reconnect.code = result;
		
		GameLog.Trace("errorCode : " + result.ToString());
		GameLog.Trace("errorMessage : " + reason);
		
		// Cancels any pending SendAlive. On OK, ReceivedAlive(null) schedules a fresh one.
		AlivePacket (false);
		
		if (result == NetworkManager.ResultCode.OK) {
			
			GameLog.Trace("UUID : "+NetworkManager.GetUUID());
			
			// uuid and checksum are kept on the request so the next reconnect presents the session
			// this connect just opened.
			_connectRequest.uuid = NetworkManager.GetUUID();
			_connectRequest.checksum = NetworkManager.GetChecksum();
			
			string userSeq = NetworkManager.GetUserSeq().ToString();
			// When the server's user seq differs from the stored one, the new seq is saved and
			// VIPLV is reset to -1.
			if( userSeq != PlayerPrefsUtil.GetString("USERSEQ", _connectRequest.userSeq+"", false, true)) {
				PlayerPrefsUtil.SetString("USERSEQ", NetworkManager.GetUserSeq().ToString(), false, true);
				PlayerPrefsUtil.SetInt("VIPLV", -1, false);
			}
			
			// On the loading scene, a connect that is not the first reloads all data through
			// NetworkReceivedFirstMsg. Off that scene the retry counter is reset to 0; on it, the
			// counter is kept.
			if( GameObject.Find("Center") != null && GameObject.Find("Center").GetComponent<MainLoadingScene>() != null ) {
				if (!NetworkManager.IsFirstConnect() )
				{
					NetworkReceivedFirstMsg();				
				}
			} else {
				_reconnect.count = 0;
			}
			
			ReceivedAlive(null);
			return;
		}
		
		// These four codes retry through the limited counter. A timeout uses Reconnect, which goes
		// straight to the disconnect alert.
		if (result == NetworkManager.ResultCode.DISCONNECTED_BY_SERVER
		    || result == NetworkManager.ResultCode.DISCONNECTED_IN_INITIALIZE
		    || result == NetworkManager.ResultCode.CONNECT_FAILED
		    || result == NetworkManager.ResultCode.AUTH_REQUIRED)
		{
			NetworkReconnect();
		} else if (result == NetworkManager.ResultCode.DISCONNECTED_BY_TIMEOUT) {
			Reconnect();
		} else {
			GameLog.Trace("[Socket Closed] errorMessage : " + reason);
			// Login errors are shown only when a "Center" object exists; otherwise the failure is
			// only logged.
			if( GameObject.Find("Center") != null ) {
				bool isCanRetry = true;
				String message = string.Empty;
				if (reason == "E_USER_RESOURCE_ALREADY_MATCH_MEMBER_NO") {
					message = Localizer.Translate("이미 가입된 계정입니다.");
				} else if (reason == "E_USER_RESOURCE_NO_REGISTER_USER") {
					isCanRetry = false;
				} else if (reason == "E_HSP_USER_VALID_D" || reason == "E_USER_WITHDRAW") {
					message = Localizer.Translate("탈퇴한 계정입니다.");
				} else if (reason == "E_HSP_USER_VALID_T") {
					message = Localizer.Translate("탈퇴 대기 중인 계정입니다.");
				} else if (reason == "E_USER_PUNISH") {
					message = Localizer.Translate("제재된 계정입니다. 고객센터에 문의하세요.");
					GameObject.Find("Center").GetComponent<MainViewController>().alert(message, delegate() {
						QuitApplication ();
					});
					isCanRetry = false;
				} else if (reason == "E_USER_RESOURCE_035") {
					message = Localizer.Translate("LINE 로그인이 필요합니다.");
					MainViewController vc = GameObject.Find("Center").GetComponent<MainViewController>();
					vc.alert(message, ShowChangeLineSuccessMessageBox);
					isCanRetry = false;
				} else if( reason == "E_USER_RESOURCE_035_1" ) {
					message = Localizer.Translate("LINE 로그인이 필요합니다.");
					MainViewController vc = GameObject.Find("Center").GetComponent<MainViewController>();
					vc.alert(message, ShowErrorRetryLine);
					isCanRetry = false;
				} else {
					// An unknown reason is shown to the player exactly as the server sent it.
					message = reason;
				}
				
				if (isCanRetry)
				{
					GameObject.Find("Center").GetComponent<MainViewController>().alert(message);
					GameObject.Find("Center").GetComponent<LoginController>().setLoginButtonVisible(true);	
				}
			}
		}
	}

	public void AlivePacket(bool isSendPacket)
	{
		// Cancelling first guarantees that at most one SendAlive is scheduled at any time.
		CancelInvoke("SendAlive");

		if(isSendPacket) {
			SendAlive ();
		}
	}


	private void SendAlive()
	{
		GameLog.Trace("SEND ALIVE PACKET");

		NetworkManager.Alive msg = new NetworkManager.Alive();
		// Sent with id 1. A reply with id 0 makes ReceivedAlive reconnect.
		msg.id = 1;
		NetworkManager.GetSocket().Send<NetworkManager.Alive>(msg);
		// If no reply arrives within 5 s, AliveTimeoutProc starts a reconnect.
		TimeoutHelper.ExecWithTimeout (this, AliveTimeoutProc, 5f);
		_isReceivedAlive = false;
	}

	private bool _isReceivedAlive = false;
	private DateTime _socketResumeTime = DateTime.MinValue;

	public void ReceivedAlive(NetworkManager.Alive msg)
	{
		GameLog.Trace("RECEIVED ALIVE PACKET");
		_isReceivedAlive = true;

		// null comes from a successful connect, which skips the id check. A server reply with id 0
		// triggers Reconnect, and the alive loop is not rescheduled.
		if (msg != null) {
			if ( msg.id == 0 ) {
				Reconnect();
				return;
			}
		}
		
		_socketResumeTime = DateTime.Now;
		
		// The next probe goes out ALIVE_TERM seconds after this reply, so probes never overlap.
		Invoke("SendAlive", NetworkManager.ALIVE_TERM);
	}

	private void AliveTimeoutProc()
	{
		if (!_isReceivedAlive)
		{
			// Clearing processing lets NetworkReconnect start even if an earlier attempt never
			// reported back.
			_reconnect.processing = false;
			NetworkReconnect();
		}
	}

	public void SaveServerChannel()
	{
		ClusterInfo _curCluster = GetEquipCharManager().GetCurrentCluster();
		if (_curCluster == null)
		{
			return;
		}
		// Without a saved CHANNEL_NM the cluster name is the channel. The socket channel id is
		// LOCATION + "__" + channel.
		string currentChannel = PlayerPrefsUtil.GetString("CHANNEL_NM", _curCluster.Name, false, false);
		
		// Leaving and entering the same channel rejoins it, for example after a new socket.
		NetworkManager.GetSocket().ChannelLeave(_curCluster.LOCATION+"__"+currentChannel);
		
		NetworkManager.GetSocket().ChannelEnter(_curCluster.LOCATION+"__"+currentChannel);

		if (_connectRequest != null)
		{
			// The request keeps the channel so a later reconnect uses the same one.
			_connectRequest.channel = currentChannel;
		}
	}

	public void SaveServerChannel(string Channel)
	{
		ClusterInfo _curCluster = GetEquipCharManager().GetCurrentCluster();
		string currentChannel = PlayerPrefsUtil.GetString("CHANNEL_NM", _curCluster.Name, false, false);
		
		// The old channel is left before CHANNEL_NM is overwritten, because its name is read from
		// that pref.
		NetworkManager.GetSocket().ChannelLeave(_curCluster.LOCATION+"__"+currentChannel);
		
		PlayerPrefsUtil.SetString("CHANNEL_NM", Channel, false, false);
		
		GameObject.Find("ChattingManager").GetComponent<ChattingController>().enterChannelMsg();

		NetworkManager.GetSocket().ChannelEnter(_curCluster.LOCATION+"__"+Channel);
		
		if (_connectRequest != null)
		{
			_connectRequest.channel = Channel;
		}
	}

	public void SaveContent(string content) {
		// Only a previously entered content channel is left. Passing the same name again leaves it
		// and then enters it once more.
		if( !string.IsNullOrEmpty(_contentObject) ) {
			NetworkManager.GetSocket().ChannelLeave(_contentObject);
		}

		_contentObject = content;
		NetworkManager.GetSocket().ChannelEnter(content);
	}

	public string GetContentChannel() {
		return _contentObject;
	}

	// Connect request a socket.
	public void NetworkConnect(string userId)
	{
		_connectRequest = new GameCore.SocketManager.AuthRequest();
		if (!string.IsNullOrEmpty(GetSetting("ACCESS_TOKEN")))
		{
			_connectRequest.accessToken = GetSetting("ACCESS_TOKEN");
			_connectRequest.profile = GetSetting("PROFILE");
			_connectRequest.status = GetSetting("STATUS");
			int loginType = -1;
			// int.TryParse writes 0 when parsing fails, so the -1 never survives. An empty or
			// non-numeric LOGIN_TYPE yields "LINE", the same as "0".
			int.TryParse(GetSetting("LOGIN_TYPE"), out loginType);
			_connectRequest.login_type = loginType == 0 ? "LINE" : "GUEST";
		}
		_connectRequest.lang_type = A.MR.B();
		_connectRequest.deviceOs = "AOS";
		_connectRequest.store = "GG";
		_connectRequest.deviceOsDetail = SystemInfo.operatingSystem;

		GameLog.Trace("System Info - " + SystemInfo.deviceModel + " / " + SystemInfo.operatingSystem);

		// An empty userId keeps any USER_ID stored earlier and leaves the request's userId unset.
		if (!string.IsNullOrEmpty (userId)) {
			_connectRequest.userId = userId;
			PlayerPrefsUtil.SetString("USER_ID", userId, true, false);
		}

		_connectRequest.serverid = PlayerPrefsUtil.GetInt ("SERVERID");

		NetworkManager.ConnectSocket(_connectRequest, delegate(NetworkManager.ResultCode a, string b) { OnReceivedConnectResult(a, b); });
	}

	private sealed class LoggingData
	{
		internal Queue<logByItem> logQueue;
		internal Thread backgroundThread;
		internal SendData sendData;

		/// <summary>
		/// Runs on whichever thread logged. Plain LogType.Log messages are dropped, so only
		/// warnings, errors, asserts and exceptions are sent.
		/// </summary>
		internal void HandleLog( string message, string stackTrace, LogType type )
		{
			if(type == LogType.Log)
			{
				return;
			}
			
			logByItem data = new logByItem();
			data.message = message;
			data.stackTrace = stackTrace;
			
			lock(logQueue)
			{
				logQueue.Enqueue(data);
				
				// While a sender thread exists, new entries only queue. They go out in the batch
				// started by a later message.
				if(backgroundThread != null)
				{
					return;
				}
				
				// The whole queue moves into sendData.log as one batch and is cleared, so no entry
				// is sent twice.
				sendData.log = logQueue.ToArray();
				logQueue.Clear();

				backgroundThread = new Thread(BackgroundWork);
				backgroundThread.Start();
			}
		}

		internal void BackgroundWork()
		{
			HttpWebResponse response = null;
			
			lock(logQueue)
			{
				// The slot is cleared under the lock before the POST, so a message logged during
				// the upload starts its own thread and batch.
				backgroundThread = null;
			}
			
			string Link = JsonMapper.ToJson (sendData);
			byte[] ByteArray = Encoding.UTF8.GetBytes (Link);
			
			try
			{
				HttpWebRequest w = WebRequest.Create("http://logs.example:10000/") as HttpWebRequest;
				w.Method = "POST";
				w.ContentLength = ByteArray.Length;
				w.ContentType = "application/json";
				
				Stream writeStream = w.GetRequestStream ();
				writeStream.Write (ByteArray, 0, ByteArray.Length);
				writeStream.Close();
				
				try
				{
					response = (w.GetResponse () as HttpWebResponse);
				}
				catch (WebException we)
				{
					// An error status arrives as a WebException; its Response is kept so that it
					// can be closed below.
					response = (we.Response as HttpWebResponse);
				}
				
				if(response != null && response.StatusCode == HttpStatusCode.OK)
				{
					using(Stream readstream = response.GetResponseStream())
					{
						using(StreamReader readStreamReader = new StreamReader (readstream, Encoding.UTF8))
						{
							string resultString = readStreamReader.ReadToEnd ();
						}
					}   
				}
			}
			catch(WebException)
			{
			}
			
			if(response != null)
			{
				response.Close ();
			}
		}
	}

	private sealed class logByItem
	{
		public string message;
		public string stackTrace;
	}
	
	private sealed class SendData
	{
		public string DEVICE_UUID;
		public string PLATFORM;
		public logByItem[] log;
	}

	private void GetDataCompleted()
	{
		if (WorldObject != null) {
			GameLog.Trace("Start World!!");
			WorldObject.SetActive(true);
		}

		// EndNetworkDataManager runs only when a loading scene was registered through
		// SetMainLoadingScene. completed is set either way.
		if (instance.mainLoadingScene != null) {
			EndNetworkDataManager();
		}

		completed = true;
	}

	private void EndNetworkDataManager()
	{
		GameObject.Find ("GameEnterLayer").SendMessage ("BTN_enterGame");
	}

	public void StartSelectButtonDown()
	{
		instance.mainLoadingScene.ChangeScene();
	}

	public static void StartSelect()
	{
		instance.mainLoadingScene.ChangeScene();
	}

	public static void LoadLevel(string levelName) {
		// "worldmap" in any letter case is turned into the scene name "Worldmap". Other names are
		// used exactly as given.
		if (levelName.ToLower() == "worldmap") {
			levelName = "Worldmap";
		}
		Application.LoadLevel(levelName);
	}

	public void NetworkReceivedFirstMsg()
	{
		RequestAllData();
	}

	public void InitialLoad()
	{
		GameLog.Trace("initLoad");
		GameLog.Trace("UUID :" + NetworkManager.GetUUID());
		// Without a UUID there is no session, so the game goes back to Start instead of loading
		// data.
		if (string.IsNullOrEmpty(NetworkManager.GetUUID())) {
			LoadLevel("Start");
		} else {
			RequestAllData();
		}
	}

	public void InitializeDataManagers() {
		// quest dataManager.
		InitQuestManager();
		// special char dataManager.
		InitSpecialCharManager();
		// char dataManager.
		InitCharManager();
		// equip char dataManager.
		InitEquipCharManager();
		// battle dataManager.
		InitBattleManager();
		// friend dataManager.
		InitFriendManager();
		// user dataManager.
		InitUserManager();
		// league dataManager.
		InitLeagueManager();
		// stage dataManager.
		InitStageManager();
		// tool dataManager.
		InitToolManager();
		// firebase manager
		InitFirebaseManager();
		// define dataManager.
		InitDefineManager();
		// drop dataManager.
		InitDropManager();
		// union skill dataManager.
		InitUnionSkillManager();
		// handbook manager
		InitHandbookManager();
	}

	private void RequestAllData() {
		// Steps run strictly in order. A string step shows its text and moves on; a loader step
		// moves on only when it calls the next action it was handed. A loader that never calls it
		// stops the chain, and GetDataCompleted never runs.
		ActionQueue progress = new ActionQueue(SendMessageSetProgressBar);

		progress.Request(Localizer.Translate("세계를 구성하고 있습니다."));
		progress.Request(instance.stageManager.RequestLobbyData);

		progress.Request(Localizer.Translate("몬스터와 서번트들이 나타나는 중입니다."));
		progress.Request(instance.questManager.B);

		progress.Request(Localizer.Translate("영웅들이 깨어납니다."));
		progress.Request(instance.specialCharManager.B);

		progress.Request(Localizer.Translate("전설의 영웅들이 소환됩니다."));
		progress.Request(instance.charManager.B);

		progress.Request(Localizer.Translate("영웅들이 나에게 응답하고 있습니다."));
		progress.Request(instance.equipCharManager.B);
		
		progress.Request(Localizer.Translate("나의 영웅들이 소환됩니다."));
		progress.Request(instance.battleManager.B);

		progress.Request(Localizer.Translate("친구 정보를 받아옵니다."));
		progress.Request(instance.friendManager.B);

		progress.Request(Localizer.Translate("리그 정보를 받아옵니다."));
		progress.Request(instance.userManager.B);

		progress.Request(Localizer.Translate("세팅 정보를 받아옵니다."));
		progress.Request(instance.defineManager.B);

		progress.Request(Localizer.Translate("전투 정보를 받아옵니다."));
		progress.Request(instance.leagueManager.B);

		// Empty text clears the progress label while the last loaders run.
		progress.Request(string.Empty);
		progress.Request(instance.toolManager.B);

		progress.Request(string.Empty);
		progress.Request(instance.dropManager.B);

		progress.Request(string.Empty);
		progress.Request(instance.unionSkillManager.LoadAll);
		
		// GetDataCompleted is queued last and only runs after unionSkillManager.LoadAll calls
		// next.
		progress.Run(GetDataCompleted);
	}

	public int GetProgressCount() {
		// Returns the old value and then counts up, so the first call returns 0.
		return _progressCount++;
	}

	//세팅 장면이 바뀔때 progress bar을 바꾸는 방식으로 이용하는 함수이다
	public void SendMessageSetProgressBar(string comment){
		if (instance.mainLoadingScene != null) {
			instance.mainLoadingScene.setText(comment);
		}
	}

	public static void SetProgressBarRatio(float value) {
		if (instance.mainLoadingScene != null) {
			instance.mainLoadingScene.UpdateText(value);
		} 
	}

	public bool IsStarted() {
		return _isGameStarted;
	}

	public void cbSdkQuit(string which)
	{
		switch(which)
		{
		// Only "2" quits. "0", "1" and any other value do nothing.
		case "0":
		case "1":
			break;
		case "2":
			Application.Quit();
			break;
		}
	}
	
	public static void cbSdkCloseApp()
	{
		
	}

	public void OnReceivedMemoryWarning(string changed) {
		GameLog.Trace("iOS memory warning received. GC will begin");
		// Collection runs first so that unreferenced assets are free for UnloadUnusedAssets.
		System.GC.Collect();
		AsyncOperation progress = Resources.UnloadUnusedAssets();
	}	
	
	private float _reconnectTerm = 1.0F;
	private int _reconnectCount = 3;

	public bool is_attend;

	void Update() {
		HandleActions ();

		if (Input.GetKeyDown (KeyCode.Escape)) {
			// Escape is ignored while a loading checker or a PixelPerfectCamera object exists.
			if( GameObject.Find("LoadingSceneChecker") == null && GameObject.Find("PixelPerfectCamera") == null) {
				if(GameObject.Find("Center").GetComponent<MainViewController>() != null) {
					bool isTutorial = GameObject.Find("TutorialManager") != null;
					if( isTutorial ) {
						// The tutorial lock is lifted so the confirm dialog can be clicked, and it
						// is set again only when the player cancels.
						NGUILockButton.setLock(false);
					}
					GameObject.Find("Center").GetComponent<MainViewController>().confirm(Localizer.Translate("정말 종료하시겠습니까?"), 
						delegate() {
							GetFirebaseManager().P();
					}, delegate() {
						if( isTutorial ) {
							NGUILockButton.setLock(true);
						}
					});
				} else {
					// Where "Center" has no MainViewController, the flag is raised and
					// OnBackPressed consumes it at once.
					this.RequestEscKeyPress(true);
					OnBackPressed();
				}
			}
		}
	}
	
	public void OnBackPressed() 
	{
		// Works only after RequestEscKeyPress(true) and clears the flag at once, so one press
		// opens one dialog.
		if(!GetEscKeyPress())
			return;
		
		if( GameObject.Find("00_Common").GetComponent<MainViewController>()) {
			bool isTutorial = GameObject.Find("TutorialManager") != null;
			
			RequestEscKeyPress(false);
			if( isTutorial ) {
				NGUILockButton.setLock(false);
			}
			GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(Localizer.Translate("정말 종료하시겠습니까?"), delegate() {
				GetFirebaseManager().P();
			}, delegate() {
				if( isTutorial ) {
					NGUILockButton.setLock(true);
				}
			});
		}
	}

	bool _isEscKey = false;
	public void RequestEscKeyPress(bool isEsc){
		_isEscKey = isEsc;
	}
	public bool GetEscKeyPress(){
		return _isEscKey;
	}

	public void ToWorld()
	{
		// Clears the Esc flag and then quits the application.
		RequestEscKeyPress (false);
		
		QuitApplication();
	}

	// 이름이 다른 호출들 (같은 것을 한다)
	public static A.TBB getBattleManager() {
		return GetBattleManager();
	}

	public static A.MV getFriendManager() {
		return GetFriendManager();
	}

	public static void N() {
		QuitApplication();
	}

	public string gfd() {
		return GetContentChannel();
	}

	public static void loadScene(string levelName) {
		LoadLevel(levelName);
	}

	public static void gotoScene(string levelName) {
		LoadLevel(levelName);
	}

	public static string Localization(string text) {
		return Localizer.Translate(text);
	}

	public static string languageCode() {
		return A.MR.B();
	}

	// PlayerPrefsUtil 이 키 이름을 바꿀 때 쓰는 설정 (MainDataManager 의 설정)
	public static MainDataManager GetSettings() {
		return instance;
	}

	// 키 이름 앞에 설정의 PREFS_PREFIX (계정이나 서버마다 다른 값) 를 붙인다. 없으면 그대로.
	public string ChangeKeyName(string key) {
		return GetSetting("PREFS_PREFIX") + key;
	}

	public A.KNB GetHeroData(int heroIdx) {
		return GetStageManager().ghw(heroIdx);
	}

	public Item getItem(int itemIdx) {
		return GetStageManager().ghb(itemIdx);
	}

	// 보상 표시에 쓰는 표의 한 줄: 악세사리, 정수, 소환
	public A.BMB getAccessoryDB(int accessoryIdx) {
		return GetStageManager().ghg(accessoryIdx);
	}

	public A.VMB getJobEssenceDB(int essenceIdx) {
		return GetStageManager().ghi(essenceIdx);
	}

	public A.SummonInfo getSummonDB(int summonSeq) {
		return GetStageManager().ghr(summonSeq);
	}

	public A.UserAccount getUser() {
		return GetEquipCharManager().gmn();
	}

	// 컨텐츠 (type, value) 가 열렸는가, 그 열리는 조건
	public bool checkOpenContents(string type, int value) {
		return GetStageManager().gie(type, value);
	}

	public bool isAbleOpenContent(string type, int value) {
		return GetStageManager().gie(type, value);
	}

	public A.ContentOpenInfo getContentOpenCondition(string type, int value) {
		return GetStageManager().gif(type, value);
	}

	public A.ContentOpenInfo getPossibleContentsOption(string type, int value) {
		return GetStageManager().gif(type, value);
	}

	// 화면의 글 (guid 의 글, 없으면 기본 글의 번역)
	public ParagraphData paragraphData = new ParagraphData();

	public A.UserAccount getMainData() {
		return getUser();
	}

	// 스테이지 표 (A.QY 가 가진다)
	public A.StageInfo getStageByIdx(int stage) {
		return GetQuestManager().git(stage);
	}

	public A.StageInfo getBossStageInfoByStageCode(int stage) {
		return GetQuestManager().git(stage);
	}

	public List<A.StageInfo> getStageListByTheme(int theme) {
		return GetQuestManager().giv(theme);
	}

	// 스테이지의 웨이브들 (웨이브마다 유닛들)
	public void setStageInformation(int stage, Action<List<List<UnitInfo>>> callback) {
		GetQuestManager().B(stage, callback);
	}

	// 전투에 들어가기: 고른 스테이지, 출전 유닛, 전투 방
	private A.StageInfo bossClearedStage;

	// 전투의 스테이지 (A.EU 가 가진다: 보스 결과의 요청이 읽는다)
	public void setCurrentSelectedStageInformation(A.StageInfo stage) {
		GetLeagueManager().B(stage);
	}

	public A.StageInfo getCurrentSelectedStageInformation() {
		return GetLeagueManager().gcn();
	}

	// 깬 보스 스테이지 (보스 화면이 다음 보스를 고를 때 본다, 보고 나면 null)
	public void setBossClearedStageInfo(A.StageInfo stage) {
		bossClearedStage = stage;
	}

	public A.StageInfo getBossClearedStageInfo() {
		return bossClearedStage;
	}

	// 지금 보스 테마: 고른 스테이지의 테마가 보스 테마면 그것, 아니면 첫 보스 테마
	public A.ThemeInfo getCurrentBossTheme() {
		List<A.ThemeInfo> bossThemes = GetQuestManager().G();
		// null when there are no boss themes. Without a selected stage, or when its theme is not a
		// boss theme, the first boss theme is used.
		if (bossThemes == null || bossThemes.Count == 0) {
			return null;
		}
		A.StageInfo currentSelectedStage = getCurrentSelectedStageInformation();
		if (currentSelectedStage != null) {
			foreach (A.ThemeInfo theme in bossThemes) {
				if (theme.THEME == currentSelectedStage.THEME) {
					return theme;
				}
			}
		}
		return bossThemes[0];
	}

	// 전투에 데려갈 친구 유닛 (null: 없음) 과 그를 더한 출전 팀, 전투의 종류 (A.EU 가 가진다: 스테이지의 시작이 부르는 C, B 처럼)
	public void setSelectedUnitInfo(UnitInfo unit) {
		GetLeagueManager().C(unit);
		GetLeagueManager().B(unit);
	}

	public UnitInfo getSelectedUnitInfo() {
		return GetLeagueManager().gce();
	}

	public void setBattleType(A.EU.BattleType type) {
		GetLeagueManager().B(type);
	}

	// 메뉴에서 고른 스테이지와 그 테마: 모험 화면이 여는 것 (A.QY 가 가진다)
	public void setStage(A.StageInfo stage) {
		setCurrentSelectedStageInformation(stage);
		GetQuestManager().C(stage);
	}

	public void setStageTheme(A.ThemeInfo theme) {
		GetQuestManager().B(theme);
	}

	public A.ThemeInfo getStageTheme() {
		return GetQuestManager().giz();
	}

	// 전투 방 (stage/start_battle 의 RESULT_CODE): A.EU 의 전투 아이디
	public void setBattleRoomId(string roomId) {
		GetLeagueManager().G(roomId);
	}

	public string getBattleRoomId() {
		return GetLeagueManager().gdc();
	}

	// 모험 (일반) 스테이지인가 (정예가 아닌 테마)
	public void isAdventureStage(bool value) {
		GetQuestManager().C(value);
	}

	public bool getIsAdventureStage() {
		return GetQuestManager().gje();
	}

	// 스테이지에 들어간다 (stage/start_battle), isStageFreeTry: 무료 도전으로 들어간다 (stage/start_battle_)
	public void changeSelectStage(int theme, int stage, A.QY.TX callback) {
		GetQuestManager().D(theme, stage, callback);
	}

	public void isStageFreeTry(int theme, int stage, A.QY.TX callback) {
		GetQuestManager().E(theme, stage, callback);
	}

	// 스테이지의 유닛 배치 (웨이브) 를 A.EU 에 받아 두고 callback
	public void setCurrentSpawnPosInfo(int theme, int stage, Action callback) {
		GetLeagueManager().C(theme, stage, callback);
	}

	public A.TryCountResult getBossTryCount(string keyType, int keyIdx) {
		return GetEquipCharManager().gou(keyType, keyIdx);
	}

	// 유저의 재화 (GEM, TICKET…) 와 로그인 정보 (이름, 지역)
	public A.UserInfo getUserInfo() {
		return GetEquipCharManager().gmp();
	}

	public A.UserLoginInfo uInfo {
		get { return GetEquipCharManager().gmq(); }
	}

	// 표들 (스테이지, 테마, 업적)
	public TableManager tableManager = new TableManager();

	public static TableManager getTableData() {
		return instance.tableManager;
	}

	// 유저의 스테이지 기록 (A.MEB 가 가진다)
	public A.UserStageInfo getStageClearInformation(int theme, int stage) {
		return GetEquipCharManager().B(theme, stage);
	}

	// 새로 얻은 영웅이 있는가
	public bool isNew() {
		List<UnitInfo> heroes = GetBattleManager().gkp();
		if (heroes == null) {
			return false;
		}
		foreach (UnitInfo hero in heroes) {
			// Only the exact string "Y" marks a hero as new.
			if (hero.IS_NEW == "Y") {
				return true;
			}
		}
		return false;
	}

	// 나의 유저 정보, 다른 유저의 정보 (user_resource/get_user_info)
	public A.UserLoginInfo CreateUserInfo() {
		return GetEquipCharManager().gmq();
	}

	public void requestUserInfo(long userSeq, Action<A.UserLoginInfo> callback) {
		GetEquipCharManager().B(userSeq, callback);
	}

	// 채팅 채널: 나라 채널 (resetChat) 과 길드 채널 (resetGuildChat, getGuildChannel)
	public void resetChat(string channel) {
		SaveServerChannel(channel);
	}

	public void resetGuildChat(string channel) {
		SaveContent(channel);
	}

	public string getGuildChannel() {
		return GetContentChannel();
	}

	// 유저의 서버 기록들 (A.MEB 가 받는다)
	public void getServerNextLoginReadyTime(A.MEB.ACB callback) {
		GetEquipCharManager().C(callback);
	}

	public void getAttendInfo(string attendType, A.MEB.LCB callback) {
		GetEquipCharManager().B(attendType, callback);
	}

	public void getBeHelpedLog(A.MEB.HCB callback) {
		GetEquipCharManager().B(callback);
	}

	public void setLastLogin(A.MEB.ZBB callback) {
		GetEquipCharManager().B(callback);
	}

	// 튜토리얼의 진행 (main, sub 단계와 상태 "DOING"/"DONE") 을 서버에 적는다
	public void saveTutorial(int mainIdx, int subIdx, string status, Action<JsonData> callback) {
		A.QP request = new A.QP("tutorial/save_tutorial");
		request.B("main_tuto_idx", mainIdx);
		request.B("sub_tuto_idx", subIdx);
		request.C("status", status);
		request.B(new A.YO.VO(delegate(string json) {
			// The callback is optional. When given, it receives the raw reply parsed as JsonData.
			if (callback != null) {
				callback(JsonMapper.ToObject<JsonData>(json));
			}
		}), null);
	}

	public Helptip getHelptip(string key) {
		return GetStageManager().GetHelptip(key);
	}

	public string getStaticOption(string key) {
		return defineManager.gik(key);
	}

	public void LoadLobbyData() {
		stageManager.RequestLobbyData(delegate {
			SendMessageSetProgressBar(string.Empty);
		});
	}

	// 새 메시지 수가 바뀔 때 (type) owner 가 살아 있는 동안 callback 을 부른다
	public static void getMsgCount(A.MEB.WBB type, GameObject owner, A.MEB.YBB callback) {
		GetEquipCharManager().B(type, owner, callback);
	}

	public static void getMsgCount(A.MEB.ACB callback) {
		GetEquipCharManager().B(callback);
	}

	// A.MEB 가 정보를 다시 받으면 (type) owner 가 살아 있는 동안 callback 을 부른다
	public void addEventListener(A.MEB.WBB type, GameObject owner, A.MEB.YBB callback) {
		GetEquipCharManager().B(type, owner, callback);
	}

	// 로그인 정보 (이름, 사진) 를 서버에서 다시 받는다 (user_resource/user_info)
	public void getUserDataFromServer() {
		GetEquipCharManager().G();
	}

	// 티켓, 리그 티켓이 시간이 되어 찼는지 서버에 묻고 재화를 다시 받는다
	public void requestTicketUpdate() {
		GetEquipCharManager().D();
	}

	public void requestLeagueTicketUpdate() {
		GetEquipCharManager().E();
	}

	// 기기 시각 - 서버 시각 (재화를 받을 때 잰다)
	public TimeSpan timeGap {
		get { return GetEquipCharManager().cre; }
	}

	// 로딩 장면 (LoadingScene) 다음에 갈 장면
	private string reservedSceneName = string.Empty;

	public void SetReservedSceneName(string sceneName) {
		reservedSceneName = sceneName;
	}

	// 화면이 듣는 알림: AddView/Subscribe 로 (알림, 화면, 할 일) 을 적고 NotifyView 로 부른다. 없어진 화면은 빠진다.
	public const string msg_ChatUpdated = "msg_ChatUpdated";

	private sealed class ViewListener {
		public string message;
		public GameObject owner;
		public Action callback;
	}

	private List<ViewListener> viewListeners = new List<ViewListener>();

	public void AddView(string message, GameObject owner, Action callback) {
		ViewListener listener = new ViewListener();
		listener.message = message;
		listener.owner = owner;
		listener.callback = callback;
		viewListeners.Add(listener);
	}

	public void Subscribe(object code, GameObject owner, Action callback) {
		AddView(Convert.ToString(code), owner, callback);
	}

	public void NotifyView(object code) {
		string message = Convert.ToString(code);
		// Listeners whose owner was destroyed compare equal to null in Unity and are dropped
		// before dispatch.
		viewListeners.RemoveAll(delegate(ViewListener l) { return l.owner == null; });
		// Dispatch runs over a copy, so callbacks may add listeners without breaking the loop.
		// Matching is by Convert.ToString, so an enum value and a string holding its name reach
		// the same listeners.
		foreach (ViewListener listener in viewListeners.ToArray()) {
			if (listener.message == message) {
				listener.callback();
			}
		}
	}

	// 화면 사이에 넘기는 상태
	public bool isPlayStageMove;
	public bool isTriggerSpecialProduct;
	private string bossRoomId = string.Empty;

	public void setBossRoomId(string roomId) {
		bossRoomId = roomId;
	}

	public string getBossRoomId() {
		return bossRoomId;
	}

	// 보스 전투의 방 (빠른 입장의 battle_id): A.EU 의 보스 전투 (결과 화면들이 읽는다)
	public void setBossBattleRoomId(string roomId) {
		GetLeagueManager().SetBattleBoss(roomId);
	}

	public string getBossBattleRoomId() {
		return GetLeagueManager().GetBossBattleID();
	}

	// 나의 사용자 정보 (번호, 업적 보상, 다시 받기)
	private static UserData userData = new UserData();

	public static UserData getUserData() {
		return userData;
	}

	// 로그인 정보 (특별 상품 번호들 BUY_SPECIAL_CASH_PRD_PRE/POST 도 있다)
	public A.UserLoginInfo getRecvFBS() {
		return GetEquipCharManager().gmq();
	}

	// 설정 표 (static option) 의 값: 특별 상품의 그림 주소 같은 것
	public string getIxmetroCSV(string key) {
		return getStaticOption(key);
	}

	// 번호로 찾는 특별 (이벤트 팝업) 상품
	public A.StoreProductInfo getProductBySeqAll(int productSeq) {
		return GetEquipCharManager().gow(productSeq);
	}

	// 서버에서 다시 받아올 정보: TOPMenu 는 재화 (골드, 보석, 티켓)
	public void insertUpdateRecvList(E_UPDATE_RECV_LIST kind) {
		switch (kind) {
		case E_UPDATE_RECV_LIST.TOPMenu:
			GetEquipCharManager().D();
			break;
		}
	}

	// 소환 상점의 영웅: 영웅 표의 한 줄에서 이름과 작은 그림
	public PayService.SaleHeroDB getSummonShopHero(int heroIdx) {
		A.KNB hero = GetHeroData(heroIdx);
		if (hero == null) {
			return null;
		}
		PayService.SaleHeroDB sale = new PayService.SaleHeroDB();
		sale.HERO_IDX = hero.HERO_IDX;
		sale.HERO_NAME = hero.HERO_NAME;
		sale.SMALL_SPRITE_NAME = hero.HeroSpriteName;
		return sale;
	}

	// 테마의 보스 스테이지들의 보상을 받아 두고 (getStageRewardInfo 가 준다), 무료 도전인가를 알린다:
	// 테마의 스테이지를 아직 한 번도 도전하지 않았으면 무료 (RESULT true)
	private Dictionary<int, List<A.RewardInfo>> stageRewards = new Dictionary<int, List<A.RewardInfo>>();

	public void isStageFreeTry(int theme, A.QY.TX callback) {
		// A missing stage list counts as empty.
		List<A.StageInfo> stages = getStageListByTheme(theme) ?? new List<A.StageInfo>();
		A.VLB result = new A.VLB();
		result.RESULT = true;
		foreach (A.StageInfo stage in stages) {
			A.UserStageInfo record = getStageClearInformation(theme, stage.STAGE);
			// One stage with TRY_CNT > 0 makes the whole theme not free.
			if (record != null && record.TRY_CNT > 0) {
				result.RESULT = false;
			}
		}
		int waiting = stages.Count;
		// With no stages the answer goes out at once. RESULT is then true, because nothing was
		// tried.
		if (waiting == 0) {
			callback(result);
			return;
		}
		foreach (A.StageInfo stage in stages) {
			// The local copy gives each callback its own stage number.
			int stageIdx = stage.STAGE;
			GetQuestManager().B(theme, stageIdx, delegate(List<A.RewardInfo> rewards) {
				// Rewards are keyed by stage number only. A later theme's stage with the same
				// number replaces the entry, and a null reply is stored as an empty list.
				stageRewards[stageIdx] = rewards ?? new List<A.RewardInfo>();
				waiting--;
				// The callback fires once, after the last reward reply. If one request never
				// answers, the callback never fires.
				if (waiting == 0) {
					callback(result);
				}
			});
		}
	}

	public List<A.RewardInfo> getStageRewardInfo(int stage) {
		List<A.RewardInfo> rewards;
		if (stageRewards.TryGetValue(stage, out rewards)) {
			return rewards;
		}
		// An unknown stage gets a fresh empty list, never null.
		return new List<A.RewardInfo>();
	}

	// 받아 둔 것을 버린다 (다음에 서버에 다시 묻는다). BATTLE: 들어갈 전투의 스테이지 보상
	public void clearCachedData(CachedDataType kind) {
		switch (kind) {
		case CachedDataType.BATTLE:
			stageRewards.Clear();
			break;
		}
	}

	// 리그 방어 기록 (내가 공격당한 기록), 알림에 보여 줄 것, 콘텐츠별 지난 시즌 기록
	private List<AttackLog> findBattleLogs = new List<AttackLog>();

	public void getFindBattleLog(Action<List<AttackLog>> callback) {
		A.QP request = new A.QP("league/defence_log_list");
		request.B<List<AttackLog>>(callback, 5, null);
	}

	public void setFindBattleLogData(List<AttackLog> logs) {
		findBattleLogs = logs;
	}

	public List<AttackLog> getFindBattleLogData() {
		return findBattleLogs;
	}

	public void getUserLeagueInfoMap(Action<Dictionary<string, Reward_User>> callback) {
		A.QP request = new A.QP("league/user_league_info");
		request.B<Dictionary<string, Reward_User>>(callback, 5, null);
	}

	// 친구를 도와준 기록 (user_resource/help_log_message_list)
	public void getBeHelpedLog(Action<List<HelpLog>> callback) {
		A.QP request = new A.QP("user_resource/help_log_message_list");
		request.B<List<HelpLog>>(callback, 5, null);
	}

	// 보스 전투 방: 들어간 방 (battle_id) 과 방장이 잠근 (시작한) 방을 앱을 다시 켜도 기억한다
	public void addPersistenceBossBattle_Battle_id(string battleId) {
		PlayerPrefsUtil.SetString("BOSS_BATTLE_ID", battleId);
	}

	public string getPersistenceBossBattle_Battle_id() {
		return PlayerPrefsUtil.GetString("BOSS_BATTLE_ID", string.Empty);
	}

	public void addPersistenceBossBattle_AdminLock(string battleId) {
		PlayerPrefsUtil.SetString("BOSS_BATTLE_ADMIN_LOCK", battleId);
	}

	// 친구 찾기, 친구들의 접속 상태, 친구 목록 (A.MV 가 가진다)
	public void SearchForFriend(string query, bool withLoginInfo, A.MV.RU callback) {
		GetFriendManager().B(query, withLoginInfo, callback);
	}

	public void GetOnlineStatus(A.MV.PU callback) {
		GetFriendManager().B(callback);
	}

	public List<A.ANB> getFriendList() {
		return GetFriendManager().gdw();
	}

	// 나의 유닛: 영웅 번호로, 유닛 번호로. updateUnitInfo: 바뀐 자리 (POSITION) 를 유닛에 적고 알린다
	public UnitInfo getUnit(int heroIdx) {
		return GetBattleManager().gla(heroIdx);
	}

	public UnitInfo getMyUnit(long unitSeq) {
		return GetBattleManager().glv(unitSeq);
	}

	public void updateUnitInfo(UnitInfo unit, UnitInfo changes) {
		unit.POSITION = changes.POSITION;
		GetBattleManager().B(unit);
	}

	// 퀘스트 표의 한 줄 (StageManager 가 받은 "quest_list" 표)
	public A.QuestInfo getQuestByIdx(int questIdx) {
		return GetStageManager().GetQuest(questIdx);
	}

	// 진행 중인 퀘스트
	public A.UserQuest localUserInfo {
		get { return GetEquipCharManager().gmy(); }
	}

	// 튜토리얼을 마친 것을 이 기기에 적는다 (LogCheckController 가 "TUTORIAL_" + 유저 번호 가 -99 이면 출석을 본다)
	public void saveCheckpointsTutorial(bool done) {
		if (done) {
			// Writes through PlayerPrefs directly under "TUTORIAL_" + USER_SEQ. false writes
			// nothing and leaves an earlier mark in place.
			PlayerPrefs.SetInt("TUTORIAL_" + getMainData().USER_SEQ, -99);
		}
	}

	// 글을 클립보드에 넣고, 들어갔으면 "COMPLETE" 를 callback 에 준다 (아니면 빈 글)
	public void copyToClipboard(string text, Action<string> callback) {
		GUIUtility.systemCopyBuffer = text;
		if (callback != null) {
			// Reads the clipboard back to check the copy: "COMPLETE" only when the text came back
			// unchanged.
			callback(GUIUtility.systemCopyBuffer == text ? "COMPLETE" : string.Empty);
		}
	}

	// 저장된 공격 팀을 유닛들에 다시 적는다 (메뉴에서 바꾸다 만 것을 되돌린다)
	public void resetUnitTeam() {
		GetBattleManager().ApplyAttackTeam();
	}

	// 이름으로 여는 팝업 ("Popup/Popup_" + 이름)
	public PopupManager popupManager = new PopupManager();

	public void showPopup(string name) {
		popupManager.showPopup(name);
	}

	// 나의 길드 정보 (guild/user_point_info 로 받은 것), 내가 들어간 파티
	public A.GNB Mine;
	public Party party = new Party();

	// 로비가 쓰는 데이터: 나의 방어 팀 (UserDataMng), 친구의 기지 (FriendBaseCampDataMng)
	private static UserDataMng userDataMng = new UserDataMng();
	private static FriendBaseCampDataMng friendBaseCampDataMng = new FriendBaseCampDataMng();
	private static FriendUserDataMng friendUserDataMng = new FriendUserDataMng();
	private static FriendTeamDataMng friendTeamDataMng = new FriendTeamDataMng();
	private static BaseCampDataMng baseCampDataMng = new BaseCampDataMng();

	public static UserDataMng GetUserDataMng() {
		return userDataMng;
	}

	public static FriendBaseCampDataMng GetFriendBaseCampDataMng() {
		return friendBaseCampDataMng;
	}

	// 찾아간 친구, 그 친구의 방어 팀, 베이스캠프 표
	public static FriendUserDataMng GetFriendUserDataMng() {
		return friendUserDataMng;
	}

	public static FriendTeamDataMng GetFriendTeamDataMng() {
		return friendTeamDataMng;
	}

	public static BaseCampDataMng GetBaseCampDataMng() {
		return baseCampDataMng;
	}

	// 고른 (마지막에 들어간) 테마. 아직 없으면 테마가 없는 것 (로비는 베이스캠프를 그린다)
	public static A.ThemeInfo GetSelectedTheme() {
		A.ThemeInfo theme = GetQuestManager().giz();
		// Never null: an empty ThemeInfo stands for "no theme yet".
		return theme != null ? theme : new A.ThemeInfo();
	}

	public static A.MEB GetEquipCharManager() {
		return instance.equipCharManager;
	}

	public static A.TBB GetBattleManager() {
		return instance.battleManager;
	}

	public static A.QY GetQuestManager() {
		return instance.questManager;
	}

	public static A.MV GetFriendManager() {
		return instance.friendManager;
	}

	public static A.EU GetLeagueManager() {
		return instance.leagueManager;
	}

	public static A.PW GetUserManager() {
		return instance.userManager;
	}

	public static A.VY GetSpecialCharManager() {
		return instance.specialCharManager;
	}

	public static A.ZV GetCharManager() {
		return instance.charManager;
	}

	public static StageManager GetStageManager() {
		return instance.stageManager;
	}

	public static A.EZ GetToolManager() {
		return instance.toolManager;
	}
	
	public static A.FX GetFirebaseManager() {
		return instance.firebaseManager;
	}
	
	public static A.SX GetDefineManager() {
		return instance.defineManager;
	}

	public static A.PV GetDropManager() {
		return instance.dropManager;
	}
	
	public static A.BaseCampManager GetUnionSkillManager() {
		return instance.unionSkillManager;
	}

	public static HandbookDataManager GetHandbookManager() {
		return instance.handbookManager;
	}

	// the language pack downloaded from the server ("lang_pack", kept under RESOURCE_lang_pack), or null when none was saved
	public static LangPack GetLangPack() {
		string saved = PlayerPrefsUtil.GetString("RESOURCE_lang_pack", null, false, true);
		if (string.IsNullOrEmpty(saved)) {
			return null;
		}
		// The stored value is Base64 of UTF-8 JSON for an array of LangPack.Entry. A value that is
		// not valid Base64 throws here.
		return new LangPack(JsonMapper.ToObject<LangPack.Entry[]>(Encoding.UTF8.GetString(Convert.FromBase64String(saved))));
	}

	private void InitQuestManager() {
		A.QY _instance = new A.QY ();
		instance.questManager = _instance;
	}

	private void InitSpecialCharManager() {
		A.VY _instance = new A.VY ();
		instance.specialCharManager = _instance;
	}

	private void InitCharManager() {
		A.ZV _instance = new A.ZV ();
		instance.charManager = _instance;
	}
	
	private void InitEquipCharManager() {
		A.MEB _instance = new A.MEB ();
		instance.equipCharManager = _instance;
	}

	private void InitBattleManager() {
		A.TBB _instance = new A.TBB ();
		instance.battleManager = _instance;
	}

	private void InitFriendManager() {
		A.MV _instance = new A.MV ();
		instance.friendManager = _instance;
	}

	private void InitUserManager() {
		A.PW _instance = new A.PW ();
		instance.userManager = _instance;
	}

	private void InitLeagueManager() {
		A.EU _instance = new A.EU ();
		instance.leagueManager = _instance;
	}

	private void InitStageManager() {
		StageManager _instance = new StageManager ();
		instance.stageManager = _instance;
	}

	private void InitToolManager() {
		A.EZ _instance = new A.EZ ();
		instance.toolManager = _instance;
	}

	private void InitFirebaseManager() {
		A.FX _instance = new A.FX ();
		instance.firebaseManager = _instance;
	}

	private void InitDefineManager() {
		A.SX _instance = new A.SX ();
		instance.defineManager = _instance;
	}

	private void InitDropManager() {
		A.PV _instance = new A.PV ();
		instance.dropManager = _instance;
	}

	private void InitUnionSkillManager() {
		A.BaseCampManager _instance = new A.BaseCampManager ();
		instance.unionSkillManager = _instance;
	}

	private void InitHandbookManager() {
		HandbookDataManager _instance = new HandbookDataManager ();
		instance.handbookManager = _instance;
	}

	// alert show.
	private MainViewController _mainViewController;

	public void AddProcessUI(string which) {
		if (instance.progressSceneCount == null)
		{
			progressSceneCount = new Dictionary<string, string>();
		}
		// Used as a set: adding the same name twice keeps one entry.
		progressSceneCount[which] = which;
	}
	
	public void DelProcessUI(string which) {
		// Removing a name that was never added does nothing.
		bool result = progressSceneCount.Remove(which);
	}
	
	private void SearchMainViewController() {
		if( _mainViewController == null ) {
			if( GameObject.Find("00_Common") != null ) {
				_mainViewController = GameObject.Find("00_Common").GetComponent<MainViewController>();
			}
		}
	}

	public void InitMainLoadingScene(){
		mainLoadingScene = null;
	}
	
	public void SetMainLoadingScene(MainLoadingScene firstLoadingScene){
		instance.mainLoadingScene = firstLoadingScene;
		// Sets the bar's maximum to 12 progress steps for this loading scene.
		firstLoadingScene.setmaxProgress (12);
	}


	public bool completed;

	private void MoveStartSceneAfterDisconnect() {
		// The world and the tutorial are torn down first so neither carries into the Start scene.
		if( GameObject.Find("World") != null ) {
			WorldmapDisplayController.DestroyWorld();
		}
		if( GameObject.Find("TutorialManager") != null ) {
			GameObject.Find("TutorialManager").SendMessage("DestoryThis");
		}
		// The counter and code are reset so the next session starts retrying from zero.
		ResetReconnectInfo();
		LoadLevel("Start");
	}

	private static void ShowChangeLineSuccessMessageBox() {
		GameObject.Find ("Center").GetComponent<LoginController>().retryLogin(false);
	}

	private static void ShowErrorRetryLine() {
		GameObject.Find ("Center").GetComponent<LoginController>().retryLogin(true);
	}

	// Login Callback

	void OnReceiveLineLoginResult(A.VLB result)
	{
		if (result.RESULT)
		{
			CheckSocketConnection();
		}
		else if (result.RESULT_CODE == "E_LINE_VERIFY_003")
		{
			GetFirebaseManager().C(delegate() {
				ShowLineGuideMessageBox();
			});
		}
		else if (result.RESULT_CODE == "E_LINE_VERIFY_003_1")
		{
			// Removes the stored user seq before the guide. The guide then leads back to Start.
			PlayerPrefsUtil.DeleteKey("USERSEQ", true);
			ShowLineGuideMessageBox();
		}
	}

	private static void MoveWorldScene() {
		if( GameObject.Find("World") != null ) {
			WorldmapDisplayController.DestroyWorld();
		}
		LoadLevel("Start");
	}

	private sealed class ActionQueue
	{
		private Action<string> _log;
		private Queue<Action> _queue = new Queue<Action>();

		public ActionQueue(Action<string> log)
		{
			_log = log;
		}

		public void Request(string message)
		{
			// The message is logged before Next, so the text appears before the step that follows
			// it starts.
			_queue.Enqueue(delegate() {
				_log(message);
				Next();
			});
		}

		public void Request(Action<Action> action)
		{
			_queue.Enqueue(delegate() {
				// The step receives Next and decides when to continue. When Next is called
				// synchronously, the steps nest on the stack instead of returning first.
				action(Next);
			});
		}

		private void Next()
		{
			// An empty queue ends the chain quietly. The final action from Run is not given a
			// continuation.
			if (_queue.Count > 0)
			{
				_queue.Dequeue()();
			}
		}

		public void Run(Action last)
		{
			// Runs once: last goes to the end of the queue and the first step starts at once.
			_queue.Enqueue(last);
			Next();
		}

		public delegate void Callback();
		public delegate void Step(Callback next);
	}

	// 패키지 상품 목록을 (서버에서 새로) 받아 callback 으로
	public void doWhenUserSpecialProduct(Action<List<A.MMB>> callback) {
		GetEquipCharManager().B(callback);
	}

	// 무한 던전에 데려갈 수 있는 영웅들 (죽은 영웅도 INFINITE_STATUS 로 함께): 부르는 쪽이 정렬하므로 새 목록으로
	public List<UnitInfo> getInfiniteActUnits() {
		return new List<UnitInfo>(GetBattleManager().gkp());
	}

	// 길드 (A.PV 가 가진다): 나의 길드, 길드 스킬 표, 멤버의 가입/탈퇴/기부, 초대
	public void getMyGuild(Action<A.DNB> callback) {
		GetDropManager().B(callback);
	}

	public A.DNB getMyGuild() {
		return GetDropManager().gep();
	}

	public A.DNB getMyGuildWithNotifyData() {
		return GetDropManager().gep();
	}

	public void setMyGuild(A.DNB guild) {
		GetDropManager().setGuildInfo(guild);
	}

	public A.FNB getTableGuild(int guildSkillSeq) {
		return GetDropManager().B(guildSkillSeq);
	}

	public int getGuildSkillCnt() {
		return GetDropManager().C();
	}

	public void upgradeGuildSkill(long guildSeq, int guildSkillSeq, Action<A.VLB> callback) {
		GetDropManager().B(guildSeq, guildSkillSeq, callback);
	}

	public void getMyGuildUserInfo(Action<A.GNB> callback) {
		GetDropManager().B(callback);
	}

	public void memberGuildDonate(Action<A.VLB> callback) {
		GetDropManager().D(callback);
	}

	public void memberGuildDonateByGold(Action<A.VLB> callback) {
		GetDropManager().C(callback);
	}

	public void memberGuildCancel(Action<A.VLB> callback) {
		GetDropManager().E(callback);
	}

	public void memberGuildQuit(Action<A.VLB> callback) {
		GetDropManager().M(callback);
	}

	public void deleteGuild(Action<A.VLB> callback) {
		GetDropManager().O(callback);
	}

	public void memberGuildReject(long guildSeq, long guildUserSeq, Action<A.VLB> callback) {
		GetDropManager().G(guildSeq, guildUserSeq, callback);
	}

	public void memberGuildAccept(long guildSeq, long guildUserSeq, Action<A.VLB> callback) {
		GetDropManager().H(guildSeq, guildUserSeq, callback);
	}

	public void rejectInviteGuild(long guildSeq, long guildUserSeq, Action<A.VLB> callback) {
		GetDropManager().I(guildSeq, guildUserSeq, callback);
	}

	public void acceptInviteGuild(long guildSeq, long guildUserSeq, Action<A.VLB> callback) {
		GetDropManager().J(guildSeq, guildUserSeq, callback);
	}

	public void transferGuildMaster(long guildSeq, long guildUserSeq, Action<A.VLB> callback) {
		GetDropManager().N(guildSeq, guildUserSeq, callback);
	}

	public void inviteGuild(long guildSeq, long friendUserSeq, Action<A.VLB> callback) {
		GetDropManager().P(guildSeq, friendUserSeq, callback);
	}

	// 나를 초대한 길드들: 목록을 다시 받고, 수락하거나 거절한다
	public void getInvitedGuild() {
		GetDropManager().B();
	}

	public void acceptInvitedGuild(long guildSeq, Action<A.VLB> callback) {
		GetDropManager().E(guildSeq, callback);
	}

	public void rejectInvitedGuild(long guildSeq, Action<A.VLB> callback) {
		GetDropManager().D(guildSeq, callback);
	}

	// 게임의 설정값 (StageManager 가 받은 "default_config" 표)
	public A.GlobalData.DefaultConfig getFixedDataTable() {
		return GetStageManager().cjf;
	}

	// 두 시각 (서버가 준 글) 사이의 날 수: 마지막 접속이 며칠 전인가
	public int getDiffDays(string currentAt, string pastAt) {
		DateTime current;
		DateTime past;
		// Either string failing to parse gives 0.
		if (!DateTime.TryParse(currentAt, out current) || !DateTime.TryParse(pastAt, out past)) {
			return 0;
		}
		// Only calendar dates count, not time of day. 23:00 on one day and 01:00 on the next give
		// 1. If pastAt is later, the result is negative.
		return (current.Date - past.Date).Days;
	}

	// 다른 유저의 로비 구경: 그 유저 (A.MV), 어디서 왔는가, 그의 방어 팀, 그 뒤에 갈 곳 (A.EU)
	public void setTargetUserSeq(long userSeq) {
		GetFriendManager().setTargetUser(userSeq);
	}

	public void setLobby(string route) {
		GetFriendManager().setRoute(route);
	}

	public void getDefenceTeam(long userSeq, A.EU.LS callback) {
		GetLeagueManager().requestGetDefenceTeam(userSeq, callback);
	}

	public void setBeforeScene(string mode) {
		GetLeagueManager().setTeams(mode);
	}

	public static void ChangeScene(string levelName) {
		LoadLevel(levelName);
	}

	// 이번 프레임을 마치고 장면을 바꾼다 (결과 화면의 버튼들)
	public static void LoadSceneLater(string levelName) {
		// A delay of 0 still defers the load out of the calling code, so the current handler
		// finishes before the scene changes.
		Util.GameExtensions.InvokeDelayed(instance, delegate() {
			LoadLevel(levelName);
		}, 0f);
	}

	// 화면이 듣는 알림의 다른 이름들 (AddView/Subscribe 와 같다): callback 은 인자 없는 것
	public void AddEvent(object code, GameObject owner, Delegate callback) {
		Subscribe(code, owner, delegate() {
			// DynamicInvoke passes no arguments, so callback must be a delegate without
			// parameters.
			callback.DynamicInvoke();
		});
	}

	public void AddEvent(A.MEB.WBB type, GameObject owner, A.MEB.YBB callback) {
		addEventListener(type, owner, callback);
	}

	public void AddEventListener(object code, GameObject owner, Delegate callback) {
		AddEvent(code, owner, callback);
	}

	// A.TBB 가 알리는 일 (유닛 목록, 팀, 아이템, 장신구가 바뀜): addListener 로 (일, 화면, 할 일) 을 적는다
	public static class SIGNAL
	{
		public const A.TBB.HZ USER_ITEM_CHANGED = A.TBB.HZ.H;
		public const A.TBB.HZ USER_ACC_CHANGED = A.TBB.HZ.N;
	}

	public static class CallListType
	{
		public const A.TBB.HZ LOBBY = A.TBB.HZ.J;
		// 제작 (레시피) 이 끝남: 장비 성장 정보 (UpgradeEquipInfoController) 가 닫힌다
		public const A.TBB.HZ CLOSE = A.TBB.HZ.O;
	}

	public static class ListenType
	{
		public const A.TBB.HZ HERO_LIST = A.TBB.HZ.B;
	}

	public static class Notice
	{
		public const A.TBB.HZ TEAM_CHANGED = A.TBB.HZ.J;
		public const A.TBB.HZ INITIALIZE = A.TBB.HZ.D;
	}

	public void addListener(A.TBB.HZ trigger, GameObject owner, A.TBB.IZ callback) {
		GetBattleManager().B(trigger, owner, callback);
	}

	// A.MEB 가 알리는 일 (재화, 계정): addEventListener 로 듣는다
	public static class PLAYER_INFO_FIELD
	{
		public const A.MEB.WBB GOLD = A.MEB.WBB.B;
	}

	public static class EVENT_TYPE
	{
		public const A.MEB.WBB UPDATE_RESOURCE = A.MEB.WBB.B;
		public const A.MEB.WBB UPDATE_VIP = A.MEB.WBB.H;
	}

	public static class EventType
	{
		public const A.MEB.WBB GOLD_CHAGE = A.MEB.WBB.B;
		// 가방이 바뀜: 재화 (아이템 수) 를 다시 받는다 (sendEvent)
		public const A.MEB.VBB INVEN_CHAGE = A.MEB.VBB.C;
	}

	// 나의 유닛, 아이템, 장신구 (A.TBB 가 가진다)
	public UnitInfo getUnitInfo(long unitSeq) {
		return getMyUnit(unitSeq);
	}

	public UserItem getUserItem(long userItemSeq) {
		return GetBattleManager().glu(userItemSeq);
	}

	public A.UserAccessory getUserAccessoryBySeq(long userAccessorySeq) {
		return GetBattleManager().B(userAccessorySeq);
	}

	// 공격 팀의 유닛들 (POSITION 이 자리)
	public List<UnitInfo> get_lobby_team_unit_list() {
		return GetBattleManager().gmd();
	}

	// 업적, 일일 미션 (A.MEB 가 가진다): 목록이 다시 오면 STATUS_CHANGED_POPUP 을 알린다
	public static class ACHIEVEMENT_EVENT
	{
		public const A.MEB.WBB STATUS_CHANGED_POPUP = A.MEB.WBB.M;
	}

	public bool isAchievementChanged(string type) {
		return GetEquipCharManager().goa(type);
	}

	public void refreshAchievements(string type) {
		GetEquipCharManager().X(type);
	}

	public List<A.UserAchievement> getUserAchievements(string type) {
		return GetEquipCharManager().gnp(type);
	}

	// 업적/미션 보상을 모두 받는다 (achievement/reward_all)
	public void requestReceiveAllRewards(string achievType, Action<A.VLB> callback) {
		GetEquipCharManager().C(achievType, callback);
	}

	// 업적과 일일 미션 목록을 다시 받는다 (받으면 STATUS_CHANGED_POPUP 을 알린다): 왜 다시 받는가
	public static class REQUEST_TYPE_GET_ACHIEVEMENT
	{
		public const string MISSION_REWARD_POPUP = "MISSION_REWARD_POPUP";
	}

	public void requestAchievements(string requestType) {
		GetEquipCharManager().X("ACHIEVEMENT");
		GetEquipCharManager().X("DAILY_MISSION");
	}

	// 장신구를 고르고 (A.TBB 가 기억한다) 고른 것을 알린다, 유닛에 낀다
	public void SelectUserAccessory(long userAccessorySeq) {
		GetBattleManager().glz(GetBattleManager().B(userAccessorySeq));
		NotifyView(Defines.MPEvent.SELECT_USER_ACCESSORY);
	}

	public long GetSelectedUserAccessorySeq() {
		A.UserAccessory selected = GetBattleManager().gjz();
		// 0 means nothing is selected.
		return selected == null ? 0L : selected.USER_ACCESSORY_SEQ;
	}

	public void UnitEquipeAccessory(long userAccessorySeq, long unitSeq, int equipSlot, A.TBB.IZ callback) {
		GetBattleManager().D(userAccessorySeq, unitSeq, equipSlot, callback);
	}

	public List<UnitInfo> GetAllUnits() {
		return GetBattleManager().gls();
	}

	public List<UnitInfo> getHeroUnits() {
		return GetBattleManager().gkp();
	}

	// 메인 파티 (A.TBB 의 공격 팀, unit/attacklist) 에 든 유닛의 자리, 없으면 null
	public A.TeamMemberInfo getMainPartyUnitData(long unitSeq) {
		return GetBattleManager().getAttackTeamMember(unitSeq);
	}

	// 서버가 가진 지금의 튜토리얼 단계 (A.EZ 가 받는다)
	public void sendGetTutorial(A.EZ.XY callback) {
		GetToolManager().B(callback);
	}

	// 보석, 골드를 산 것과 받은 것 (store/purchase_info)
	public void PurchaseInfo(Action<A.WalletInfo> callback) {
		GetEquipCharManager().B(callback);
	}

	// 받아 둔 패키지 상품들, 자리 (location) 마다의 공지
	public List<A.MMB> getPackageProducts() {
		return GetEquipCharManager().gmx();
	}

	public void getNotifications(string location, Action<List<A.ULB>> callback) {
		GetEquipCharManager().B(location, callback);
	}

	// 재료로 쓰는 유닛이 주는 경험치 표 (unit/levelup_material_exp) 를 받아 callback 에 준다
	public void addExpCallback(Action<Dictionary<string, int>> callback) {
		GetBattleManager().B(callback);
	}

	// 고른 아이템 (A.TBB 가 기억한다), 유닛에서 빼기, 팔 값, 팔기
	public void SelectUserItem(long userItemSeq) {
		GetBattleManager().glp(GetBattleManager().glu(userItemSeq));
	}

	public long GetSelectedUserItemSeq() {
		UserItem selected = GetBattleManager().gjy();
		return selected == null ? 0L : selected.USER_ITEM_SEQ;
	}

	public void ClearUnitItem(long userItemSeq, Action<A.VLB> callback) {
		GetBattleManager().H(userItemSeq, callback);
	}

	public void GetGoldForSellingItem(long userItemSeq, Action<A.SMB> callback) {
		GetBattleManager().C(userItemSeq, callback);
	}

	public void SellUnitItem(long userItemSeq, long ownerUnitSeq) {
		GetBattleManager().Q(userItemSeq, ownerUnitSeq);
	}

	// 유닛에 끼지 않은 아이템들, 아이템을 유닛의 자리에 끼기
	public List<UserItem> GetUnEquipItemList() {
		List<UserItem> list = new List<UserItem>();
		foreach (UserItem userItem in GetBattleManager().gjq()) {
			// OWNER_UNIT_SEQ 0 marks an item that no unit wears.
			if (userItem.OWNER_UNIT_SEQ == 0L) {
				list.Add(userItem);
			}
		}
		return list;
	}

	public void EquipItem(long userItemSeq, long unitSeq, int equipSlot, A.TBB.IZ callback) {
		GetBattleManager().B(userItemSeq, unitSeq, equipSlot, callback);
	}

	// 직업 (jobType) 이 같고 등급이 minRank, otherMinRank 이상인 유닛들: 아이템을 낄 수 있는 유닛
	public List<UnitInfo> getUnitList(int jobType, int minRank, int otherMinRank) {
		return GetBattleManager().C(jobType, minRank, otherMinRank);
	}

	// 아이템, 장신구를 유닛의 자리에 끼고, 목록을 다시 받은 뒤 callback 을 부른다
	public void requestEquipItem(long userItemSeq, long unitSeq, int equipSlot, Action<A.VLB> callback) {
		GetBattleManager().B(userItemSeq, unitSeq, equipSlot, callback);
	}

	public void requestEquipAcc(long userAccessorySeq, long unitSeq, int equipSlot, Action<A.VLB> callback) {
		GetBattleManager().C(userAccessorySeq, unitSeq, equipSlot, callback);
	}

	// 성장 화면: 결과로 찾는 레시피, 고른 장비 (종류, 번호, 장비 번호) 와 레시피를 A.TBB 가 기억한다
	public List<A.RecipeInfo> getRecipeByResult(string resultType, int resultIdx) {
		return GetStageManager().GetRecipesByResult(resultType, resultIdx);
	}

	public void updateSelectEquip(string type, int idx, long equipSeq) {
		GetBattleManager().B(type, idx, equipSeq);
	}

	public void updateSelectRecipe(A.RecipeInfo recipe) {
		GetBattleManager().B(recipe);
	}

	// 도감: 자리의 모든 아이템, 가져 본 아이템/장신구 번호들과 새로 얻은 것들 (A.TBB 가 가진다)
	public List<Item> getAllItemData(int slot) {
		return GetStageManager().GetItemsBySlot(slot);
	}

	public Dictionary<int, string> getMyAllNewItemList() {
		return GetBattleManager().glj();
	}

	public Dictionary<int, string> getMyAllNewCheckItem() {
		return GetBattleManager().glr();
	}

	public Dictionary<int, string> getMyAllNewAccList() {
		return GetBattleManager().gmc();
	}

	public Dictionary<int, string> getMyAllNewCheckAcc() {
		return GetBattleManager().gmg();
	}

	// 장비 표
	public ItemDataManager itemData = new ItemDataManager();

	// LoadLevel 의 다른 이름 (결과 화면들)
	public static void LoadScene(string levelName) {
		LoadLevel(levelName);
	}

	// getMyUnit 의 다른 이름들: 유닛 번호로 나의 유닛
	public UnitInfo getUnitBySeq(long unitSeq) {
		return getMyUnit(unitSeq);
	}

	public UnitInfo getUnitInfoFromUnitSeq(long unitSeq) {
		return getMyUnit(unitSeq);
	}

	// 로비 공지를 다시 읽을 때 내려 두는 이벤트 표시 여부
	public bool IsShowEvent;

	// 첫 진입일때 공지가 끝나면 퀘스트 팝업을 띄운다 (한 번만)
	public bool ShowFirstQuest = true;

	// 유닛 (영웅, 팀, 장비) 관리자 A.TBB 를 이 이름으로 부르는 곳들
	public static A.TBB getDataManager() {
		return GetBattleManager();
	}

	// 스테이지 정보가 바뀌었다는 알림 (AddView 로 듣는다)
	public const string msg_StageUpdated = "msg_StageUpdated";

	// 쿠폰 코드를 서버에 보낸다 (coupon/process), 결과는 A.VLB (RESULT, RESULT_CODE)
	public void processCoupon(string couponCode, A.MEB.ZBB callback) {
		GetEquipCharManager().C(couponCode, callback);
	}

	// 설정 표 (static option) 의 값을 결과 (A.VLB 의 STRING_VALUE) 로 넘긴다
	public void getIxmetroCSV(string key, A.MEB.ZBB callback) {
		A.VLB result = new A.VLB();
		result.STRING_VALUE = getIxmetroCSV(key);
		// A missing key and an empty value both give RESULT false.
		result.RESULT = !string.IsNullOrEmpty(result.STRING_VALUE);
		callback(result);
	}

	// 상점 (store_seq) 의 팝업 상품
	public A.StoreProductInfo getProductBySeq(int storeSeq, int productSeq) {
		return GetEquipCharManager().gov(storeSeq, productSeq);
	}

	// 재능 표의 한 줄
	public A.TalentInfo getTalentByIdx(int talentIdx) {
		return GetSpecialCharManager().B(talentIdx);
	}

	// 각성 스킬 표의 한 줄 (A.ZV 가 가진다)
	public A.JMB getAwakenSkillByIdx(int awakenSkillIdx) {
		return GetCharManager().gex(awakenSkillIdx);
	}

	// 잠시 쥐고 있는 값들
	public static TempData temp = new TempData();

	// 출석 화면이 떠 있는 동안 미뤄 둔 업적 알림: 화면이 닫히면 퀘스트 창을 띄운다
	private bool penddingAchievement;

	public bool isPenddingAchievement() {
		return penddingAchievement;
	}

	public void setPenddingAchievement(bool pendding) {
		penddingAchievement = pendding;
	}

	// 설정값 (GetSettings().getValue): 없으면 null
	public string getValue(string key) {
		return GetSetting(key, null);
	}

	// 우정 포인트 (F_PT) 는 재화에 있다: 재화를 서버에서 다시 받는다 (user_resource/resource)
	public void requestFriendPointUpdate() {
		GetEquipCharManager().B(A.MEB.VBB.C);
	}

	// 찾아간 친구의 유저 번호 (A.MV 의 setTargetUser 로 고른 유저)
	public long getSelectFriend() {
		return GetFriendUserDataMng().Fuid;
	}

	// 찾아간 친구의 받아 둔 팀들 (첫 번째가 방어 팀), 아직 받지 않았으면 null
	public List<List<UnitInfo>> getFriendTeam() {
		return GetFriendTeamDataMng().GetTeamCacheList();
	}

	public void getFriendTeamInfo(long friendUserSeq, Action<List<UnitInfo>> callback) {
		GetFriendTeamDataMng().FriendDefensiveTeam(friendUserSeq, callback);
	}

	// 우편함: 나의 재화 (영웅, 아이템 칸의 최대 수), 나의 영웅들, 아이템과 장신구의 수
	public static A.UserInfo GetUserMaximumData() {
		return GetEquipCharManager().gmp();
	}

	public static List<UnitInfo> GetHeroUnitInvenDatas() {
		return GetBattleManager().gkp();
	}

	public static int GetItemUnitInvenCount() {
		return GetBattleManager().M();
	}

	// 도우미 고르기: 친구의 영웅들 (unit/friend_unit_list), 사이드킥들, 오늘의 전설 영웅 (unit/legend_friend)
	public void GetFriendUnits(A.TBB.PZ callback) {
		GetBattleManager().B(callback);
	}

	public void GetFriendSidekicks(A.TBB.PZ callback) {
		GetBattleManager().C(callback);
	}

	public void GetLegendUnit(Action<A.LegendInfo> callback) {
		GetBattleManager().B(callback);
	}

	// 인벤토리 화면이 듣는 일: 정수 목록 (A.MEB), 장비, 장신구 (A.TBB), 제작 (레시피) 이 끝남 (A.TBB)
	public static class MESSAGE_LIST
	{
		public const A.MEB.WBB MESSENCE_UPDATE = A.MEB.WBB.C;
		public const A.TBB.HZ MEQUIP_UPDATE = A.TBB.HZ.H;
		public const A.TBB.HZ MACC_UPDATE = A.TBB.HZ.N;
		public const A.TBB.HZ MAKETRESET = A.TBB.HZ.O;
	}

	// 인벤토리: 자리 (SLOT) 의 나의 아이템들, 나의 장신구들, 나의 정수 하나 (없으면 null) 와 모두
	public List<UserItem> getUserItemListByType(int slot) {
		return GetBattleManager().gkx(slot);
	}

	public List<A.UserAccessory> userAccessoryList {
		get { return GetBattleManager().gjs(); }
	}

	public A.UserEssence getUserEssence(int essenceIdx) {
		return GetEquipCharManager().goq(essenceIdx);
	}

	public List<A.UserEssence> getUserEssenceList() {
		return GetEquipCharManager().gmu();
	}

	// 레시피의 재료로 고른 장비 (종류, 장비 번호): updateSelectEquip 로 A.TBB 에 적은 것
	public string selected_mat_type {
		get { return GetBattleManager().glh(); }
	}

	public long selected_mat_seq {
		get { return GetBattleManager().gme(); }
	}

	// 훈련 중인 영웅의 훈련 (없으면 null): A.TBB 가 unit/training_list 로 받아 둔다
	public A.UserTraining getTrainingData(long unitSeq) {
		return GetBattleManager().glx(unitSeq);
	}

	// 도감: 장신구 표의 모든 장신구
	public List<A.BMB> getAllAccData() {
		return GetStageManager().GetAccessoryList();
	}

	// 장신구 (표의 번호) 를 낄 수 있는 유닛들: 등급이 장신구의 등급 이상인 영웅
	public List<UnitInfo> getUnitListByAcc(int accessoryIdx) {
		return GetBattleManager().glo(getAccessoryDB(accessoryIdx).GRADE);
	}

	// 기다리는 것 (새로 낄 수 있는 장비 따위) 의 수를 다시 세게 한다: A.TBB 가 그 알림을 듣는 화면들에 알린다
	public static class WAITING_LIST
	{
		public const A.TBB.GZ UNIT_EQUIP = A.TBB.GZ.I;
	}

	public void refreshWaitingCount(A.TBB.GZ type) {
		GetBattleManager().B(type);
	}

	// 장비 성장 화면에 넘길 아이템을 잠시 쥔다 (A.TBB 가 기억한다)
	public void UpgradeTempItemInventorySlot(UserItem userItem) {
		GetBattleManager().C(userItem);
	}

	// 유닛 하나를 서버에서 다시 받아 (unit/info) A.TBB 의 것을 바꾼다
	public void reloadUnit(long unitSeq) {
		GetBattleManager().B(unitSeq, new Action<UnitInfo>(delegate(UnitInfo unit) {
			// A null reply leaves the stored unit as it is.
			if (unit != null) {
				GetBattleManager().B(unit);
			}
		}));
	}

	// 상점 팝업에서 고른 패키지 상품: GetBuyInfo 로 고르고 RequestPayment 로 결제한다
	private A.MMB buyInfo;

	// 패키지 목록 (A.MEB 가 받아 둔 store/package_list) 에서 상품 번호 PRODUCT_IDX 의 상품을 골라 돌려준다. 없으면 null
	public A.MMB GetBuyInfo(int productIdx) {
		// Cleared first, so a failed lookup also drops the previous choice, and RequestPayment
		// will then refuse.
		buyInfo = null;
		List<A.MMB> packages = GetEquipCharManager().gmx();
		if (packages != null) {
			foreach (A.MMB product in packages) {
				if (product.PRODUCT_IDX == productIdx) {
					buyInfo = product;
					break;
				}
			}
		}
		return buyInfo;
	}

	// 고른 상품의 결제를 시작한다 (스토어와 서버의 결제는 A.FX 가 한다). requestName 은 로그에 남는다
	public void RequestPayment(string requestName) {
		// Without a selected product, nothing is bought and only a log line is written.
		if (buyInfo == null) {
			GameLog.Trace(requestName + " : no product");
			return;
		}
		GameLog.Trace(requestName + " : " + buyInfo.PRODUCT_ID);
		GetFirebaseManager().B(buyInfo);
	}

	// 인벤토리: 고른 장비와 장신구 (A.TBB 가 기억하는 것) 를 모두 놓는다 (레시피가 끝난 뒤 목록이 다시 고른다)
	public void unselectAll() {
		GetBattleManager().glp(null);
		GetBattleManager().glz(null);
	}

	// 나의 유닛 모두 (A.TBB 가 가진다)
	public List<UnitInfo> getUnitInfoList() {
		return GetBattleManager().gls();
	}

	// 레전드 유닛 ("영웅번호_직업번호", A.LegendInfo.LEGEND_ID): 랭크 6, 레벨 30, 스킬은 직업과 그 앞 직업들의 것, 장비는 다 넣는다
	public UnitInfo GetLegendUnitById(string legendId) {
		// The id must be "heroIdx_jobIdx". A missing part throws IndexOutOfRangeException, and a
		// non-numeric part throws FormatException.
		string[] ids = legendId.Split('_');
		int heroIdx = Convert.ToInt32(ids[0]);
		int jobIdx = Convert.ToInt32(ids[1]);
		UnitInfo unit = GetStageManager().ggz(heroIdx);
		if (unit == null) {
			return null;
		}
		unit.IS_LEGEND = true;
		unit.HERO_IDX = heroIdx;
		unit.JOB_IDX = jobIdx;
		unit.LEVEL = 30;
		unit.RANK = 6;
		unit.TALENT_LV = 10;

		A.SNB job = GetCharManager().gey(jobIdx);
		unit.ACTIVE_SKILL_IDX = job.ACTIVE_SKILL_IDX;
		unit.ACTIVE_SKILL_LV = 10;
		unit.PASSIVE_SKILL_4_IDX = job.PASSIVE_SKILL_IDX;
		unit.PASSIVE_SKILL_4_LV = 10;
		// Walks up the job chain through gew, at most three steps, filling passive slots 3, then
		// 2, then 1. It stops at the first null, and higher slots keep what ggz gave.
		job = GetCharManager().gew(job.JOB_IDX);
		if (job != null) {
			unit.PASSIVE_SKILL_3_IDX = job.PASSIVE_SKILL_IDX;
			job = GetCharManager().gew(job.JOB_IDX);
		}
		if (job != null) {
			unit.PASSIVE_SKILL_2_IDX = job.PASSIVE_SKILL_IDX;
			job = GetCharManager().gew(job.JOB_IDX);
		}
		if (job != null) {
			unit.PASSIVE_SKILL_1_IDX = job.PASSIVE_SKILL_IDX;
		}

		// Fixed items exist only for JOB_TYPE 1 to 5. Any other job type keeps the items ggz gave.
		if (unit.JOB_TYPE == 1) {
			unit.ITEM_IDX_1 = 6;
			unit.ITEM_IDX_2 = 41;
			unit.ITEM_IDX_3 = 76;
			unit.ITEM_IDX_4 = 111;
		}
		if (unit.JOB_TYPE == 2) {
			unit.ITEM_IDX_1 = 13;
			unit.ITEM_IDX_2 = 48;
			unit.ITEM_IDX_3 = 83;
			unit.ITEM_IDX_4 = 118;
		}
		if (unit.JOB_TYPE == 3) {
			unit.ITEM_IDX_1 = 20;
			unit.ITEM_IDX_2 = 55;
			unit.ITEM_IDX_3 = 90;
			unit.ITEM_IDX_4 = 125;
		}
		if (unit.JOB_TYPE == 4) {
			unit.ITEM_IDX_1 = 27;
			unit.ITEM_IDX_2 = 62;
			unit.ITEM_IDX_3 = 97;
			unit.ITEM_IDX_4 = 132;
		}
		if (unit.JOB_TYPE == 5) {
			unit.ITEM_IDX_1 = 34;
			unit.ITEM_IDX_2 = 69;
			unit.ITEM_IDX_3 = 104;
			unit.ITEM_IDX_4 = 139;
		}
		return unit;
	}

	// 한 랭크의 강화 (빌드업) 경험치 (StageManager 의 경험치 표): 재료로 주는 것, 성장 포인트 하나에 드는 것
	public int BuildupPtPerSingleRank(int rank) {
		return (int)GetStageManager().C(rank);
	}

	// 고른 유닛 (강화, 진화의 대상: A.TBB 가 기억한다)
	public long getSelectUnitSeq() {
		return GetBattleManager().gll();
	}

	// 영웅 정보 (UnitInfoController): 훈련, 스킬 레벨, 팀, 회원포인트 교환 (A.TBB 가 한다)
	public A.UserTraining getCardTrainingInfoByUnitSeq(long unitSeq) {
		return getTrainingData(unitSeq);
	}

	// 유닛 하나를 서버에서 다시 받아 (unit/info), 가진 것보다 새것 (STATUS_AT 이 나중) 이면 나의 유닛에 넣는다
	public void checkUnitInfo(long unitSeq) {
		GetBattleManager().B(unitSeq, delegate(UnitInfo unit) {
			UnitInfo mine = getUnitBySeq(unitSeq);
			// STATUS_AT is compared as plain strings. The newer check holds only while both use
			// the same fixed-width format with the most significant part first. A unit not held
			// yet is always taken.
			if (unit != null && unit.UNIT_SEQ == unitSeq && (mine == null || string.CompareOrdinal(unit.STATUS_AT, mine.STATUS_AT) > 0)) {
				setUnit(unit);
			}
		});
	}

	public void getUnityBySeq(long unitSeq, Action<UnitInfo> callback) {
		GetBattleManager().B(unitSeq, callback);
	}

	public void setUnit(UnitInfo unit) {
		GetBattleManager().B(unit);
	}

	public void levelupSkill(string skillType, long unitSeq, Action<A.EssenceResult> callback) {
		GetBattleManager().B(skillType, unitSeq, callback);
	}

	public void levelupSkill(UnitInfo unit, Action<A.EssenceResult> callback) {
		GetBattleManager().B(unit, callback);
	}

	// 알림을 다시 보낸다: A.TBB 의 GZ.D 는 알림 (Notice.INITIALIZE, HZ.D) 을 듣는 곳들에 알린다
	public void updateNoticeData(A.TBB.HZ notice) {
		GetBattleManager().B(A.TBB.GZ.D);
	}

	public void loadList(Action<A.VLB> callback) {
		GetBattleManager().B(callback);
	}

	public List<UnitInfo> getListATTACK_TEAM() {
		return get_lobby_team_unit_list();
	}

	public void setOutFromAttackTeam(long unitSeq, Action<A.VLB> callback) {
		GetBattleManager().E(unitSeq, callback);
	}

	// 자리를 바꿀 팀의 유닛 (팀 카드의 setPositionMarker, selectMember 가 glm 으로 읽는다)
	public void setAttackTeamChangeUnit(UnitInfo unit) {
		GetBattleManager().E(unit);
	}

	public void setAttackTeamUnitValueBySeq(UnitInfo unit, UnitInfo value) {
		GetBattleManager().O(unit, value);
	}

	public int getUnitApoint(long unitSeq) {
		return GetBattleManager().gly(unitSeq);
	}

	public void apointUnit(List<long> unitSeqs, Action<A.VLB> callback) {
		GetBattleManager().C(unitSeqs, callback);
	}

	// 고른 유닛의 정보를 최신으로 (UnitSimpleInfoController)
	public void MODIFY_UNIT_INFO(long unitSeq) {
		checkUnitInfo(unitSeq);
	}

	public A.KNB get_hero_info_by_id(int heroIdx) {
		return GetHeroData(heroIdx);
	}

	// 게임의 설정값 (영웅 가방 확장 칸 수, 최대 칸 수)
	public A.GlobalData.DefaultConfig INGAME_CONTENTS {
		get { return getFixedDataTable(); }
	}

	// 재화를 바꾼다 (서버가 이미 뺀 값을 화면에도): A.MEB 가 가진 재화
	public void updateCostInfo(string resourceType, int amount) {
		GetEquipCharManager().B(resourceType, amount);
	}

	// 아이템 (type, idx) 이 떨어지는 곳 (StageManager 의 드롭 표): 스테이지, 보스, 뽑기 상점, 아레나 보상
	public static List<CT.DropInfo> GetMapDropData(string type, int idx) {
		return GetStageManager().GetMapDrops(type, idx);
	}

	public static List<CT.StageBossDrop> GetStageBossDropData(string type, int idx) {
		return GetStageManager().GetBossDrops(type, idx);
	}

	public static A.StoreFlags GetStoreInfo(string type, int idx) {
		return GetStageManager().GetStoreDrops(type, idx);
	}

	public static bool HasLeagueReward(string type, int idx) {
		return GetStageManager().IsLeagueRewardDrop(type, idx);
	}

	// 화면의 이벤트 (EnumDefine.eEventType) 와 고른 장비: getInstance2() 는 이 관리자. setListener 로 듣고, callEvent 로 같은 이름의 이벤트를 듣는 화면을 부른다
	public delegate void EventCallBackDelegate();

	// 고른 아이템, 장신구는 A.TBB 가 기억하는 것 (SelectUserItem, SelectUserAccessory): 영웅에 끼우는 목록이 그것을 읽는다
	public long NowSelItemSeq {
		get { return GetSelectedUserItemSeq(); }
		set { SelectUserItem(value); }
	}

	public long NowSelAccSeq {
		get { return GetSelectedUserAccessorySeq(); }
		set { SelectUserAccessory(value); }
	}

	public string NowSelLayerName = string.Empty;

	public static MainDataManager getInstance2() {
		return instance;
	}

	public void setListener(EnumDefine.eEventType type, GameObject owner, EventCallBackDelegate callback) {
		Subscribe(type, owner, delegate() {
			callback();
		});
	}

	public void callEvent(EnumDefine.eCallEventType type) {
		NotifyView(type);
	}

	// A.MEB 에 다시 받을 것을 알린다 (EventType.INVEN_CHAGE: 재화)
	public void sendEvent(A.MEB.VBB type) {
		GetEquipCharManager().B(type);
	}

	// 아이템 가방의 크기 (UserInfo.ITEM_COUNT)
	public int getInvenMax() {
		return getUserInfo().ITEM_COUNT;
	}

	// 채팅 소켓 (GameCore.SocketManager): 인증이 끝나면 유저 번호를 저장하고, 로컬 푸시는 설정 LOCAL_PUSH 가 "N" 이 아니면 받으며,
	// 접속을 끊으며 객체도 치울 때 (Disconnect(true)) 이 객체를 없앤다
	public void addUData() {
		PlayerPrefsUtil.SetString("USERSEQ", GameCore.SocketManager.GetUserSeq().ToString(), false, true);
	}

	public bool getLocalPushFlag() {
		// The default is "Y", and only the exact value "N" turns local push off.
		return GetSetting("LOCAL_PUSH", "Y") != "N";
	}

	public void DestroyBomberMan() {
		Destroy(gameObject);
	}

	// 뽑기 (A.MEB 가 상품을 가진다): 상품의 뽑기 종류 (summon_list 의 SUMMON_TYPE), 상품 하나를 다시 받기, 상품 목록을 다시 받기
	public A.SummonInfo getSummonType(string summonType) {
		return GetStageManager().SummonByType(summonType);
	}

	public void getSummonProduct(string targetKey, Action<A.SummonProductInfo> callback) {
		GetEquipCharManager().C(targetKey, callback);
	}

	public void reset_summon_cache() {
		GetEquipCharManager().Q();
	}

	// 한 번 뽑기 (store/set_summon_product), 여러 번 뽑기 (store/set_summon_pack)
	public void doSummon(string targetKey, bool isFree, bool isTutorial, Action<A.RankRewardResult> callback) {
		GetEquipCharManager().B(targetKey, isFree, isTutorial, callback);
	}

	public void doSummonPack(string targetKey, Action<A.RankRewardResult[]> callback) {
		GetEquipCharManager().B(targetKey, callback);
	}

	// 가방 안의 아이템 수 (A.TBB 가 가진다)
	public int getItemInventoryCount() {
		return GetBattleManager().gjq().Count;
	}

	// 다음 VIP 등급에 이르는 누적 충전 보석 (없으면 최고 등급)
	public A.GemPriceInfo getVipInfoForNextLevel(int vipLv) {
		return GetStageManager().VipPrice(vipLv);
	}

	// 사용자 정보를 서버에서 다시 받는다 (USER_INFO: 로그인 정보)
	public void RequestEntry(UserDataManager.RequestType type) {
		// The two checks are independent, and any other type does nothing.
		if (type == UserDataManager.RequestType.USER_INFO) {
			getUserDataFromServer();
		}
		if (type == UserDataManager.RequestType.VIP_AWARD) {
			GetEquipCharManager().B(A.MEB.VBB.C);
		}
	}

	// 그 리그 (콘텐츠 열림 키, LeagueRuleManager) 를 할 수 있는지: 열렸으면 MainViewController.enterArena 가 리그로 들어간다
	public bool IsLeaguePlaying(string leagueType) {
		return GetStageManager().gie(leagueType, 1);
	}

	// 아레나: 쌓인 일 (RequestAction) 을 이 프레임을 기다리지 않고 지금 한다
	public static void update() {
		HandleActions();
	}

	// 영웅 (heroes): 영웅의 아이템 칸 (HeroItemSlotController) 이 보여 줄 장비를 고른다 (A.TBB 가 기억한다, 장비 화면이 읽는다)
	public static MainDataManager getInventoryProtocol() {
		return instance;
	}

	public void equipItem(UserItem userItem) {
		GetBattleManager().glp(userItem);
	}

	// 영웅 (heroes): 영웅 수 (UnitCountController): 사용자 정보 (UserData), 나의 영웅들, 영웅 목록이 바뀔 때 (A.TBB 가 알린다)
	public static UserData UserInstance {
		get { return getUserData(); }
	}

	public List<UnitInfo> getUnitOwnedList() {
		return GetBattleManager().gkp();
	}

	public void AddEventHandler(A.TBB.HZ trigger, GameObject owner, A.TBB.IZ callback) {
		addListener(trigger, owner, callback);
	}

	// 일일 던전 (equip): 전투에 들어가기 전에 적는 것, 돌아올 수 있는가와 돌아올 메뉴
	private bool canBack;
	private EM.MainMenuType backMenu;

	public void setCanBack(bool canBack) {
		this.canBack = canBack;
	}

	public void setBackMenu(EM.MainMenuType backMenu) {
		this.backMenu = backMenu;
	}

	// 장비와 아이템 (items): 영웅의 장비 자리 화면 (UnitEquipInfoController) 이 부르는 이름들, 모두 A.TBB 와 StageManager 의 것
	public void AddEventListener<T>(T code, GameObject owner, A.TBB.IZ callback) where T : MainEvent {
		addListener(code.trigger, owner, callback);
	}

	public UserItem GetUserItem(long userItemSeq) {
		return getUserItem(userItemSeq);
	}

	public A.UserAccessory GetUserAccessory(long userAccessorySeq) {
		return getUserAccessoryBySeq(userAccessorySeq);
	}

	// 영웅의 직업과 자리에 맞고 등급이 영웅 이하인, 그 영웅이 끼지 않은 아이템들; 등급이 rank 이하인 장신구들
	public List<UserItem> GetOtherJobItemList(UnitInfo unit, int slotIdx) {
		return GetBattleManager().B(unit, slotIdx);
	}

	public List<A.UserAccessory> GetEquipBoxList(int rank) {
		return GetBattleManager().gky(rank);
	}

	// 그 장비 (종류, 번호) 를 재료로 쓰는 레시피들 (올라갈 곳); 영웅의 자리에 낄 수 있는 장비들; 영웅이 만들 수 있는 장신구들
	public List<A.RecipeInfo> GetItemsUpgradeList(string srcType, int srcIdx) {
		return GetStageManager().B(srcType, srcIdx);
	}

	public List<Item> GetItemRecipeList(UnitInfo unit, int slotIdx) {
		return GetStageManager().B(unit, slotIdx);
	}

	public List<A.BMB> GetItemsUpgradeList(UnitInfo unit) {
		return GetStageManager().getCraftListByUserAccessory(unit);
	}

	// 끝난 제작 (recipe/do_recipe): 만든 것의 종류 ("ITEM", "ACCESSORY") 와 번호, 고른 레시피 (A.TBB 가 기억한다)
	public string GetCurrentRecipe() {
		return GetBattleManager().gks();
	}

	public long GetCurrentRecipeTargetSeq() {
		return GetBattleManager().glt();
	}

	public A.RecipeInfo GetCurrentRecipeData() {
		return GetBattleManager().gkd();
	}

	public void SetCurrentRecipeData(A.RecipeInfo recipe) {
		GetBattleManager().B(recipe);
	}

	public void ClearCurrentRecipeData() {
		GetBattleManager().S();
	}

	// 아이템, 장신구를 영웅의 자리에 낀다 (item/add_unit, accessory/add_unit), 뺀다 (item/clear_unit_item, accessory/clear_unit_accessory):
	// 목록을 다시 받은 뒤 callback 을 부른다 (화면은 답의 내용을 읽지 않는다)
	public void ITEM_EQUIP_C002(long userItemSeq, long unitSeq, int equipSlot, Action<JsonData> callback) {
		GetBattleManager().B(userItemSeq, unitSeq, equipSlot, delegate(A.VLB result) { callback(null); });
	}

	public void ACCESSORY_EQUIP_C002(long userAccessorySeq, long unitSeq, int equipSlot, Action<JsonData> callback) {
		GetBattleManager().C(userAccessorySeq, unitSeq, equipSlot, delegate(A.VLB result) { callback(null); });
	}

	public void ITEM_EQUIP_C001(long userItemSeq, Action<JsonData> callback) {
		GetBattleManager().H(userItemSeq, delegate(A.VLB result) { callback(null); });
	}

	public void ACCESSORY_EQUIP_C001(long userAccessorySeq, Action<JsonData> callback) {
		GetBattleManager().I(userAccessorySeq, delegate(A.VLB result) { callback(null); });
	}

	// 장비와 아이템 (items): 아이템 정보 팝업 (ItemInfoPopupController) 과 가방 목록 (ItemListController) 이 부르는 이름들
	public delegate void OnEvent();

	public void AddEvent(A.TBB.HZ trigger, GameObject owner, OnEvent callback) {
		addListener(trigger, owner, delegate() { callback(); });
	}

	// 보여 주는 아이템 (A.TBB 가 기억하는 고른 아이템), 영웅의 아이템 칸이 고른 아이템 (찾아간 친구의 영웅의 것도)
	public void setUserItem(long userItemSeq) {
		SelectUserItem(userItemSeq);
	}

	public long getUserItemSeq() {
		return GetSelectedUserItemSeq();
	}

	public UserItem getVisitUserItem() {
		return GetBattleManager().gjy();
	}

	// 나의 재화와 가방 (A.UserInfo: ITEM_COUNT, GOLD, GEM, TICKET), 가방 안의 아이템 수
	public A.UserInfo getQuestMainMenuInfo() {
		return getUserInfo();
	}

	public int getUserItemCount() {
		return getItemInventoryCount();
	}

	public A.YNB getLeagueInfo(int leagueIdx) {
		return GetStageManager().ghe(leagueIdx);
	}

	// 장비 상점의 아이템을 산다 (store/buy_item), 팔 값을 묻는다 (item/sell_cost), 성장 화면에 넘길 아이템
	public void buyItem(int productItemSeq, A.MEB.ZBB callback) {
		GetEquipCharManager().D(productItemSeq, callback);
	}

	public void confirmSellUserItem(long userItemSeq, Action<A.SMB> callback) {
		GetGoldForSellingItem(userItemSeq, callback);
	}

	public void setSelectedBagItemInfo(UserItem userItem) {
		UpgradeTempItemInventorySlot(userItem);
	}

	// 나의 유닛 하나 (가방 목록이 장착한 아이템을 가린다), 나의 아이템 모두 (A.TBB 가 가진다)
	public UnitInfo getUserInfo(long unitSeq) {
		return getMyUnit(unitSeq);
	}

	public List<UserItem> getUserItemList() {
		return GetBattleManager().gjq();
	}

	// 테마 (기기에 적은 "THEME") 의 스테이지들에서 떨어지는 아이템들 (DropItemListController): StageManager 의 드롭 표
	public delegate void _getStageItems(List<Item> itemList);

	public void GetStageItems(int theme, _getStageItems callback) {
		callback(GetStageManager().GetThemeDropItems(theme));
	}

	// 장비 (equip): 장비 성장 화면 (ItemUpgradeController) 의 관리자들, 영웅에 끼울 장비의 자리
	public static UnitDataManager getUnitDataManager() {
		return new UnitDataManager(GetBattleManager());
	}

	public static UserDataManager getUserDataManager() {
		return new UserDataManager();
	}

	// 영웅의 고른 장비 (SelectUserItem) 가 낀 자리: 그 자리에 다른 장비를 낀다 (UnitItemController.changeEquip)
	public int GetSelectedEquipSlot() {
		UserItem selected = GetBattleManager().gjy();
		// 0 when no item is selected.
		return selected == null ? 0 : selected.SLOT;
	}

	// 영웅 (heroes): 지금 보이는 화면 (StatusController 가 화면이 켜질 때 적는다: "LOBBY"…)
	private string myViewStatus = string.Empty;

	public void SetMyViewStatus(string status) {
		myViewStatus = status;
	}

	// 영웅 (heroes): 유저가 깬 가장 높은 스테이지 (테마들의 진행 theme/user_theme 의 STAGE): 전직이 튜토리얼 퀘스트인가 (NewJobChangeTreeController)
	public int getStageMaxIndex() {
		// 0 when no theme has a clear record.
		int maxStage = 0;
		foreach (A.ThemeInfo theme in GetQuestManager().B()) {
			A.StageClearInfo clear = GetEquipCharManager().gon(theme.THEME);
			if (clear != null && clear.STAGE > maxStage) {
				maxStage = clear.STAGE;
			}
		}
		return maxStage;
	}

	// 로비 (lobby): 전역 데이터 (A.GlobalData, 게임의 표들): StageManager 가 가지고 받는다
	public static A.GlobalData GetGlobalData() {
		return GetStageManager().globalData;
	}
}
