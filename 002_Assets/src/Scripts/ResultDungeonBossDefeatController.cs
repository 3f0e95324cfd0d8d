/*
 * Handles a dungeon boss defeat: enabling sends the boss room id and battle time to the league
 * manager, Start marks the result as DEFEAT, and returnToStage loads the loading scene with BATTLE
 * as the destination.
 */
using UnityEngine;

public class ResultDungeonBossDefeatController : MonoBehaviour
{
	private void OnEnable()
	{
		this.getBossResult();
	}

	private void Start()
	{
		GameCore.PlayerPrefsUtil.SetString("RESULT_CHK", "DEFEAT", false, false);
	}

	private void getBossResult()
	{
		string bossIdxData = MainDataManager.instance.getBossBattleRoomId();
		MainDataManager.GetLeagueManager().B(bossIdxData, BattleScript.instance.GetBattleTime(), this.setBossResult);
	}

	private void setBossResult(A.JLB br)
	{
	}

	private void returnToStage()
	{
		this.WorldMap();
	}

	private void WorldMap()
	{
		MainDataManager.GetLeagueManager().I("BATTLE");
		MainDataManager.LoadSceneLater("LoadingScene");
	}
}
