/*
 * Fills the league opponent popup from an A.ANB user and toggles its replay and team button
 * layers; remaining tries are set by a separate call, and closing destroys the popup.
 */
using UnityEngine;

// 리그 상대 정보 팝업 (Popup/Popup_LeagueInfo)
public class PopupLeagueInfoController : MonoBehaviour
{
	public UITexture userImgTexture;
	public UILabel userNameLabel;
	public UILabel accountLevelLabel;
	public UILabel leaguePointLabel;
	public UISprite leagueImgSprite;

	public UILabel tryCntLabel;

	public GameObject teamBtnLayer;
	public GameObject replayBtnLayer;

	public void setOpponentInfo(A.ANB user, bool replay_enable)
	{
		MainDataManager.GetLeagueManager().B(user);

		FQ.B(userImgTexture, user.IMG_URL, true);
		userNameLabel.text = user.USER_NAME;
		accountLevelLabel.text = user.ACCOUNT_LV.ToString();
		// The "n0" format groups thousands with no decimals, e.g. 12345 becomes 12,345 (separator
		// per current culture).
		leaguePointLabel.text = user.LEAGUE_POINT.ToString("n0");

		A.YNB league = MainDataManager.GetStageManager().ghe(user.LEAGUE_IDX);
		// An unknown LEAGUE_IDX gives null and so an empty sprite name.
		leagueImgSprite.spriteName = league != null ? league.LEAGUE_IMG : string.Empty;

		replayBtnLayer.SetActive(replay_enable);
	}

	// 리그 (league): 오늘 남은 도전 횟수
	public void setTryCntInfo(A.TryCountResult tryCnt)
	{
		// Remaining over maximum, e.g. MAX_TRY_CNT 5 and TRY_CNT 2 give "3/5".
		tryCntLabel.text = (tryCnt.MAX_TRY_CNT - tryCnt.TRY_CNT) + "/" + tryCnt.MAX_TRY_CNT;
	}

	public void setTeamButton(bool btn_enable)
	{
		teamBtnLayer.SetActive(btn_enable);
	}

	public void closeStageInfoPopup()
	{
		Destroy(this.gameObject);
	}
}
