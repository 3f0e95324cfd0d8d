using GameCore;

// 재화가 모자랄 때의 알림 글
public static class NotEnoughText {
	public static string Get(string resourceType) {
		if (resourceType == "GOLD") {
			return Localizer.Translate("골드가 부족합니다");
		}
		return Localizer.Translate("재화가 부족합니다");
	}
}
