using UnityEngine;

public class ResultDungeonBossDefeatController : MonoBehaviour
{
	private void OnEnable()
	{
		this.getBossResult();
	}

	private void Start()
	{
		CommonReactiveProperty.SetData("RESULT_CHK", "DEFEAT", false, false);
	}

	private void getBossResult()
	{
		string bossIdxData = MainDataManager.BattleMgr().getBossIdxData();
		MainDataManager.BattleMgr().Get_DungeonBossGet(bossIdxData, MainDataManager.BattleMgr().GetBattleTime(), this.setBossResult);
	}

	private void setBossResult(DungeonBossResult br)
	{
	}

	private void returnToStage()
	{
		this.WorldMap();
	}

	private void WorldMap()
	{
		MainDataManager.BattleMgr().setSceneChange("BATTLE");
		MainDataManager.LoadSceneLater("LoadingScene");
	}
}
