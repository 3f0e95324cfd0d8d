// 잠시 쥐고 있는 값들 (MainDataManager.temp): 전투에서 돌아와 테마 화면에 들어왔는지 (StagePacketCheck).
// 고른 테마 같은 값은 기기에 적는다 (TempData.setString).
public class TempData
{
	private string stagePacketCheck = string.Empty;

	public void setStagePacketCheck(string value) {
		stagePacketCheck = value;
	}

	public string getStagePacketCheck() {
		return stagePacketCheck;
	}

	public static void setString(string key, int value, bool skipKeyManager) {
		GameCore.PlayerPrefsUtil.SetInt(key, value, skipKeyManager);
	}
}
