using UnityEngine;

// 로딩 장면 (LoadingScene): 다음 장면을 정해 연다. 리플레이 ("REPLAY") 이거나, EU 가 전투 아이디를 들고 있고 지난번에 전투로
// 가지 않았으면 (전투에서 돌아오는 길이 아니면) 전투 장면 (Battle), 아니면 월드맵. 다른 유저의 로비 구경 ("WORLDMAP_BUDDY") 은
// 그 유저의 월드 (BuddyWorldSceneName), 구경에서 돌아오기 ("FROM_WORLDMAP_BUDDY") 와 리플레이의 끝 ("REPLAY_DONE") 은 월드맵으로 간다.
public class LoadingScene : MonoBehaviour
{
	public const string BattleSceneName = "Battle";
	public const string LeagueBattleSceneName = "LeagueBattle";
	public const string BuddyWorldSceneName = "WORLDMAP_BUDDY";

	// 이 장면이 지난번에 연 장면
	private static string lastLoaded = string.Empty;

	void Start()
	{
		string next = NextScene();
		lastLoaded = next;
		MainDataManager.LoadLevel(next);
	}

	public static string NextScene()
	{
		A.EU battle = MainDataManager.GetLeagueManager();
		string mode = battle.gdn();
		if (mode == "REPLAY")
		{
			return BattleSceneName;
		}
		if (mode == "WORLDMAP_BUDDY")
		{
			return BuddyWorldSceneName;
		}
		bool visit = mode == "FROM_WORLDMAP_BUDDY" || mode == "REPLAY_DONE";
		// 리그: 상대가 정해진 리그 전투는 리그 전투 장면 (LeagueBattle) 에서 준비하고 시작한다
		if (!visit && battle.gcd() && battle.gck() != null && lastLoaded != LeagueBattleSceneName)
		{
			return LeagueBattleSceneName;
		}
		if (!visit && !string.IsNullOrEmpty(battle.gdc()) && lastLoaded != BattleSceneName && lastLoaded != LeagueBattleSceneName)
		{
			return BattleSceneName;
		}
		return "Worldmap";
	}
}
