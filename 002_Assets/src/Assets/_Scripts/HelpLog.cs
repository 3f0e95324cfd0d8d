/**
 * 친구를 도와준 기록 한 줄 (MainDataManager.getBeHelpedLog 가 목록으로 준다).
 **/
public class HelpLog {
}
