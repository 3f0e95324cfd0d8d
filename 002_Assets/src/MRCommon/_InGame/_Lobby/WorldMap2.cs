/*
 * Shows a defensive team's heroes as pieces that wander along a horizontal strip of the lobby
 * world map, in either the player's own lobby or a friend's. Awake and Start load lobby data and
 * call UpdateTeam, which rebuilds one piece and one WalkingState per hero. Update then handles
 * touches and clicks, steps every piece, and hands UpdateTeamTurning to the touch controller,
 * which drives each hero's idle, walk and stop cycle. Team changes can set needUpdateTrun, which
 * Update consumes while apkStateController is active. The class also sets theme and base-camp
 * backgrounds, logs SHA-1 hashes of two packaged binaries, and forwards clipboard and payment
 * callbacks.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using LitJson2;
using System.Security.Cryptography;
using System.Text;

using A;
using GameCore;

public sealed partial class WorldMap2 : TeamCommon
{
	/// <summary>
	/// STOP is a pause: a touched hero, or an idle hero that rolled "stay", sits in STOP until its
	/// current action ends, then picks a new walk.
	/// </summary>
	private enum STATE
	{
		IDLE			= 0,
		WALKING			= 1,
		STOP			= 2
	}

	/// <summary>
	/// Per-hero movement state. While WALKING, currentTime is a signed turn count: positive walks
	/// right, negative walks left, and each turn moves it one step toward zero. While IDLE it
	/// counts down the turns left to wait.
	/// </summary>
	private sealed class WalkingState
	{
		public STATE state = STATE.IDLE;
		public int currentTime = 0;

		//	walkingTime = (destination - current) / speed
		public int speed;
		public readonly int minBound;
		public readonly int maxBound;

		public WalkingState(int speed, int minBound, int maxBound)
		{
			this.state = STATE.IDLE;
			this.currentTime = 0;

			this.speed = speed;
			this.minBound = minBound;
			this.maxBound = maxBound;
		}
	}

	/// <summary>
	/// World-space limits of the strip. They are scaled by 1000 into the integer positions used by
	/// pieces, so -3.0 and 3.0 become -3000 and 3000.
	/// </summary>
	public float worldBoundLeft = -3.0f;
	public float worldBoundRight = 3.0f;

	public float worldSpeedFactor = 1.0f;

	public float idleMin = 0.0f;
	public float idleMax = 3.0f;
	public GameObject teamLayer;

	public bool isFriendLobby;
	public GameObject kakaoInviteObject;
	public GameObject friendListObject;
	public GameObject configPanelObject;
	public float overlapBound;

	private UserDataMng userDataMng;
	private MapTouchController mapTouchController;
	private bool needUpdateTrun;
	/// <summary>
	/// Kept in step with unitList. Both are cleared and refilled together in
	/// DisplayDefensiveCharacter, so every piece has exactly one WalkingState.
	/// </summary>
	private Dictionary<UnitPiece, WalkingState> walkingStates = new Dictionary<UnitPiece, WalkingState>();

	public TeamSetting teamSetting = new TeamSetting();

	// 앱이 앞에 있는 동안 켜져 있는 오브젝트 (꺼져 있으면 영웅들을 세워 둔다)
	public GameObject apkStateController;
	private List<PieceObject> unitList = new List<PieceObject>();

	// Use this for initialization
	void Awake()
	{
		// The same choice of parent (teamLayer, or this object when it is unset) is reused when
		// hero objects are created.
		base.CreateRoot( teamLayer == null ? this.gameObject : teamLayer );

		mapTouchController = new MapTouchController( 30 );

		// In a friend lobby userDataMng stays null, so only the non-friend branch of UpdateTeam
		// may use it.
		if( isFriendLobby == false )
		{
			userDataMng = MainDataManager.GetUserDataMng();
			userDataMng.AddEventListener( UserDataMng.METHOD.TEAM_SETTING_UPDATE, this.gameObject, OnUpdateSetting );
		}
	}

	void OnEnable()
	{
		if( isFriendLobby )
		{
		}
		else
		{
			string bgType = MainDataManager.GetSelectedTheme().GetBGType();
			GameObject obj = GameObject.Find("Camera_for_Theme");
			LobbyBgController camera_for_theme = Util.GameExtensions.GetOrAddComponent<LobbyBgController>(obj);
			// An empty or "LOBBY" background type shows the player's base camp; any other theme is
			// drawn by drawLast.
			if(bgType == string.Empty || bgType == "LOBBY")
			{
				camera_for_theme.SetUserBaseCamp();
			}
			else
			{
				camera_for_theme.drawLast();
			}
		}
	}

	// Use this for initialization
	IEnumerator Start()
	{
		// Data is prepared and lobby data loaded first, and one frame is yielded before the base
		// camp and team that depend on it are drawn.
		GameDataLoader.Prepare();
		MainDataManager.instance.LoadLobbyData();
		yield return null;
		RequestOfflineBaseCampInfo();
		UpdateTeam();
		StartCoroutine(checkHash());
	}

	// 월드로 돌아왔을 때 (WorldmapDisplayController): 기지와 팀을 다시 그린다
	public void InitWorld()
	{
		// Outside a friend lobby this call returns at once, so only the team is redrawn.
		RequestOfflineBaseCampInfo();
		UpdateTeam();
	}

	// 월드를 떠날 때: 걷던 영웅들을 제자리에 세운다
	public void OutWorld()
	{
		// With the timer at zero, each hero makes a new idle-or-walk choice on its next turn.
		foreach( KeyValuePair<UnitPiece, WalkingState> element in walkingStates)
		{
			element.Value.state = STATE.IDLE;
			element.Value.currentTime = 0;
		}
	}

	public void OnSelectTeam()
	{
		if(gameObject.activeInHierarchy == false)
		{
			needUpdateTrun = true;
		}
		else
		{
			UpdateTeam();
		}
	}

	/// <summary>
	/// Reads classes.dex and Assembly-CSharp.dll from inside the Android package through jar:file
	/// URLs and logs each file's SHA-1 as 40 lowercase hex characters. The hashes are only logged,
	/// never compared.
	/// </summary>
	IEnumerator checkHash()
	{
		string prefix = "jar:file://";	//	Android

		string sharedPath = "!/";
		string filename = "classes.dex";
		string url = prefix + Application.dataPath + sharedPath + filename;
		
		WWW www;
		
		www = new WWW(url);
	
		yield return www;
		SHA1CryptoServiceProvider sha1CryptoServiceProvider = new SHA1CryptoServiceProvider();
		byte[] array;
		try
		{
			array = sha1CryptoServiceProvider.ComputeHash(www.bytes);
		}
		finally
		{
			if (sha1CryptoServiceProvider != null)
			{
				((IDisposable)sha1CryptoServiceProvider).Dispose();
			}
		}
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = 0; i < array.Length; i++)
		{
			byte b = array[i];
			stringBuilder.Append(b.ToString("x2"));
		}
		GameLog.Print("sha1sum("+filename+") = " + stringBuilder.ToString());

		www.Dispose();


		sharedPath = "!/assets/bin/Data/Managed/";

		filename = "Assembly-CSharp.dll";
		url = prefix + Application.dataPath + sharedPath + filename;
		
		www = new WWW(url);
		
		yield return www;
		sha1CryptoServiceProvider = new SHA1CryptoServiceProvider();
		try
		{
			array = sha1CryptoServiceProvider.ComputeHash(www.bytes);
		}
		finally
		{
			if (sha1CryptoServiceProvider != null)
			{
				((IDisposable)sha1CryptoServiceProvider).Dispose();
			}
		}
		stringBuilder = new StringBuilder();
		for (int i = 0; i < array.Length; i++)
		{
			byte b = array[i];
			stringBuilder.Append(b.ToString("x2"));
		}
		GameLog.Print("sha1sum("+filename+") = " + stringBuilder.ToString());
		www.Dispose();
	}

	public void UpdateTeam()
	{
		if(isFriendLobby)
		{
			LoadFriendTeamData();
		}
		else
		{
			DisplayDefensiveCharacter( userDataMng.GetDefensiveTeam() );
		}
	}

	private void LoadFriendTeamData()
	{
		long fuid = MainDataManager.GetFriendUserDataMng().Fuid;

		// A zero friend id is replaced by 1 before any request is made.
		if(fuid == 0)
			fuid = 1;
		
		List<List<UnitInfo>> cacheList = MainDataManager.GetFriendTeamDataMng().GetTeamCacheList();

		// With no cached teams the team is fetched and drawn in the callback; otherwise the first
		// cached team is drawn at once.
		if(cacheList == null)
		{
			MainDataManager.GetFriendTeamDataMng().FriendDefensiveTeam( fuid, DisplayDefensiveCharacter );
		}
		else
		{
			DisplayDefensiveCharacter( cacheList[ 0 ] );
		}
	}

	// 방어 팀 영웅들을 맵 위에 나란히 세우고, 걸어 다니게 한다
	private void DisplayDefensiveCharacter( List<UnitInfo> team )
	{
		// Old hero objects are destroyed before rebuilding. A null team leaves the map empty.
		foreach( PieceObject piece in unitList )
		{
			Destroy( piece.gameObject );
		}
		unitList.Clear();
		walkingStates.Clear();
		if( team == null ) return;

		int minBound = (int)(worldBoundLeft * 1000);
		int maxBound = (int)(worldBoundRight * 1000);
		// Speed is at least 1, so the divisions in UpdateTeamTurning never divide by zero.
		int speed = Mathf.Max( 1, (int)(10 * worldSpeedFactor) );
		for( int i = 0; i < team.Count; i++ )
		{
			GameObject obj = new GameObject( "Unit_" + i );
			obj.transform.parent = (teamLayer == null ? this.gameObject : teamLayer).transform;
			SR.B( team[i], obj, true );
			// Heroes are spaced evenly inside the bounds. With bounds of ±3000 and three heroes,
			// positions are -1500, 0 and 1500.
			int position = minBound + (maxBound - minBound) * (i + 1) / (team.Count + 1);
			UnitPiece piece = new UnitPiece( team[i], obj, position );
			unitList.Add( piece );
			walkingStates.Add( piece, new WalkingState( speed, minBound, maxBound ) );
		}
	}

	private void DisplayDefensiveCharacter( Vector2 touchPos )
	{
		GameObject camera = GameObject.Find( "Camera_for_Hero" );
		if( camera == null ) return;

		Vector3 touchedPoint2 = camera.camera.ScreenToWorldPoint( touchPos );
		
		foreach( KeyValuePair<UnitPiece, WalkingState> element in walkingStates)
		{
			Vector3 charPos = element.Key.piecePhsObject.GetPosition();
			Bounds collider = element.Key.piecePhsObject.GetColliderBounds();
			// The ray is built in coordinates relative to the character and starts at the lowest
			// possible z, pointing forward, so it crosses the collider bounds whenever the touch
			// lies over them.
			Ray ray = new Ray( new Vector3(touchedPoint2.x - charPos.x, touchedPoint2.y - charPos.y, float.MinValue), Vector3.forward );

			if( !collider.IntersectRay( ray ) )
			{
				continue;
			}
			
			GameLog.Print( "touched = " + element.Key.animationName );

			// Every hero under the touch stops; UpdateTeamTurning resumes walking only after its
			// action has finished.
			element.Value.state = STATE.STOP;
		}
	}
	void Update()
	{	
		if(needUpdateTrun == true &&
		   apkStateController.gameObject.activeInHierarchy == true)
		{
			needUpdateTrun = false;
			UpdateTeam();
			// The refresh takes the whole frame; input and movement resume on the next frame.
			return;
		}

		if( Input.touchCount > 1 )
		{
			DisplayDefensiveCharacter( Input.touches[0].position );
		}

		if (Input.GetMouseButtonDown(0))
		{
			DisplayDefensiveCharacter( (Vector2)Input.mousePosition );
		}


		if(!apkStateController.activeInHierarchy)
		{
			foreach( KeyValuePair<UnitPiece, WalkingState> element in walkingStates)
			{
				element.Value.state = STATE.IDLE;
				// Hidden heroes stand still, and after the app comes back they idle for 30 turns
				// before choosing again.
				element.Value.currentTime = 30;
				element.Key.SetAnimation(UNIT_ANIMATION.IDLE);
			}
			return;
		}

		if(walkingStates.Count == 0)
		{
			return;
		}

		// FixedDeltaTime receives the turn callback and returns the step that every piece is
		// advanced by.
		float deltaTime = mapTouchController.FixedDeltaTime( unitList, UpdateTeamTurning );

		foreach( PieceObject element in unitList )
		{
			element.Step(deltaTime);
		}
	}

	void UpdateTeamTurning()
	{
		foreach(KeyValuePair<UnitPiece, WalkingState> element in walkingStates)
		{		
			if( element.Value.state == STATE.STOP )
			{
				if( element.Key.IsPlayingAction() )
					continue;

				element.Value.state = STATE.WALKING;
				int position = element.Key.currentPosition;
				// The turn count is drawn so that position + time × speed stays between the
				// bounds. At position 0, speed 10 and bounds ±3000, it falls in [-300, 300).
				element.Value.currentTime = UnityEngine.Random.Range((element.Value.minBound - position)/element.Value.speed, (element.Value.maxBound - position)/element.Value.speed);
			}
			else if( element.Value.state == STATE.IDLE )
			{
				element.Key.SetAnimation(UNIT_ANIMATION.IDLE);

				if( element.Value.currentTime == 0 )
				{
					int position = element.Key.currentPosition;
					// A hero outside the bounds always walks. For example, a position below
					// minBound makes both range ends positive, so it heads right, back inside.
					if(position < element.Value.minBound ||
					   position > element.Value.maxBound ||
					   UnityEngine.Random.Range(0, 2) != 0)
					{
						element.Value.state = STATE.WALKING;
						element.Value.currentTime = UnityEngine.Random.Range((element.Value.minBound - position)/element.Value.speed, (element.Value.maxBound - position)/element.Value.speed);
					}
					else
					{
						element.Value.state = STATE.STOP;
					}
				}
				else
					element.Value.currentTime--;
			}
			else if( element.Value.state == STATE.WALKING )
			{
				element.Key.SetAnimation(UNIT_ANIMATION.WALK);
				
				if( element.Value.currentTime > 0 )
				{
					element.Value.currentTime--;
					
					// The large signed target only sets the direction; the turn count decides how
					// far the hero goes.
					element.Key.WalkTo(element.Value.speed, 100000, 0, 0, 0, true, null);
				}
				else if( element.Value.currentTime < 0 )
				{
					element.Value.currentTime++;
					
					element.Key.WalkTo(element.Value.speed, -100000, 0, 0, 0, true, null);
				}
				else
				{
					element.Value.state = STATE.IDLE;
					// When the walk runs out, the idle wait comes from ArenaUtil.Random, applied
					// to a random value between idleMin and idleMax.
					element.Value.currentTime = ArenaUtil.Random(this, UnityEngine.Random.Range(idleMin, idleMax));
					element.Key.SetAnimation(UNIT_ANIMATION.IDLE);
				}
			}
		}
	}

	public void RequestOfflineBaseCampInfo ()
	{
		// Base-camp info is only loaded for a friend's lobby.
		if(isFriendLobby == false)
			return;
			
		long fuid = MainDataManager.GetFriendUserDataMng().Fuid; 
		
		if( fuid == 0 ) 
			fuid = 1;

		FriendBaseCampDataMng userdata = MainDataManager.GetFriendBaseCampDataMng();

		userdata.GetFriendUserBaseCampInfo(fuid, SetBaseCampData );
	}
	
	public void SetBaseCampData (BaseCampResultVO vo)
	{
		GameObject obj = GameObject.Find ("Camera_for_Theme");
		BattleBGScript battleBG = Util.GameExtensions.GetOrAddComponent<BattleBGScript>(obj);

		LMB campVo = MainDataManager.GetBaseCampDataMng().GetBaseCampVO( vo.BASE_CAMP_IDX );
		
		// If the camp index is unknown, background index 1 is used.
		battleBG.InitialSetting (new BattleBGOption(false), (campVo != null) ? campVo.BG_INDEX : 1);
		
		Nullable<Color32> color = LMB.CURRENT_BG_COLOR;
		
		// The color is applied only when LMB.CURRENT_BG_COLOR holds a value.
		if(color.HasValue)
		{
			battleBG.B (color.Value);
		}
	}
		
	public override int I()
	{
		// Returns the layer id held by the touch controller created in Awake.
		return mapTouchController.layerId;
	}
	public void cbCopyClipboard(string data){
		configPanelObject.GetComponent<UserMiniInfoController> ().cbCopyClipboard (data);
	}
	public void cbSdkPay(string data){
		GameLog.Print ("cbSdkPay data : "+data);
		// Known error codes map to fixed messages; any other code, or a missing code, falls back
		// to the callback's error_msg. The chosen text is translated before it is shown.
		ResultCallback resultCallback = JsonMapper.ToObject<ResultCallback> (data);
		string resultMsg = string.Empty;
		string errorCode = resultCallback.error_code; 
		if(errorCode != null)
		{
			switch (errorCode) {
			case "0": 	resultMsg = "결제가 완료되었습니다.";break;  	
			case "1":	resultMsg = "결제를 실패하였습니다.";break;  	
			case "-1":	resultMsg = "결제를 취소하였습니다.";break;
			case "-2":	resultMsg = "결제 진행 중입니다.\n결제 완료 후 편지함으로 보석이 지급됩니다.";break;
			case "4010201":	resultMsg = "다시 로그인 후 결제 진행해 주세요.";break;
			case "4009911":	resultMsg = "QT가 만료되어 다시 로그인하시기 바랍니다.";break;
			default:	resultMsg = resultCallback.error_msg;break;
			}
		}
		else
			resultMsg = resultCallback.error_msg;
		MainViewController.ToastAlert (Localizer.Translate(resultMsg));
	}

	private void OnUpdateSetting()
	{
		// The refresh is deferred to Update, which runs it only while apkStateController is
		// active.
		needUpdateTrun = true;
	}
}
