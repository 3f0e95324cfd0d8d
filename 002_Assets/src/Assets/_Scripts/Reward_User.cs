/**
 * 사용자의 지난 시즌 기록과 보상 (MainDataManager.getUserLeagueInfoMap 이 콘텐츠 이름("LEAGUE")별로 준다).
 **/
public class Reward_User {
}
