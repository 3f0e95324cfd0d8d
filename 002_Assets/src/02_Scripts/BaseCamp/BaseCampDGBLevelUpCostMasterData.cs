// 베이스캠프 레벨업 비용 표의 한 줄 (BaseCampInfoController.levelUpCost 가 받는다; 읽는 값은 아직 없다)
public class BaseCampDGBLevelUpCostMasterData
{
}
