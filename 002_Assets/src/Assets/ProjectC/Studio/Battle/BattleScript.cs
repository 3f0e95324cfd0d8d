using UnityEngine;
using A;

// 전투 장면의 전투 (한 번에 하나: instance).
// Q(): 이 전투의 기록 (점수, 서버에 보내는 bsd 의 값들), Q(아군인가): 그 편의 팀.
// battleProcessConfig: 전투 진행 설정, fth(): 다른 (alternate) 이펙트 묶음을 쓰는가.
public class BattleScript : MonoBehaviour
{
	public static BattleScript instance;

	// 기록의 값 (FK.Value) 에 더해지는 값
	public static int alpha;

	public GK battleProcessConfig;
	public bool alternateEffects;
	public OO ourTeam;
	public OO enemyTeam;

	private FK record = new FK();

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	public FK Q()
	{
		return record;
	}

	public OO Q(bool ours)
	{
		return ours ? ourTeam : enemyTeam;
	}

	public bool fth()
	{
		return alternateEffects;
	}
}
