// 튜토리얼 대사(와 NPC 이름)를 화면에 낼 글로 바꾼다: 번역(MR)한 뒤 "_NAME_" 을 내 이름으로
// (DialogueController 가 튜토리얼 대사에 하는 것과 같다).
public static class Global {

	public static string ReplaceTutorialText(string text) {
		string result = A.MR.B(text);
		A.MEB manager = MainDataManager.GetEquipCharManager();
		A.UserLoginInfo user = manager == null ? null : manager.gmq();
		if (user != null && result != null) {
			result = result.Replace("_NAME_", user.USER_NAME);
		}
		return result;
	}
}
