using System;

/// <summary>
/// 사용자가 속한 서버 지역(LOCATION)과 기본 채널 이름(Name). 채팅 채널 이름은 LOCATION + "__" + 채널.
/// 로그인 정보(A.UserLoginInfo 의 LOCATION, NEW_CHANNEL)에서 만든다.
/// </summary>
public sealed class ClusterInfo
{
	public string LOCATION = string.Empty;
	public string Name = string.Empty;
}
