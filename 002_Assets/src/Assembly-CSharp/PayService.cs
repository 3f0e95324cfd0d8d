using System;

/// <summary>
/// 상점(소환 상점) 판매 정보.
/// </summary>
public class PayService
{
	/// <summary>
	/// 소환 상점에서 파는 영웅 (MainDataManager.getSummonShopHero 가 영웅 번호로 찾아 준다).
	/// </summary>
	public class SaleHeroDB
	{
		public int HERO_IDX;

		public string HERO_NAME = string.Empty;

		public string SMALL_SPRITE_NAME = string.Empty;
	}
}
