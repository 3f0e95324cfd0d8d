// 서버에 보내기 전의 확인들.
public static class Protocol
{
	// 사용자의 재화 (GEM, GOLD) 가 cost 만큼 있는지
	public static bool sendCheckEnoughAssets(string assetType, int cost)
	{
		A.UserInfo resource = MainDataManager.GetEquipCharManager().gmp();
		if (resource == null)
		{
			return false;
		}
		switch (assetType)
		{
		case "GEM":
			return resource.GEM >= cost;
		case "GOLD":
			return resource.GOLD >= cost;
		}
		return false;
	}
}
