using UnityEngine;

/// <summary>
/// 패치로 받는 파일들. market: 게임을 받은 스토어 ("naver" 면 네이버 상품, 그 밖은 구글).
/// B&lt;T&gt;(경로): 패치된 파일을 읽는다 (받은 패치가 없으면 게임에 들어 있는 Resources 의 것).
/// </summary>
public static class PatchFileScript
{
    public static string market = "google";

    public static T B<T>(string path) where T : Object
    {
        return Resources.Load<T>(path);
    }

    // 받은 패치의 버전 (받은 패치가 없으면 빈 문자열)
    public static string version = string.Empty;

    // 받은 패치 파일들의 주소 (패치를 받기 전에는 null)
    public static System.Uri baseHeaderUris;

    // 패치를 받기 전에 파일을 찾는 주소: 게임 서버
    public static System.Uri defaultBaseHeaderUris
    {
        get { return new System.Uri(A.BR.anp); }
    }
}
