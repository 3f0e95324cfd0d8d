/// <summary>
/// NGUI path
/// Paths of the scene objects that the screens look up with GameObject.Find.
/// </summary>
public static class NGUIPath
{
	// 알림창 (MainViewController) 을 가진 공통 화면
	public const string path_00_Common = "00_Common";
}
