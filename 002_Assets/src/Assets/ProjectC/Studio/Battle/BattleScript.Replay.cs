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
}
