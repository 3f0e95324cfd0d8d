/*
 * Shows the player's league and arena standing and a countdown to the next arena reward. On enable
 * it requests league data and user league info. The callback fills the labels and passes the
 * reward seconds and ranking to the user manager. Update then derives the countdown every frame
 * from the manager's gfa seconds and gfb start time. When time runs out, isReward latches, the
 * label blinks, and receiveReward may ask the server for the reward. The server's answer either
 * refetches the data or restores the latch.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameCore;


public class ArenaMainController : MonoBehaviour 
{
	// 유저의 랭크 상단 정보
	// 버튼들, 레이어들, 
	public GameObject btnUserInfoObject, iconRewardNewObject, btnRankObject, userInfoLayerObject, rankingLayerObject;

	// 유저의 continue정보
	public UILabel rankLabel;
	public UISprite leagueIconSprite;
	public UILabel leagueNameLabel;
	public UILabel honorLabel;
	public UILabel arenaBattleRecordLabel;
	public UILabel arenaCurrentRankLabel;
	public UILabel arenaBestRankLabel;
	public UILabel arenaTotalVictoryCntLabel;
	public UILabel arenaRewardRemainText;
	public UISlider arenaRewardRemainProgressBar;
	public UILabel arenaMatchCostLabel;			// 아레나 매칭 비용
	
	/// <summary>
	/// Gates the countdown. It stays false until setArenaRecord runs, and receiveReward clears it
	/// while a request is pending.
	/// </summary>
	private bool isDoneGetUserLeagueInfo = false;
	/// <summary>
	/// Latches true when the countdown expires or gfa is negative. Only receiveReward clears it,
	/// and an unrecognized failure sets it back.
	/// </summary>
	private bool isReward = false;
	/// <summary>
	/// Progress-bar denominator; 21600 s is six hours until setArenaRecord replaces it with
	/// MAX_REWARD_LEFT_SEC.
	/// </summary>
	private int maxsecond = 21600;
	private long rank = 0;
	private A.PLB leagueHistory;


	// Use this for initialization
	void Start () 
	{
	}
	
	/// <summary>
	/// Called every 0.4 s; while a reward is available it flips visibility each call, which gives a
	/// blink that repeats every 0.8 s.
	/// </summary>
	void arenaRewardRemainTextLabel ()
	{
		if(isReward)
		{
			if(arenaRewardRemainText.gameObject.activeSelf)
				arenaRewardRemainText.gameObject.SetActive(false);
			else
				arenaRewardRemainText.gameObject.SetActive(true);
		}
		else
		{
			arenaRewardRemainText.gameObject.SetActive(true);
		}
	}

	void Update()
	{
		setLeagueRankingRemain();
	}

	void OnEnable()
	{
		// Cleared so the countdown shows "-" until fresh data arrives.
		this.isDoneGetUserLeagueInfo = false;

		MainDataManager.GetLeagueManager().B(A.EU.BattleType.league);
		MainDataManager.GetUserManager().B(this.cbGetUserLeagueInfo);

		// Starts immediately and repeats until OnDisable cancels it.
		InvokeRepeating("arenaRewardRemainTextLabel", 0, 0.4f);

		MainDataManager.update ();
	}

	void OnDisable()
	{
		CancelInvoke( "arenaRewardRemainTextLabel" );
	}
	
	void cbGetUserLeagueInfo(Dictionary<string, A.PLB> result)
	{
		A.PLB lho;

		// The LEAGUE and ARENA entries are each optional; a missing one leaves its labels
		// unchanged.
		if(result.TryGetValue("LEAGUE", out lho))
		{
			this.setContinueLabel(lho);
			this.leagueHistory = lho;
		}

		if(result.TryGetValue("ARENA", out lho))
			this.setArenaRecord(lho);
	}

	public A.PLB getLeagueHistory()
	{
		return this.leagueHistory;
	}

	public void setContinueLabel(A.PLB hist)
	{
		A.UserInfo info = MainDataManager.getUserData().getUserInfo();

		this.leagueIconSprite.spriteName = info.LeagueImage;
		this.leagueNameLabel.text		 = info.LeagueName;
		this.honorLabel.text			 = info.HONOR + "";
	}

	private void setArenaRecord(A.PLB result)
	{
		this.arenaBattleRecordLabel.text = result.V_CNT + Localizer.Translate("승") + " " + result.D_CNT + Localizer.Translate("패");
		
		this.arenaTotalVictoryCntLabel.text = result.TOT_V_CNT.ToString();

		this.arenaMatchCostLabel.text 		= result.SEARCH_COST.ToString();


		// The reward time is pushed before maxsecond changes; a ranking of 0 marks the player as
		// never having battled.
		this.initLeagueRewardAt(result.REWARD_LEFT_SEC, result.RANKING);
		this.maxsecond = result.MAX_REWARD_LEFT_SEC;
		// _RANKING_PERCENT_ must be replaced first because _RANKING_ is its prefix. Replacing
		// _RANKING_ first would leave "12_PERCENT_". With ranking 12 and percent 3 the
		// placeholders give "12 … (3%)".
		this.rankLabel.text = Localizer.Translate("_RANKING_ 위 (_RANKING_PERCENT_%)").Replace("_RANKING_PERCENT_", result.RANKING_PERCENT.ToString()).Replace("_RANKING_", result.RANKING.ToString());
		this.arenaCurrentRankLabel.text = Localizer.Translate("_RANKING_ 위").Replace("_RANKING_", result.RANKING.ToString());
		// With no best rank, the label keeps whatever text it had.
		if(result.BEST_RANK > 0)
			this.arenaBestRankLabel.text = Localizer.Translate("_RANKING_ 위").Replace("_RANKING_", result.BEST_RANK.ToString());

		this.rank = result.RANKING;

		this.isDoneGetUserLeagueInfo = true;
	}

	private void setLeagueRankingRemain()
	{
		// Before data arrives, or for an unranked player, the screen shows "-", an empty bar and
		// no reward icon.
		if( !this.isDoneGetUserLeagueInfo || this.rank == 0)
		{
			this.arenaRewardRemainText.text = "-";
			this.arenaRewardRemainProgressBar.sliderValue = 0.0f;
			this.iconRewardNewObject.SetActive(false);

			return;
		}

		if( this.isReward || MainDataManager.GetUserManager().gfa() < 0) 
		{
			this.setAvailableGetReward ();
		}
		else	
		{
			string remain = string.Empty;
			// Remaining time is gfa seconds minus local time elapsed since gfb. Example: gfa 3600
			// with gfb 20 minutes ago leaves 40 min.
			TimeSpan remainSpan = new TimeSpan(0, 0, 0, MainDataManager.GetUserManager().gfa(), 0) - (DateTime.Now - MainDataManager.GetUserManager().gfb());

			// A negative span has negative components, so for example -30 s makes Seconds -30 and
			// switches to the reward state.
			if (remainSpan.Days < 0 || remainSpan.Hours < 0 || remainSpan.Seconds < 0)
			{
				this.setAvailableGetReward ();
				return;
			}
			
			if (remainSpan.Days == 0 && remainSpan.Hours == 0)
			{
				remain	 = Localizer.Translate("_MINS_분 남음").Replace("_MINS_",remainSpan.Minutes.ToString());
			}
			else
			{
				remain = Localizer.Translate("_HOURS_시간 _MINS_분 남음").Replace("_HOURS_",remainSpan.Hours.ToString()).Replace("_MINS_",remainSpan.Minutes.ToString());
			}
			
			this.arenaRewardRemainText.text = remain;
			// Only hours and minutes feed the bar. With 40 min left and maxsecond 21600, the bar
			// is 1 - 2400/21600 ≈ 0.89.
			this.arenaRewardRemainProgressBar.sliderValue = 1.0f - ((float)(remainSpan.Hours * 60 * 60 + remainSpan.Minutes * 60) / maxsecond);

			this.iconRewardNewObject.SetActive(this.isReward);
		}
	}

	private void setAvailableGetReward()
	{
		this.isReward = true;
		this.arenaRewardRemainText.text = Localizer.Translate("보상");
		this.arenaRewardRemainProgressBar.sliderValue = 1.0f;

		this.iconRewardNewObject.SetActive(this.isReward);
	}

	public void receiveReward()
	{
		if ( !this.isReward) 
		{
			MainViewController.ToastAlert(Localizer.Translate("아직 보상 받을 수 없습니다."));
			return;
		}




		// Both flags are cleared before the request, so Update shows "-" and further taps get the
		// not-yet toast.
		this.isDoneGetUserLeagueInfo = false;
		this.isReward = false;

		MainDataManager.GetEquipCharManager().N(cbReceivedReward);
	}
	
	private void cbReceivedReward(A.VLB result)
	{

		if(result.RESULT)
		{
			// The refetch ends in setArenaRecord, which restarts the countdown with server values.
			MainDataManager.GetUserManager().B(this.cbGetUserLeagueInfo);

			MainViewController.ToastAlert(Localizer.Translate("보상 지급을 완료하였습니다."));

			// Ranking 1 is passed so the stored reward state reads "OK" rather than "NEVER".
			this.initLeagueRewardAt(result.INT_VALUE, 1);
		}
		else
		{
			string msg = string.Empty;

			switch(result.RESULT_CODE)
			{// 각각 서버 에러 코드 별로 표시할 경고 창 메세지가 다름.
				case "E_USER_RESOURCE_REWARD_AT":
					msg = "아직 보상 받을 수 없습니다.";
					break;

				case "E_USER_RESOURCE_NEVER_BATTLE":
					msg = "리그를 진행한 이후 보상 받을 수 있습니다.";
					break;

				default:
					msg = "보상 지급 진행 중 오류가 발생하였습니다.";

					// Only unrecognized errors restore the latch so the player can retry; known
					// codes resume the countdown.
					this.isReward = true;

					break;
			}

			MainViewController.ToastAlert(Localizer.Translate(msg));
		}

		// Runs on success and failure, so the countdown resumes right away either way.
		this.isDoneGetUserLeagueInfo = true;
	}

	private void initLeagueRewardAt(int sec, long ranking)
	{
		A.VLB rewardAt = new A.VLB();
		rewardAt.INT_VALUE = sec;
		rewardAt.STRING_VALUE = ( (ranking == 0) ? "NEVER" : "OK");

		MainDataManager.GetUserManager().B(rewardAt);
	}

	public void showRankingLayer( )
	{
		layer(true, false);
	}

	public void showUserInfoLayer( )
	{
		layer(false, true);
	}

	/// <summary>
	/// Shows either the ranking layer with the user-info button or the user-info layer with the
	/// rank button. The new-reward icon appears only on the ranking view.
	/// </summary>
	private void layer(bool isRanking, bool isUserInfo)
	{
		this.rankingLayerObject.SetActive(isRanking);
		this.btnUserInfoObject.SetActive(isRanking);
		this.iconRewardNewObject.SetActive(isRanking?this.isReward:false);
		this.btnRankObject.SetActive(isUserInfo);
		this.userInfoLayerObject.SetActive(isUserInfo);
	}
}
