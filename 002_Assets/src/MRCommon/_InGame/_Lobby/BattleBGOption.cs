// 배경(BattleBGScript.InitialSetting)을 그릴 때의 선택
public class BattleBGOption
{
	// 전투 중의 배경인가 (로비의 기지 배경이면 false)
	public bool isBattle;

	public BattleBGOption(bool isBattle)
	{
		this.isBattle = isBattle;
	}
}
