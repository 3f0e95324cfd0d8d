using UnityEngine;
using A;

// 전투의 리플레이: 처음 데이터와 플레이어들의 액션 (실시간 전투의 방 MN 이 서버에서 받아 더한다)
public partial class BattleScript
{
	// 이 전투의 처음 데이터 (리플레이에 함께 담긴다)
	public RK playInitData;

	private readonly System.Collections.Generic.List<YM> actions = new System.Collections.Generic.List<YM>();

	// 플레이어들의 액션 목록
	public System.Collections.Generic.List<YM> ftd()
	{
		return this.actions;
	}

	// 전투 결과와 함께 서버에 보내는 리플레이: 처음 데이터와 액션들 (ZM) 의 JSON
	public string fti()
	{
		ZM replay = new ZM();
		replay.playInitData = this.playInitData;
		replay.actions = this.actions.ToArray();
		return LitJson2.JsonMapper.ToJson(replay);
	}

	// 리플레이 (EU 의 모드 "REPLAY", battle/replay 의 답 gdq): 그 처음 데이터의 씨앗과 두 편 (왼쪽이 우리 편, 유닛마다 unit_info) 으로
	// 전투를 다시 세운다. 액션들은 다시 두지 않는다 (그것을 읽는 코드가 없다)
	private void SetUpReplay(string data)
	{
		ZM replay = LitJson2.JsonMapper.ToObject<ZM>(data);
		this.playInitData = replay.playInitData;
		this.seed = replay.playInitData.seed;
		System.Collections.Generic.List<UnitInfo> ours = new System.Collections.Generic.List<UnitInfo>();
		System.Collections.Generic.List<System.Collections.Generic.List<UnitInfo>> enemies = new System.Collections.Generic.List<System.Collections.Generic.List<UnitInfo>>();
		foreach (TK team in replay.playInitData.teams)
		{
			foreach (XK wave in team.waves)
			{
				System.Collections.Generic.List<UnitInfo> units = new System.Collections.Generic.List<UnitInfo>();
				foreach (UK unit in wave.units)
				{
					units.Add(unit.unit_info);
				}
				if (team.isLeftTeam)
				{
					ours.AddRange(units);
				}
				else
				{
					enemies.Add(units);
				}
			}
		}
		this.SetUp(ours, enemies, true);
	}
}
