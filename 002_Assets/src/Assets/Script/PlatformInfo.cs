// 지금 돌고 있는 판의 종류. 애플 (iOS) 판에서는 상품 값을 스토어에서 받아 오고 스토어로 결제한다.
public static class PlatformInfo
{
	public static bool isApplePlatform
	{
		get
		{
#if UNITY_IOS || UNITY_IPHONE
			return true;
#else
			return false;
#endif
		}
	}
}
