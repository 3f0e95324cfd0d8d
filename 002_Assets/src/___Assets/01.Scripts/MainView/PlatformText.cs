// 이 판이 어느 기기를 위해 만들어졌는가 (Unity 의 UNITY_WP8 같은 기호). Windows Phone 8 에서는 LINE 로그인의 사진이 없다.
public static class PlatformText
{
#if UNITY_WP8
	public static readonly bool WP8 = true;
#else
	public static readonly bool WP8 = false;
#endif
}
