// 유닛 모습이 보여 주는 동작 (UnitInfoController 가 차례로 보여 준다). 값은 A.FUB 의 동작 번호와 같다 (IDLE_0 = 서 있기)
public enum AniType
{
	IDLE_0,
	IDLE_1,
	IDLE_2,
	MOVE_0,
	MOVE_1,
	WIN,
	SKILL_0,
	SKILL_1,
	SKILL_2,
	SKILL_3,
	SKILL_4,
	SKILL_5,
	SKILL_6,
	SKILL_7,
	SKILL_8
}
