/**
 * 리그 방어 기록 한 줄 (내가 공격당한 기록; MainDataManager.getFindBattleLog 가 목록으로 준다).
 **/
public class AttackLog {
}
