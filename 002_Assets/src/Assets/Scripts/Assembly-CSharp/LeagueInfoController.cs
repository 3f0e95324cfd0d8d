using UnityEngine;

public class LeagueInfoController : MonoBehaviour
{
	public UISprite leagueIconSprite;//리그 이미지
	public UILabel leagueNameLabel;//리그이름
	public UILabel leaguePointRangeLabel;//리그 명예 포인트 범위
	public UILabel goldBonusLabel;//추가된 골드 보상 정보

	public void setLeagueInfo(A.YNB league)//리스트셋
	{
		leagueIconSprite.spriteName = league.LEAGUE_IMG;
		leagueNameLabel.text = league.LEAGUE_NAME;
		// Shown as "bottom - top", e.g. "1000 - 1999".
		leaguePointRangeLabel.text = league.SCORE_BOTTOM + " - " + league.SCORE_TOP;
		goldBonusLabel.text = league.GOLD_BONUS.ToString();
	}
}
