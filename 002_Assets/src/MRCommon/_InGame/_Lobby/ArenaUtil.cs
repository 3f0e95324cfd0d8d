// 팀(TeamCommon)의 시드가 정해진 난수를 쓰는 도움 함수들
public static class ArenaUtil
{
	// 0 부터 seconds 초 동안의 프레임 수 사이에서 하나를 고른다 (팀의 난수로)
	public static int Random(TeamCommon team, float seconds)
	{
		return team.H(0, (int)System.Math.Ceiling(seconds * TeamCommon.FRAME_RATE) + 1);
	}
}
