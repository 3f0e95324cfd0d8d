// 빌드의 설정.
public static class BuildConfig {
	// LINE SDK 로 로그인하는 빌드인가. 이 빌드에는 SDK 가 없으므로 (LGUnityBehavior 가 로그인을 받지 않는다) 게임 계정으로 들어간다.
	public static bool UseSdkLogin = false;
}
