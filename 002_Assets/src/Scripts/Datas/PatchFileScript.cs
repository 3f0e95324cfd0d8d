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
}
